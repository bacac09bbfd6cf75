using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIRoot))]
public class DebugHUD : MonoBehaviour {
	public bool silent;				// set to true to disable DebugHUD
	public bool showFps = true;

	private UILabel _output = null;
	private static DebugHUD _instance = null;
	private Hashtable _debugCategories;
	
	private void Awake() {
		// The object survives scene loads, so the HUD keeps its categories across levels.
		DontDestroyOnLoad(gameObject);
		_output = GetComponentInChildren<UILabel>();
		if (silent)
			Destroy(gameObject);
		else {
			if (showFps)
				gameObject.AddComponent(typeof(HUDFPS));
			_instance = this;
			_debugCategories = new Hashtable();
			// If no label is found the object is deactivated and its text is left alone.
			if (_output == null) {
				Debug.LogError("DebugHUD > GuiText component not found");
				gameObject.SetActive(false);
				return;
			}
			_output.text = string.Empty;
		}
	}
	
	public static void Log(string text) {
		if (_instance == null) {
			return;
		}
		Log("general", text);
	}
	
	public static void Log(string category, string text) {
		if (_instance == null)
			return;
		
		// Each category holds only its latest line, so repeated logs replace rather than grow the
		// display.
		_instance._debugCategories[category] = text; // insert or overwrite
		
		string result = string.Empty;
		// Hashtable order is not insertion order, so lines may appear in any order.
		foreach (string str in _instance._debugCategories.Values)
			result += str + "\n";

		_instance._output.text = result;
	}
}
