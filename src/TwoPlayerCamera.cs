/*
 * Keeps the camera behind the average position of all living players, pulling back as the first
 * two players separate. Distance, height, pan and angle are static, so SetValues and LerpValues
 * can change the framing from anywhere. While inCameraZone is set, Update stands aside so the
 * static Move coroutine can drive the main camera. StartPosition snaps to the first framing.
 */
using UnityEngine;
using System.Collections;

public class TwoPlayerCamera : MonoBehaviour {
	
	public float heightDamping = 5f;
	public float widthDamping = 5f;
	public float distanceDamping = 5f;
	
	public float defaultDistance = 15f;
	public float defaultPan = 0f;
	public float defaultHeight = 4f;
	public Vector3 defaultAngle = new Vector3(5,0,0);
	
	public static float distance = 15f;
	public static float height = 4f;
	public static float pan = 0f;
	public static Vector3 angle = Vector3.zero;
	
	private float playerDistance;
	private Vector3 wantedPosition;
	private Vector3 newPosition;
	
	public static bool inCameraZone = false;
	public static bool inCameraView = false;
	
	void Start(){
		StartCoroutine(StartPosition ());
	}

	IEnumerator StartPosition(){
		wantedPosition = Vector3.zero;
		
		// Waits while PlayerManager reports all players dead, then averages every created player's
		// position.
		while(PlayerManager.allDead)
			yield return null;
		
		foreach(GameObject p in PlayerManager.CreatedPlayers){
			wantedPosition += p.transform.position;
		}
		
		wantedPosition /= PlayerManager.createdPlayers.Count;
		
		wantedPosition.y += height;
		wantedPosition.z -= distance;
		
		transform.position = wantedPosition;
		
		SetValues(defaultDistance, defaultHeight, defaultPan, defaultAngle);
		
		yield return null;
	}
	
	void Update () {
		if(inCameraZone)
			return;
	
		wantedPosition = Vector3.zero;
		
		int playersAmount = 0;
		
		if(PlayerManager.CreatedPlayers == null)
			return;
		
		foreach(GameObject p in PlayerManager.CreatedPlayers){
			if(p != null)
			{
				wantedPosition += p.transform.position;
				playersAmount ++;
			}
		}
		
		// With no living players this divides by zero and gives NaN, which the check before
		// assigning the position catches.
		wantedPosition /= playersAmount;
		wantedPosition.y += height;
		
		// Blends toward the gap between the first two slots; at damping 5 and 0.02 s per frame,
		// each frame covers 10% of the difference.
		if (playersAmount > 1 && PlayerManager.createdPlayers[0] != null && PlayerManager.createdPlayers[1] != null)
			playerDistance = (1 - distanceDamping * Time.smoothDeltaTime) * playerDistance + 
							distanceDamping * Time.smoothDeltaTime * 
							Vector3.Distance(PlayerManager.createdPlayers[0].transform.position, PlayerManager.createdPlayers[1].transform.position);
		else
			playerDistance = 0;
		
		newPosition.x = (1-widthDamping * Time.smoothDeltaTime)*transform.position.x + widthDamping * Time.smoothDeltaTime * (wantedPosition.x + pan);
		newPosition.y = (1-heightDamping * Time.smoothDeltaTime)*transform.position.y + heightDamping * Time.smoothDeltaTime * (wantedPosition.y);
		// Depth isn't smoothed: with distance 15 and players 10 apart, the camera sits 20 units
		// toward -z from their average.
		newPosition.z = wantedPosition.z - distance - playerDistance*0.5f;
		
		if(!float.IsNaN(newPosition.x))
			transform.position = newPosition;
		transform.eulerAngles = angle;
	}
	
	public static IEnumerator Move (Vector3 pos){
		while(Vector3.Distance(Camera.main.transform.position, pos) > 0.5f && inCameraZone ){
			Camera.main.transform.position += (pos - Camera.main.transform.position)*3*Time.smoothDeltaTime;
			yield return null;
		}
	}
	
	public static void SetValues(float d, float h, float p, Vector3 a){
		distance = d; height = h; pan = p; angle = a;
	}
	public static IEnumerator LerpValues(float d, float h, float p, Vector3 a){
		if(!inCameraView){
			yield return new WaitForSeconds(0.01f);		
		}

		// A running lerp also stops once inCameraView is cleared, and it clears the flag itself
		// when done.
		inCameraView = true;
		// Runs until distance, height, pan and angle are all within 0.05 of their targets.
		while((Mathf.Abs(distance - d) >= 0.05f || Mathf.Abs(height - h) >= 0.05f || Mathf.Abs(pan - p) >= 0.05f || Vector3.Distance(angle, a) >= 0.05f) && inCameraView)
		{
			distance += (d - distance)*3*Time.smoothDeltaTime;
			height += (h - height)*3*Time.smoothDeltaTime;
			pan += (p - pan)*3*Time.smoothDeltaTime;
			angle += (a - angle)*3*Time.smoothDeltaTime;
			yield return null;	
		}
		inCameraView = false;
	}
}
