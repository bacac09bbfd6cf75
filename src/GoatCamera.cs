using UnityEngine;

public class GoatCamera : MonoBehaviour {
	public Transform target;

	private Vector3 offset;

	void Start() {
		// The camera keeps the offset to the target that it starts with.
		offset = transform.position - target.position;
	}

	void LateUpdate() {
		transform.position = target.position + offset;
	}
}
