using UnityEngine;

/// <summary>
/// Shows the loading overlay and then loads the named level as soon as the scene starts.
/// </summary>
public class LoadLevelOnStart : MonoBehaviour {
	
	public string levelName;
	// Use this for initialization
	void Start () {
		LoadingScreen.Show();
		Application.LoadLevel(levelName);
	}
}
