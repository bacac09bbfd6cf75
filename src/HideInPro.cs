/*
 * Sets its own object active whenever it is enabled.
 */
using UnityEngine;

public class HideInPro : MonoBehaviour {
	private void OnEnable() {
		gameObject.SetActive(true);
	}
}
