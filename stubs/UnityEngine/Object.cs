// Stand-in for the Unity engine (UnityEngine): the object model. Objects, components and
// transforms as the game's scripts use them; Host drives their lifecycle. No renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static void Destroy (Object obj)
		{
			if (!(obj is null)) Host.destroyQueue.Add (obj);
		}

		/// <summary>
		/// Given a Component, this stub clones its whole GameObject and returns the GameObject.
		/// Unity instead returns the matching component on the clone. In this stub any original
		/// that is neither a GameObject nor a Component fails the cast.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = original as GameObject;
			if (go == null) go = ((Component)original).gameObject;
			GameObject clone = Host.Clone (go, null);
			clone.name = go.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Activate (clone);
			return clone;
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool activeSelf = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject () : this ("New Game Object") {}
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.owner = this;
			components.Add (transform);
			prefab = Host.building == Host.Building.Prefab;
			if (!prefab) Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActiveRecursively (bool state)
		{
			var was = Host.ActiveStates (this);
			SetActiveAll (this, state);
			Host.ActiveChanged (was);
		}
		static void SetActiveAll (GameObject go, bool state)
		{
			go.activeSelf = state;
			foreach (Transform child in go.transform.children) SetActiveAll (child.gameObject, state);
		}

		public void SendMessage (string methodName) { Host.Send (this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { Host.Send (this, methodName, null, false, options); }
		public void SendMessage (string methodName, object value) { Host.Send (this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Host.Send (this, methodName, value, true, options); }

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }
		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (r.type) == null) AddComponent (r.type);
			Component c = (Component)Activator.CreateInstance (type);
			c.owner = this;
			components.Add (c);
			Host.Added (c);
			return c;
		}

		/// <summary>
		/// A tag that no object carries gives an empty array in this stub, unlike Unity, which
		/// throws for a tag that is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Host.objects.FindAll (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public void SendMessage (string methodName, SendMessageOptions options) { owner.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { owner.SendMessage (methodName, value, options); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }

		// A copy for a clone; MonoBehaviour copies only its public fields, as the engine serializes them.
		internal virtual Component CloneFor (GameObject go)
		{
			Component c = (Component)MemberwiseClone ();
			c.owner = go;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				Host.EnabledChanged (this);
			}
		}
		internal void SetEnabledQuiet (bool value) { _enabled = value; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine); }
		public static void print (object message) { Debug.Log (message); }

		internal override Component CloneFor (GameObject go)
		{
			MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance (GetType ());
			c.owner = go;
			c.SetEnabledQuiet (enabled);
			// Private fields marked SerializeField are not copied here, unlike Unity, which
			// serializes them as well.
			foreach (FieldInfo f in GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
				if ((f.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) == 0) f.SetValue (c, f.GetValue (this));
			return c;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		Vector3 euler;

		/// <summary>
		/// World position here is the plain sum of local positions up the chain. Unity also applies
		/// each parent's rotation and scale, so rotated or scaled parents give other results.
		/// </summary>
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Vector3 eulerAngles {
			get { return euler; }
			set { euler = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}
		public Quaternion rotation {
			get { return new Quaternion (euler); }
			set { eulerAngles = value.euler; }
		}
		static float Wrap (float a) { a %= 360f; return a < 0 ? a + 360f : a; }

		public void Rotate (float x, float y, float z) { eulerAngles = euler + new Vector3 (x, y, z); }

		// Reparenting keeps the world position, as the engine does.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				if (_parent != null) _parent.children.Remove (this);
				_parent = value;
				if (value != null) value.children.Add (this);
				position = p;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		internal override Component CloneFor (GameObject go) { return go.transform; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class YieldInstruction {}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal double until;
		internal int ranFrame = -1;
		internal bool done;
	}
}
