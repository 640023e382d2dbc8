/*
 * Drives the main menu, and holds a small helper that publishes inspector textures through static
 * fields. In SpriteManager, Start copies each assigned texture into a static field so other code
 * can read it without a reference. In MainMneu, this object's transform is a cursor that eases
 * toward one of three entries: story mode, donate and language. While the cursor is moving, Update
 * ignores input. The Jump button acts on the selected entry. The purchase state comes from the
 * OuyaSDK listener callbacks and from the receipt check in Initialize, and it changes the donate
 * label and color.
 */
using UnityEngine;
using System.Collections;

public class SpriteManager : MonoBehaviour {
	public Texture eheartFull,  eheartHalf,  eheartNone, elanternObtained, elanternNone, ecoin, etooBad, evictory;
	public Texture ebuttonLUp,  ebuttonLDown, ebuttenU,  ebuttonR, elocked, ecrystal, ecrystalOff;
	public static Texture heartFull, heartHalf, heartNone, lanternObtained, lanternNone, coin;
	public static Texture buttonLUp, buttonLDown, buttenU, buttonR, locked, crystal, crystalOff;

	/// <summary>
	/// The static fields stay null until this Start runs, so code that reads them earlier gets
	/// null.
	/// </summary>
	void Start() {
		heartFull = eheartFull;
		heartHalf = eheartHalf;
		heartNone = eheartNone;
		lanternObtained = elanternObtained;
		lanternNone = elanternNone;
		coin = ecoin;

		buttonLUp = ebuttonLUp;
		buttonLDown = ebuttonLDown;
		buttenU = ebuttenU;
		buttonR = ebuttonR;
		locked = elocked;
		crystal = ecrystal;
		crystalOff = ecrystalOff;
	}
}

public class MainMneu : MonoBehaviour, OuyaSDK.IRequestPurchaseListener {
	/// <summary>
	/// Being static, this keeps its value across scene loads, so a later visit to the menu shows
	/// the "thanks" label at once.
	/// </summary>
	public static bool purchasedGame;
	/// <summary>
	/// Blocks a second purchase request while one is pending. It is also set when the game is
	/// already purchased.
	/// </summary>
	private bool purchasing;
	public string productId = "shadow_world_two";
	private OuyaSDK.Purchasable m_purchasable = new OuyaSDK.Purchasable();
	public float speed = 5f;
	public string lobby = "Lobby";
	public Transform storyMode, donate, language;
	/// <summary>
	/// This is the selected entry. Update compares it by equality with each entry's position to
	/// find which entry is selected.
	/// </summary>
	private Vector3 gotoPosition;
	public GUIStyle guiStyle;

	/// <summary>
	/// Starts true, so no input is read until the first GotoPosition coroutine reaches its entry
	/// and clears it.
	/// </summary>
	private bool freeze = true;

	/// <summary>
	/// Places the cursor at story mode, registers for purchase callbacks (OnDestroy removes the
	/// registration), starts the receipt check and fades the screen overlay to clear.
	/// </summary>
	void Awake() {
		gotoPosition = storyMode.position;
		StartCoroutine(GotoPosition());

		OuyaSDK.registerRequestPurchaseListener (this);
		StartCoroutine(Initialize());
		
		PlayerAnimations.StartFade (new Color(0, 0, 0, 0), 0.5f);
	}
	
	public void OnDestroy() {
		OuyaSDK.unregisterRequestPurchaseListener (this);
	}

	public void RequestPurchaseOnSuccess(OuyaSDK.Product product) {
		purchasedGame = true;

		// Brightens both entries and switches the donate label. purchasing stays true, so no
		// further request is sent.
		StartCoroutine(SetTextColor(donate, new Color(1, 1, 1, 1)));
		StartCoroutine(SetTextColor(storyMode, new Color(1, 1, 1, 1)));
		donate.GetComponent<TextMeshSwitcher>().Identifier = "thanks";
	}

	public void RequestPurchaseOnFailure(int errorCode, string errorMessage)
	{
		TextMeshSwitcher text = donate.GetComponent<TextMeshSwitcher>();
		// Shows the "nowifi" label. After one second, Reset returns the label to "purchase" and
		// allows a new request.
		text.Identifier = "nowifi";
		StartCoroutine(Reset());
		Debug.LogError (string.Format("OuyaPurchaseOnFailure: error={0} errorMessage={1}", errorCode, errorMessage));
	}

	public void RequestPurchaseOnCancel()
	{
		StartCoroutine(Reset());
	}

	/// <summary>
	/// Scans the receipts for productId. On a match the label becomes "purchased" and stays at the
	/// dimmed alpha set by Initialize. Otherwise the label becomes "purchase" and is brightened,
	/// which lets Update accept a request.
	/// </summary>
	public void CheckPurchased() {
		TextMeshSwitcher text = donate.GetComponent<TextMeshSwitcher>();
		if (Purchase.Instance.Receipts != null) {
			foreach (var receipt in Purchase.Instance.Receipts) {
				if (receipt.identifier.Equals(productId)) {
					purchasedGame = true;
					text.Identifier = "purchased";
					return;
				}
			}
		}
		text.Identifier = "purchase";
		StartCoroutine(SetTextColor(donate, new Color(1, 1, 1, 1)));
	}

	private IEnumerator Reset() {
		StartCoroutine(SetTextColor(donate, new Color(1, 1, 1, 1)));
		yield return new WaitForSeconds(1);

		TextMeshSwitcher text = donate.GetComponent<TextMeshSwitcher>();
		text.Identifier = "purchase";
		purchasing = false;
	}

