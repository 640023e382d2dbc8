using UnityEngine;

/// <summary>
/// Camera for a circular level: it stays outside the circle on the line from the centre through the
/// first living player and faces the centre.
/// </summary>
public class TwoPlayerCircleCamera : MonoBehaviour {
	
	public Vector3 circleCenter = Vector3.zero;
	public float circleRadius = 10f;
	
	public float distance = 15f;
	public float height = 4f;
	
	public float heightDamping = 5f;
	public float widthDamping = 5f;
	public float distanceDamping = 5f;
	
	public float heightAngle = 5;
	
	private float playerDistance;
	private Vector3 wantedPosition;
	private Vector3 newPosition;
	
	void Awake()
	{
		wantedPosition = Vector3.zero;
		
		foreach(GameObject p in PlayerManager.CreatedPlayers){
			if(!float.IsNaN(p.transform.position.x))
				wantedPosition += p.transform.position;
		}
		
		// Divides by the full count even though NaN positions were skipped above.
		wantedPosition /= PlayerManager.createdPlayers.Count;
		
		wantedPosition.y += height;
		wantedPosition.z -= distance;
		
		if(!float.IsNaN(wantedPosition.x))
			transform.position = wantedPosition;
	}
	
	void Update () {
		if(PlayerManager.CreatedPlayers == null || PlayerManager.allDead)
			return;
	
		// A dead player's slot is null, so the camera follows the first living player.
		GameObject first = PlayerManager.createdPlayers.Find(p => p != null);
		if(first != null)
		if(!float.IsNaN(first.transform.position.x))
			wantedPosition = first.transform.position;

		// Scales the player's offset from the centre by distance/radius; for example, with radius
		// 10 and distance 15, a player 10 units out puts the camera 15 units out on the same line.
		wantedPosition.x = circleCenter.x + (circleCenter.x - wantedPosition.x) * -distance/circleRadius;
		wantedPosition.z = circleCenter.z + (circleCenter.z - wantedPosition.z) * -distance/circleRadius;
		wantedPosition.y += height;
		
		if(PlayerManager.createdPlayers.Count > 1 && PlayerManager.createdPlayers[0] != null && PlayerManager.createdPlayers[1] != null)
			playerDistance = (1 - distanceDamping * Time.smoothDeltaTime) * playerDistance + 
							distanceDamping * Time.smoothDeltaTime * 
							Vector3.Distance(PlayerManager.createdPlayers[0].transform.position, PlayerManager.createdPlayers[1].transform.position);
		else
			playerDistance = 0;
		
		newPosition.x = (1-widthDamping * Time.smoothDeltaTime)*transform.position.x + widthDamping * Time.smoothDeltaTime * wantedPosition.x;
		newPosition.y = (1-heightDamping * Time.smoothDeltaTime)*transform.position.y + heightDamping * Time.smoothDeltaTime * wantedPosition.y;
		newPosition.z = (1-widthDamping * Time.smoothDeltaTime)*transform.position.z + widthDamping * Time.smoothDeltaTime * wantedPosition.z;
		
		if(!float.IsNaN(newPosition.x))
			transform.position = newPosition;

		// Atan only covers half a turn, so 180 degrees are added when the camera is right of the
		// centre to point it back toward the centre.
		transform.eulerAngles = new Vector3(heightAngle, Mathf.Atan((newPosition.z - circleCenter.z)/-(newPosition.x - circleCenter.x))*Mathf.Rad2Deg + 90 + ((newPosition.x < circleCenter.x)?(0):(180)), 0);
	}
}
