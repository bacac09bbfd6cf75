using UnityEngine;

public class UnlockByPref : MonoBehaviour {

	public PlayerPrefsExt.PrefKeys prefKey;
	public int minUnlockValue;

	public GameObject[] showWhenLocked;
	public GameObject[] showWhenUnlocked;

	public bool locked { get; private set; }

	void OnEnable() {
		// The subscription is tied to the enabled state, so the state is refreshed for changes
		// missed while disabled.
		PlayerPrefsExt.onPrefChanged += HandleonPrefChanged;
		UpdateState();
	}
	
	void OnDisable() {
		PlayerPrefsExt.onPrefChanged -= HandleonPrefChanged;
	}

	void HandleonPrefChanged(PlayerPrefsExt.PrefKeys key, string newValue) {
		if (key == prefKey)
			UpdateState();
	}

	// Use this for initialization
	void Start() {
		UpdateState();
	}

	void UpdateState() {
		int val = PlayerPrefsExt.GetInt(prefKey);
		// Assumes a UIButton sits on the same object; the class does not require one.
		UIButton btn = GetComponent<UIButton>();

		// The item is unlocked once the stored value reaches minUnlockValue; for example, a
		// minimum of 5 with a value of 5 is unlocked.
		locked = val < minUnlockValue;
		btn.isEnabled = !locked;

		foreach (GameObject lockedObject in showWhenLocked) {
			lockedObject.SetActive(locked);
		}

		foreach (GameObject unlockedObject in showWhenUnlocked) {
			unlockedObject.SetActive(!locked);
		}
	}
}
