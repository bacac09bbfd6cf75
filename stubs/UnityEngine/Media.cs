// Stand-in for the Unity engine's math, sound, rendering and physics types. Vector3 and Quaternion
// do their math through System.Numerics; sound is printed, not played; art is a name alone.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return N.Vector3.Distance(this, N.Vector3.Zero); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return N.Vector3.Add(a, b); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return N.Vector3.Subtract(a, b); }
		public static Vector3 operator *(Vector3 a, float d) { return N.Vector3.Multiply(a, d); }
		public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
		public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		private N.Quaternion q;

		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			return new Quaternion { q = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * MathF.PI / 180f) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator *(Quaternion rotation, Vector3 point) { return N.Vector3.Transform(point, rotation.q); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	//-------------------------------------------------
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Debug.Log("AudioSource > play " + clip.name + (loop ? " (loop)" : string.Empty));
		}

		public void Stop() {
			isPlaying = false;
			Debug.Log("AudioSource > stop " + clip?.name);
		}

		public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource > play " + clip.name + " on " + name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("AudioSource > play " + clip.name + " at " + position); }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	//-------------------------------------------------
	public class Material : Object {
	}

	public static class RenderSettings {
		public static Material skybox;
		public static Color ambientLight, fogColor;
	}

	//-------------------------------------------------
	public class PhysicMaterial : Object {
	}

	public class Collider : Component {
		public PhysicMaterial sharedMaterial;
	}

	// What the physics hands to OnCollisionEnter: the other object and how fast the two met.
	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}
}
