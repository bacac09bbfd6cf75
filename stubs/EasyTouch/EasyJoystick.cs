// Stand-in for EasyTouch's on-screen joystick: it holds the transforms that its axes drive.
using UnityEngine;

public class EasyJoystick : MonoBehaviour {
	public Transform XAxisTransform;
	public Transform YAxisTransform;
}
