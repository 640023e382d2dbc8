/*
 * Door to a regular level, named by the name field. It is unlocked only when LevelManager reports
 * that level as finished. Pushing up inside the trigger saves the door position as the lobby
 * spawn, starts walking and a fade, and disables all player controls. Update then starts
 * PlayerManager.Fade with the level name after more than 2 seconds. While a player is inside,
 * OnGUI shows an enter or locked prompt, plus crystal and lantern icons for recorded progress.
 */
using UnityEngine;

public class DoorEnterLevel : MonoBehaviour {
	public Font font;
	public GUIStyle guiStyle;

	private bool draw = false;

	private Collider player;
    public string name;

    private bool unlocked;
    private int progress;

    public Object lockObject;

    private float counter;
    private bool count;

	private void Start() {
		guiStyle.fontSize = Mathf.RoundToInt(Screen.width * 0.04f);
		guiStyle.font = font;
		guiStyle.alignment = TextAnchor.MiddleRight;
        guiStyle.normal.textColor = new Color(0f, 0f, 0f, 0.5f);
        // A locked door always has progress 0, so no progress icons are drawn for it.
        unlocked = LevelManager.GetLevelFinished(name);
        if (unlocked) {
            progress = LevelManager.GetLevelProgress(name);
        } else {
            progress = 0;
		}
        if (!unlocked) {
            GameObject.Instantiate(lockObject, transform.position + new Vector3(0f, 1.75f, 2f), transform.rotation);
        }
    }

	private void OnTriggerStay(Collider other) {
		if (other.gameObject.tag.Equals("Player")) {
			draw = true;
            // Locked doors still show the prompt, because draw is set first, but ignore input.
            if (!unlocked) {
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
                count = true;
            }
		}
	}

    private void Update()
    {
        if (count)
        {
            counter += Time.smoothDeltaTime;
            // The 2-second wait is counted in smoothDeltaTime. Resetting both fields lets the
            // sequence start only once per push.
            if (counter > 2f)
            {
                PlayerAnimations anim = player.GetComponent<PlayerAnimations>();
                anim.StopWalking();
                StartCoroutine(PlayerManager.Fade(this.name));
                count = false;
                counter = 0f;
            }
        }
	}

	private void OnTriggerExit () {
		draw = false;
	}

	private void OnGUI() {
		if (draw) {
            GUI.Box(new Rect(Screen.width * .89f, Screen.height - Screen.width * .0925f, Screen.width * .06f, Screen.width * .06f), unlocked ? SpriteManager.buttonLUp : SpriteManager.locked, guiStyle);
            GUI.Box(new Rect(Screen.width * .675f, Screen.height - Screen.width * .0925f, Screen.width * .2f, Screen.width * .06f), unlocked ? Settings.Lang.enter : Settings.Lang.locked, guiStyle);

            // Progress 1 shows the crystal with an empty lantern. Progress 2 or more shows the
            // crystal with an obtained lantern.
            if (progress > 0) {
				GUI.Box(new Rect(Screen.width * 0.42f, Screen.height - Screen.width * .125f, Screen.width * 0.1f, Screen.width * .1f), SpriteManager.crystal, guiStyle);
				GUI.Box(new Rect(Screen.width * 0.48f, Screen.height - Screen.width * .125f, Screen.width * 0.1f, Screen.width * .1f), (progress > 1 ? SpriteManager.lanternObtained : SpriteManager.lanternNone), guiStyle);
			}
		}
	}
}
