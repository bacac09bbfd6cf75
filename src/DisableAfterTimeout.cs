/*
 * Deactivates its GameObject once timeout seconds of scaled time have passed since it was last
 * enabled or Reset.
 */
using UnityEngine;

public class DisableAfterTimeout : MonoBehaviour {
	public float timeout;
	private float liveTime;

    //-------------------------------------------------
    private void OnEnable() {
        liveTime = timeout;
    }

    //----------------------------------------------
    private void Update() {
        liveTime-= Time.deltaTime;
        if (liveTime <= 0) {
            gameObject.SetActive(false);
        }
    }

    //-------------------------------------------------
    public void Reset() {
        // Restarts the full countdown without re-enabling.
        liveTime = timeout;
    }
}