	private IEnumerator Initialize() {
		// Waits until LevelManager.levelsFinished holds at least one entry before showing donate.
		while (LevelManager.levelsFinished.Count < 1) {
			yield return null;
		}

		// Dims donate to a quarter of full alpha. Update's alpha check then refuses purchase
		// requests until a brighter color is set.
		StartCoroutine(SetTextColor(donate, new Color(1, 1, 1, 0.25f)));
		if (purchasedGame) {
			purchasing = true;
			donate.GetComponent<TextMeshSwitcher>().Identifier = "thanks";
			StartCoroutine(SetTextColor(donate, new Color(1, 1, 1, 1)));
		} else {
			// Polls once per frame until receipts are available.
			while (Purchase.Instance.Receipts == null) {
				yield return null;
			}
			CheckPurchased();
		}
		yield return null;
	}

	// Update is called once per frame
	void Update () {
		// Input is ignored while GotoPosition is still moving the cursor.
		if(!freeze) {
			// Jump is accepted from any of controllers 0 to 3.
			if (InputManager.GetButtonDown("Jump", 0) || InputManager.GetButtonDown("Jump", 1) || InputManager.GetButtonDown("Jump", 2) || InputManager.GetButtonDown("Jump", 3)) {
				if (gotoPosition == storyMode.position) {
					StartCoroutine(SetTextColor(storyMode, new Color(0, 0, 0, 0.5f)));
					PlayerAnimations.StartFade (new Color (0, 0, 0, 1), 1);
					StartCoroutine (Fade (lobby));
				}
				if(gotoPosition == language.position) {
					// Each press cycles the language: default, then Dutch, then Chinese, then back
					// to default.
					if(Settings.Lang.GetType() == typeof(LanguageChinese)) {
						Settings.Lang = new Language();
					} else if(Settings.Lang.GetType() == typeof(LanguageDutch)) {
						Settings.Lang = new LanguageChinese();
					} else {
						Settings.Lang = new LanguageDutch();
					}
				}
				if (gotoPosition == donate.position && !purchasing && !purchasedGame) {
					// Requires the fade to have passed 0.75 alpha, so a label that is dimmed or
					// still fading in cannot start a purchase.
					if(donate.gameObject.GetComponent<Renderer>().material.color.a > 0.75f) {
						purchasing = true;
						m_purchasable.productId = productId;
						OuyaSDK.requestPurchase(m_purchasable);
					}
				}
			}
			// Down moves from story mode to donate to language, and up moves back. Past either end
			// the selection stays where it is. The restarted GotoPosition then ends at once.
			if (InputManager.GetAxis("Vertical", 0) < -0.5f) {
				if (gotoPosition == storyMode.position) {
					gotoPosition = donate.position;
				}
				else if (gotoPosition == donate.position) {
					gotoPosition = language.position;
				}
				StartCoroutine (GotoPosition ());
			}
			if (InputManager.GetAxis ("Vertical", 0) > 0.5f) {
				if (gotoPosition == donate.position) {
					gotoPosition = storyMode.position;
				}
				else if (gotoPosition == language.position) {
					gotoPosition = donate.position;
				}
				StartCoroutine (GotoPosition ());
			}
		}
	}

	/// <summary>
	/// Draws the logo centred horizontally, 5% from the top, with its aspect ratio kept. For a
	/// 512×256 logo on a 1920×720 screen, r = min(216, 256) = 216, so the box is 432 wide and its
	/// left edge is at 744.
	/// </summary>
	private void OnGUI() {
		Texture t = Settings.Lang.Logo;
		float r = Mathf.Min(0.3f*Screen.height, t.height);
		float w = t.width;
		float h = t.height;
		float left = (Screen.width-((r * w)/h)) / 2;
		float top = 0.05f * Screen.height;
		Rect box = new Rect(left, top, (r * w)/h, r);
		GUI.Box(box, t, guiStyle);
	}

	/// <summary>
	/// Each frame moves the color 5% of the way toward c, for about one second in total, and then
	/// sets c exactly. When two of these run on the same object, both move it every frame and the
	/// one that ends last sets the final color.
	/// </summary>
	private IEnumerator SetTextColor(Transform obj, Color c) {
		for (float f = 0; f < 1; f += Time.smoothDeltaTime) {
			obj.gameObject.GetComponent<Renderer>().material.color = Color.Lerp(obj.gameObject.GetComponent<Renderer>().material.color, c, 0.05f);
			yield return null;
		}
		obj.gameObject.GetComponent<Renderer>().material.color = c;
		yield return null;
	}

	/// <summary>
	/// The cursor rests one unit left of the entry. Each frame covers speed × delta of the
	/// remaining gap (about 8% at speed 5 and 60 fps). Within 0.05 it snaps into place and
	/// unfreezes input.
	/// </summary>
	private IEnumerator GotoPosition() {
		freeze = true;
		while (Vector3.Distance (transform.position, gotoPosition + Vector3.left) > 0.05f) {
			transform.position = Vector3.Lerp (transform.position, gotoPosition + Vector3.left, speed * Time.smoothDeltaTime);
			yield return null;
		}
		transform.position = gotoPosition + Vector3.left;
		freeze = false;
		yield return null;
	}

	/// <summary>
	/// Waits about two seconds, which outlasts the one-second fade started in Update, and then
	/// loads the named scene.
	/// </summary>
	private IEnumerator Fade(string levelName) {
		for (float f = 0; f < 2; f+= Time.smoothDeltaTime) {
			yield return null;
		}
		Application.LoadLevel(levelName);
	}
}
