using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerBeeMee : MonoBehaviour {
	public float frequency = 30f;
	public AudioClip[] sounds;
	
	private float delayTime = 0f;

	// Use this for initialization
	void Awake() {
		// Plays once on Awake, then again every `frequency` seconds after each play.
		PlaySound(); // play sound on start
	}
	
	// Update is called once per frame
	void Update () {
		delayTime += Time.deltaTime;
		if (delayTime >= frequency) {
			PlaySound();
		}
	}
	
	public void PlaySound() {
		if (sounds.Length == 0)
			return;
		
		// Resetting here also restarts the interval when PlaySound is called from outside.
		delayTime = 0f;
		GetComponent<AudioSource>().PlayOneShot(sounds[UnityEngine.Random.Range(0, sounds.Length)]);
	}
}
