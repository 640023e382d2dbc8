using UnityEngine;

/// <summary>
/// Shows the word of the current language named by Identifier in this object's TextMesh, and
/// follows every change of Settings.Lang.
/// </summary>
public class TextMeshSwitcher : MonoBehaviour {
	public string identifier;

	public string Identifier {
		get {
			return identifier;
		} set {
			identifier = value;
			UpdateText();
		}
	}

	void Awake() {
		Settings.localisedObjects += UpdateText;
		UpdateText();
	}

	void OnDestroy() {
		Settings.localisedObjects -= UpdateText;
	}

	private void UpdateText() {
		GetComponent<TextMesh>().text = Settings.Lang.GetWord(identifier);
	}
}
