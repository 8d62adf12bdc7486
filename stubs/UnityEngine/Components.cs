// Stand-in for the Unity engine (UnityEngine): built-in components. No physics simulation and
// no renderer: they hold the state the scripts set and read; the host delivers the contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
				return null;
			}
		}
	}

	public class BoxCollider : Collider {}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	// Move adds the motion and stops at the ground plane y = 0.
	public class CharacterController : Collider
	{
		public CollisionFlags collisionFlags;
		public Vector3 velocity;
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

		public CollisionFlags Move (Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			Vector3 before = transform.position;
			Vector3 p = before + motion;
			collisionFlags = CollisionFlags.None;
			// The only surface is the plane y = 0, and no other collider is ever hit, so Sides and
			// Above are never set, unlike Unity's controller.
			if (p.y <= 0) { p.y = 0; collisionFlags = CollisionFlags.Below; }
			transform.position = p;
			velocity = Time.deltaTime > 0 ? (p - before) / Time.deltaTime : Vector3.zero;
			return collisionFlags;
		}
	}

	public enum ForceMode { Force = 0 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		bool awake;

		public void AddForce (Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			velocity = velocity + force * (0.02f / mass);
		}
		public bool IsSleeping () { return !awake && velocity.magnitude == 0; }
		public void WakeUp () { awake = true; }
	}

	public class Collision
	{
		public readonly Collider collider;
		public readonly GameObject gameObject;
		public readonly Vector3 relativeVelocity;
		public Collision (GameObject other, Vector3 relativeVelocity)
		{
			gameObject = other;
			collider = other.collider;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public class ControllerColliderHit
	{
		public readonly Collider collider;
		public readonly GameObject gameObject;
		public ControllerColliderHit (GameObject other) { gameObject = other; collider = other.collider; }
	}

	public class Texture : Object {}

	public class Texture2D : Texture
	{
		public readonly byte[] bytes;
		public Texture2D (byte[] bytes) { this.bytes = bytes; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();

		internal override Component CloneFor (GameObject go)
		{
			Renderer r = (Renderer)base.CloneFor (go);
			r.material = new Material { mainTexture = material.mainTexture, color = material.color };
			return r;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isStopped;
		public void Play () { isStopped = false; }
		public void Stop () { isStopped = true; }
	}

	// An orthographic camera: a world unit is screen.height / (2 * orthographicSize) pixels.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			float unit = Screen.height / (2 * orthographicSize);
			Vector3 d = position - transform.position;
			return new Vector3 (Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	// Plays for the clip's length, or until Stop when looping.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		double started;

		public bool isPlaying {
			get { return playing && (loop || clip == null || Host.realtime - started < clip.length); }
		}
		public void Play () { playing = true; started = Host.realtime; }
		public void Stop () { playing = false; }
		/// <summary>
		/// An empty body: Unity plays the clip once, while here nothing happens.
		/// </summary>
		public void PlayOneShot (AudioClip clip) {}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public string playing;
		public bool isPlaying { get { return playing != null; } }

		public AnimationState this [string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue (name, out s)) states[name] = s = new AnimationState ();
				return s;
			}
		}
		public bool Play () { playing = "default"; return true; }
		/// <summary>
		/// Any name is accepted and true is returned, and playing stays set until Stop; Unity
		/// returns false for a clip the component lacks and stops a non-looping clip when it ends.
		/// </summary>
		public bool Play (string name) { playing = name; return true; }
		public void Stop () { playing = null; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public bool GetBool (string name) { object v; return parameters.TryGetValue (name, out v) && (bool)v; }
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public float GetFloat (string name) { object v; return parameters.TryGetValue (name, out v) ? (float)v : 0; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
	}
}
