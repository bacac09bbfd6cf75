/*
 * Caches preferences as strings in a static dictionary keyed by PrefKeys. It mirrors them to Unity
 * PlayerPrefs under each enum member's name. LoadPrefs refills the cache and raises onPrefChanged
 * for each stored key. Setters write through to disk and raise the event. Getters read only the
 * cache, so if LoadPrefs has not run, a getter stores its default and overwrites the saved value.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPrefsExt {
	public delegate void PrefChanged(PrefKeys key, string newValue);

	public enum PrefKeys {
		Music,
		Highscore,
		BestTime,
		NoAds,
		Achievement0,
		Achievement1,
		Achievement2,
		Achievement3,
		Achievement4,
		Achievement5,
		Achievement6,
		Achievement7,
		Achievement8,
		Achievement9,
	}

	public static event PrefChanged onPrefChanged;

	private static Dictionary<PrefKeys, string> values = new Dictionary<PrefKeys, string>();

	public static void LoadPrefs() {
		string[] names = System.Enum.GetNames(typeof(PrefKeys));
		PrefKeys[] keys = (PrefKeys[])System.Enum.GetValues(typeof(PrefKeys));

		// A fresh dictionary drops cached entries that PlayerPrefs does not hold.
		values = new Dictionary<PrefKeys, string>();

		string debug = "PlayerPrefsExt > loading prefs\n";
		// For this enum, GetNames and GetValues list members in the same order, so index i pairs
		// each name with its key.
		for (int i = 0; i < names.Length; i++) {
			if (PlayerPrefs.HasKey(names[i])) {
				values[keys[i]] = PlayerPrefs.GetString(names[i]);
				debug += "\t" + names[i] + " => " + values[keys[i]] + "\n";
				if (onPrefChanged != null) {
					onPrefChanged(keys[i], values[keys[i]]);
				}
			}
		}

		Debug.Log(debug);
	}

	public static void SavePrefs() {
		string[] names = System.Enum.GetNames(typeof(PrefKeys));
		PrefKeys[] keys = (PrefKeys[])System.Enum.GetValues(typeof(PrefKeys));
		for (int i = 0; i < names.Length; i++) {
			// The dictionary holds only keys that were read or set, so the others are skipped.
			if (values.ContainsKey(keys[i]))
				PlayerPrefs.SetString(names[i], values[keys[i]]);
		}
		PlayerPrefs.Save();
	}

	public static bool GetBool(PrefKeys key, bool defaultValue = false) {
		string valstr = string.Empty;
		if (values.TryGetValue(key, out valstr)) {
			// Parses the "True" or "False" text that SetBool produces with ToString.
			return bool.Parse(valstr);
		}

		// A missing key is written with its default, which raises onPrefChanged, so the next read
		// comes from the cache.
		SetBool(key, defaultValue);
		return defaultValue;
	}
	
	public static void SetBool(PrefKeys key, bool value) {
		string valueStr = value.ToString();
		values[key] = valueStr;
		PlayerPrefs.SetString(System.Enum.GetName(typeof(PrefKeys), key), valueStr);
		// Each setter saves to disk at once rather than waiting for SavePrefs.
		PlayerPrefs.Save();
		if (onPrefChanged != null) {
			onPrefChanged(key, valueStr);
		}
	}

	public static int GetInt(PrefKeys key, int defaultValue = 0) {
		string valstr = string.Empty;
		if (values.TryGetValue(key, out valstr)) {
			return int.Parse(valstr);
		}
		
		SetInt(key, defaultValue);
		return defaultValue;
	}
	
	public static void SetInt(PrefKeys key, int value) {
		string valueStr = value.ToString();
		values[key] = valueStr;
		PlayerPrefs.SetString(System.Enum.GetName(typeof(PrefKeys), key), valueStr);
		PlayerPrefs.Save();
		if (onPrefChanged != null) {
			onPrefChanged(key, valueStr);
		}
	}
}
