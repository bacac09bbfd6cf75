using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class BindPrefInt : MonoBehaviour {

	public PlayerPrefsExt.PrefKeys bindedKey;
	public string textFormat;

	private UILabel label;

	// Use this for initialization
	void Start() {
		label = GetComponent<UILabel>();
		// An empty textFormat falls back to the label's design-time text, so that text must hold a
		// {0} placeholder.
		if (textFormat == string.Empty) {
			textFormat = label.text;
		}
		// The handler is removed in OnDestroy, so a destroyed label receives no pref change events.
		PlayerPrefsExt.onPrefChanged += HandleonPrefChanged;
		UpdateText();
	}

	void OnDestroy() {
		PlayerPrefsExt.onPrefChanged -= HandleonPrefChanged;
	}

	void HandleonPrefChanged(PlayerPrefsExt.PrefKeys key, string newValue) {
		if (key == bindedKey)
			UpdateText();
	}

	void UpdateText() {
		// Reading a missing key through GetInt also writes 0 to storage as a side effect.
		label.text = string.Format(textFormat, PlayerPrefsExt.GetInt(bindedKey, 0));
	}
}
