/*
 * Deactivates its own object as soon as it is enabled.
 */
using UnityEngine;

public class HideInFree : MonoBehaviour {
	#region Methods
	private void OnEnable() {
		gameObject.SetActive(false);
	}
	#endregion
}
