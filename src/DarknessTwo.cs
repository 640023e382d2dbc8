/*
 * Drifts sideways at speed while bobbing up and down and draws its static health as five heart
 * boxes. Once health drops to zero it destroys itself and spawns a crystal and an explosion where
 * it was. Hurt is a separate coroutine that blinks the renderer for about two seconds.
 */
using UnityEngine;
using System.Collections;

public class DarknessTwo : MonoBehaviour {
	
	public float speed;
	public static int health = 5;
	
	public Texture shadowHeartFull;
	public Texture shadowHeartEmpty;
	
	public GameObject explosion;
	public GameObject crystal;
	
	private Vector3 velocity;
	private bool dead = false;
	
	public static GameObject instance;
	
	public GUIStyle guiStyle;
	
	void Start(){
		// Static health survives scene reloads, so it is reset here.
		health = 5;
		instance = gameObject;
		velocity = speed * Vector3.right;
	}
	
	void Update () {
		if(health <= 0)
		{
			if(!dead){
				dead = true;
				StartCoroutine(Explode());
			}
		}
		else
		{
			// The sine term gives a bob of about 0.4 units, since 2·sin(5t) integrates to
			// −0.4·cos(5t).
			transform.position = transform.position + ( velocity + 2*Mathf.Sin(Time.time*5)*Vector3.up)*Time.smoothDeltaTime;
		}
	}
	
	public IEnumerator Explode(){
		Destroy(gameObject);
		Instantiate(crystal, transform.position, Quaternion.identity).name = "Crystal";
		Instantiate(explosion, transform.position, Quaternion.identity);
		
		yield return null;
	}
	
	public IEnumerator Hurt(){
		Renderer r = GetComponent<Renderer>();

		for(int i = 0; i < 10; i++){
			if(r.enabled)
				r.enabled = false;
			else if(!r.enabled)
				r.enabled = true;
			yield return new WaitForSeconds(0.2f);
			
		}

		r.enabled = true;

		yield return null;
	}
	
	void OnGUI () {
		for(int i = 0; i < 5; i ++){
			GUI.Box( new Rect(Screen.width*(0.375f + 0.05f* i), Screen.height*0.2f, Screen.width*0.05f, Screen.width*0.05f), 
				(health > i)?(shadowHeartFull):(shadowHeartEmpty), guiStyle);
		}		
	}
}
