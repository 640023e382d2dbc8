using UnityEngine;

public class FramerateCounter : MonoBehaviour {
	
	
	
	private static int frameCount;
	private static float dt;
	private static float fps;
	private static float updateRate = 1f;
	/// <summary>
	/// Reading this property also counts a frame, so it has to be read exactly once per frame.
	/// </summary>
	public static float Fps {
		get {
			frameCount++;
			dt += Time.smoothDeltaTime;
	        if (dt > 1.0/updateRate)
	        {
	            fps = frameCount / dt ;
	            frameCount = 0;
	            // Zeroing the time with the count, so each update divides the frames it counted
	            // by the time they took.
	            dt = 0;
        	}
			return fps;
		}	
	}
}
