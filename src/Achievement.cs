/*
 * Tracks hits toward a target count for one achievement. It stores only whether the achievement is
 * complete, as a bool under its linked pref key, so partial progress exists only in memory.
 */
using UnityEngine;

public class Achievement : MonoBehaviour {

	public enum AchievementType {
		SnowGoat,
		Palm,
		Crate,
		Bottle,
		Seashell,
		Flower,
		Car,
		Torch,
	}


	public string displayName;
	public AchievementType type;
	public ScoringObjectType[] scoringObjects;
	public int count;
	public PlayerPrefsExt.PrefKeys linkedPrefKey;
	public string iOSIDFree = string.Empty;
	public string iOSIDPro = string.Empty;

	public int progress { get; private set; }
	
	/// <summary>
	/// For example, with count 5 and progress 4, Step makes progress 5, complete becomes true and
	/// Save writes true.
	/// </summary>
	public void Step() {
		progress++;
		if (complete) {
			Save();
		}
	}

	public void Reset() {
		progress = 0;
		// Load runs after the reset, so an achievement already stored as complete comes back at
		// full count instead of zero.
		Load();
	}

	public void DoComplete() {
		progress = count;
		Save();
	}

	public bool complete {
		get { return progress >= count; }
	}

	public string id {
		get { return iOSIDFree; }
	}

	public void Load() {
		bool ok = PlayerPrefsExt.GetBool(linkedPrefKey);
		progress = ok ? count : 0;
		Debug.Log("Achievement > " + type + " is " + (ok ? "complete" : "uncomplete"));
	}

	public void Save() {
		PlayerPrefsExt.SetBool(linkedPrefKey, complete);
	}

}
