/*
 * On Awake, sets the object active when the platform matches, and to the opposite otherwise.
 */
using UnityEngine;

public class PlatformSpecific : MonoBehaviour {
	public RuntimePlatform platform;
	public bool show = true;
	
	private void Awake() {
		if (Application.platform == platform)
			gameObject.SetActive(show);
		else
			gameObject.SetActive(!show);
	}
}
