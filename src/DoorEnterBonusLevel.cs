/*
 * Door that sends players to a bonus scene whose name is stored in the name field. The door
 * unlocks when enough lanterns are collected or the cheat flag is set. A player pushing up inside
 * the trigger saves the door position as the lobby spawn, starts walking and fading, and disables
 * all controls. Update then waits over 2 seconds before starting PlayerManager.Fade with the scene
 * name. OnGUI draws an enter prompt, or a lock with the lantern requirement, while a player is
 * inside.
 */
using UnityEngine;

public class DoorEnterBonusLevel : MonoBehaviour {
    public Font font;
    public GUIStyle guiStyle;

    private bool draw = false;

    private Collider player;
    /// <summary>
    /// This field hides the inherited object name; this.name in Update reads it.
    /// </summary>
    public string name;

    private bool unlocked;

    public int lanternsRequired;

    public Object lockObject;

    private float counter;
    private bool count;

    private void Start() {
        // Font size follows screen width: 1280 pixels gives 51.2, rounded to 51.
        guiStyle.fontSize = Mathf.RoundToInt(Screen.width * 0.04f);
        guiStyle.font = font;
        guiStyle.alignment = TextAnchor.MiddleRight;
        guiStyle.normal.textColor = new Color(0f, 0f, 0f, 0.5f);
        // Unlock state is decided once at Start and not rechecked later.
        if (LevelManager.lanternsObtained >= lanternsRequired || LevelManager.cheated) {
			unlocked = true;
		}
        if (!unlocked) {
            // Spawns the lock marker 1.75 above and 2 behind the door along z.
            GameObject.Instantiate(lockObject, transform.position + new Vector3(0f, 1.75f, 2f), transform.rotation);
        }
    }

    private void OnTriggerStay(Collider other) {
        if (other.gameObject.tag.Equals("Player")) {
            draw = true;
            // draw is set before this check so the locked prompt still shows. Entering also
            // requires MainMneu.purchasedGame.
            if (!unlocked || !MainMneu.purchasedGame) {
				return;
			} 
            player = other;
            PlayerControlTwo ctrl = other.GetComponent<PlayerControlTwo>();
            PlayerAnimations anim = other.GetComponent<PlayerAnimations>();
            if (InputManager.GetAxis("Vertical", ctrl.playerNumber) > 0.5f) {
                anim.StartWalking();

                PlayerPrefs.SetFloat("LobbySpawnX", transform.position.x);
				PlayerPrefs.SetFloat("LobbySpawnY", transform.position.y);
				PlayerPrefs.SetFloat("LobbySpawnZ", transform.position.z);

                PlayerAnimations.StartFade(new Color(0f, 0f, 0f, 1f), 3f);
                foreach (GameObject target in PlayerManager.CreatedPlayers) {
                    target.gameObject.GetComponent<PlayerControlTwo>().enabled = false;
                }
                // Hands timing over to Update instead of a coroutine.
                count = true;
            }
        }
    }

    private void Update() {
        if (count) {
            counter += Time.smoothDeltaTime;
            // Accumulated smoothDeltaTime must exceed 2 seconds. Resetting count and counter makes
            // the fade start once per entry.
            if (counter > 2f) {
                PlayerAnimations anim = player.GetComponent<PlayerAnimations>();
                anim.StopWalking();
                StartCoroutine(PlayerManager.Fade(this.name));
                count = false;
                counter = 0f;
            }
        }
	}

    private void OnTriggerExit() {
        draw = false;
    }

    private void OnGUI() {
        if (draw) {
            if (unlocked) {
                // Boxes are positioned from screen width. At 1280×720 this box sits at x 1139.2
                // and y 601.6, with sides of 76.8.
                GUI.Box(new Rect(Screen.width * .89f, Screen.height - Screen.width * .0925f, Screen.width * .06f, Screen.width * .06f), SpriteManager.buttonLUp, guiStyle);
                GUI.Box(new Rect(Screen.width * .675f, Screen.height - Screen.width * .0925f, Screen.width*0.2f, Screen.width * .06f), Settings.Lang.enter, guiStyle);
			} else {
                GUI.Box(new Rect(Screen.width * .89f, Screen.height - Screen.width * .0925f, Screen.width * .06f, Screen.width * .06f), SpriteManager.locked, guiStyle);
                GUI.Box(new Rect(Screen.width * .675f, Screen.height - Screen.width * .0925f, Screen.width * 0.2f, Screen.width * .06f), Settings.Lang.locked, guiStyle);

				// When locked, a lantern icon and "× N" show the required count near the bottom
				// centre.
				GUI.Box(new Rect(Screen.width * 0.4f, Screen.height - Screen.width * .125f, Screen.width * 0.1f, Screen.width * .1f), SpriteManager.lanternObtained, guiStyle);
                GUI.Box(new Rect(Screen.width * 0.46f, Screen.height - Screen.width * .12f, Screen.width * 0.1f, Screen.width * .1f), " × "+lanternsRequired, guiStyle);
			}
        }
    }
}
