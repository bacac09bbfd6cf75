using UnityEngine;

public class ScoringObject : MonoBehaviour {
	public ScoringObjectType objectType;
	public Vector3 effectOffset;	// where the hit effect appears, in the object's own space

	public static int GetScoreForObject(ScoringObjectType type) {
		switch (type) {
		case ScoringObjectType.SnowGoat:
			return 50;
		case ScoringObjectType.Palm:
			return 20;
		case ScoringObjectType.Crate:
			return 10;
		case ScoringObjectType.Seashell:
			return 15;
		case ScoringObjectType.Car:
			return 100;
		case ScoringObjectType.Torch:
			return 25;
		default:
			return 5;
		}
	}

	void OnCollisionEnter(Collision collision) {
		bool byPlayer = collision.gameObject.tag == Config.PlayerTag;
		float power = collision.relativeVelocity.magnitude;
		if (power >= (byPlayer ? Config.MinCollisionPowerForSound : Config.MinCollisionPowerForNonPlayerObject)) {
			GameRoot.Sound.GenerateSoundForCollider(GetComponent<Collider>(), transform.position);
		}
		// Only the player scores, and only with a hit hard enough.
		if (byPlayer && power >= Config.MinCollisionPowerForScore) {
			GameRoot.Game.HitScoringObject(this);
		}
	}
}
