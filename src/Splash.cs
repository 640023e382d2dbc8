/*
 * Shows a splash material by fading it in, holding it, and fading it out, then loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {
    public Material SplashMaterial;
    private float Alpha;

    public string nextScene = "MainMenu";
    public float TransitionIn = 1.5f;
    public float TransitionStay = 2f;
    public float TransitionOut = 1.5f;

    public void Start() {
		if (SystemInfo.deviceModel.Contains("OUYA")) {
			Screen.SetResolution(1280, 720, true);
		}
        // -1 is SleepTimeout.NeverSleep, so the screen stays on.
        Screen.sleepTimeout = -1;
        StartCoroutine(Animate());
    }

    private IEnumerator Animate() {
        SplashMaterial.SetColor("_Color", new Color(1f, 1f, 1f, 0f));
        yield return new WaitForSeconds(1f);
        // Alpha rises TransitionIn per second: 1.5 takes about 0.67 seconds. The whole splash then
        // lasts about 1 + 0.67 + 2 + 0.67 seconds with the defaults.
        while (Alpha < 1f) {
            Alpha += TransitionIn * Time.smoothDeltaTime;
            SplashMaterial.color = new Color(1f, 1f, 1f, Alpha);
            yield return null;
        }
        yield return new WaitForSeconds(TransitionStay);
        while (Alpha > 0f) {
            Alpha -= TransitionOut * Time.smoothDeltaTime;
            SplashMaterial.color = new Color(1f, 1f, 1f, Alpha);
            yield return null;
        }
        Application.LoadLevel(nextScene);
    }
}
