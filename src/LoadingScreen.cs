/*
 * Overlay that the static Show and Hide toggle. The first instance survives scene loads, and any
 * later copy destroys itself and hides the overlay.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour 
{

	public Texture2D texture;

	private static LoadingScreen instance;
	
	public static bool loading = false;
	
	void Awake() 
	{
		// Hiding here turns the overlay off as soon as a scene containing another copy loads.
		if(instance) 
		{
			Destroy(gameObject);
			Hide();
			return;
		}
		
		instance = this;
		
		gameObject.AddComponent<GUITexture>().enabled = false;
		GetComponent<GUITexture>().texture = texture;
		transform.position = new Vector3(0.5f, 0.5f, 1);
		DontDestroyOnLoad(this);
	}
	
	public static void Show() 
	{
		if(!InstanceExists())
			return;
		
		loading = true;
		instance.GetComponent<GUITexture>().enabled = true;
	}
	
	public static void Hide() 
	{
		if(!InstanceExists())
			return;
		
		loading = false;
		instance.GetComponent<GUITexture>().enabled = false;
	}
	
	private static bool InstanceExists()
	{
		if(!instance)
			return false;
		
		return true;
	}
	
}
