// Stand-in for the Unity engine (UnityEngine): the host's side. It plays the engine's loop:
// scenes registered by name (build index = their order), lifecycle messages, SendMessage,
// coroutines, frames, and the events a player or the physics host delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal enum Building { None, Scene, Prefab }
		internal static Building building;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]> ();
		internal static object pendingLevel;
		internal static double realtime, clock;

		public static float frameTime = 0.02f;
		public static int frame;
		public static SystemLanguage language = SystemLanguage.English;
		public static bool debugBuild;
		public static int screenWidth = 800, screenHeight = 480;
		public static readonly List<Touch> touches = new List<Touch> ();
		public static Vector2? guiClick;
		public static readonly List<string> openedUrls = new List<string> ();
		public static readonly List<string> log = new List<string> ();
		public static readonly List<string> errors = new List<string> ();
		public static readonly List<Texture> drawn = new List<Texture> ();
		public static bool echo;

		public static void Reset ()
		{
			objects.Clear (); destroyQueue.Clear (); loads.Clear (); coroutines.Clear (); scenes.Clear ();
			touches.Clear (); openedUrls.Clear (); log.Clear (); errors.Clear (); drawn.Clear ();
			pendingLevel = null; guiClick = null; building = Building.None;
			frame = 0; realtime = 0; clock = 0; frameTime = 0.02f; Time.deltaTime = 0; Time.timeScale = 1;
			language = SystemLanguage.English; debugBuild = false; screenWidth = 800; screenHeight = 480;
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
			PlayerPrefs.DeleteAll ();
			AdMobManager.instance = new AdMobManager ();
		}

		public static void AddScene (string name, Action build) { scenes.Add (new KeyValuePair<string, Action> (name, build)); }

		// Loads a scene at once, as the engine does when the game starts.
		public static void Load (object level)
		{
			int index = level is int ? (int)level : scenes.FindIndex (s => s.Key == (string)level);
			if (index < 0 || index >= scenes.Count) { Error ("Level '" + level + "' is not in the build settings"); return; }
			foreach (GameObject go in objects.ToList ()) if (go.transform.parent == null) DestroyNow (go);
			objects.Clear (); coroutines.Clear (); loads.Clear ();
			Application.loadedLevelName = scenes[index].Key;
			Application.loadedLevel = index;
			Echo ("[scene] " + scenes[index].Key);
			building = Building.Scene;
			try { scenes[index].Value (); } finally { building = Building.None; }
			foreach (GameObject go in objects.ToList ()) if (go.transform.parent == null) Activate (go);
		}

		// Builds an object outside the scene, as a prefab asset: it gets no messages until cloned.
		public static GameObject Prefab (Func<GameObject> make)
		{
			Building before = building;
			building = Building.Prefab;
			try { return make (); } finally { building = before; }
		}

		public static GameObject Find (string name)
		{
			return objects.FirstOrDefault (o => o.name == name && !o.destroyed);
		}

		public static void Frames (int count) { for (int i = 0; i < count; i++) Frame (); }
		public static void Run (float seconds) { Frames ((int)Math.Round (seconds / frameTime)); }

		public static void Frame ()
		{
			frame++;
			realtime += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			clock += (double)frameTime * Time.timeScale;
			foreach (MonoBehaviour mb in Live ())
				if (!mb.started && Live (mb)) { mb.started = true; Call (mb, "Start", null, false); }
			// Each frame runs only Start, Update, coroutines and OnGUI; unlike Unity, no
			// FixedUpdate or LateUpdate is ever called.
			foreach (MonoBehaviour mb in Live ())
				if (mb.started && Live (mb)) Call (mb, "Update", null, false);
			foreach (Coroutine co in coroutines.ToList ()) {
				if (co.done || co.ranFrame == frame) continue;
				if (!co.owner.gameObject.activeInHierarchy || co.owner.destroyed) { co.done = true; continue; }
				if (Ready (co)) Step (co);
			}
			coroutines.RemoveAll (c => c.done);
			drawn.Clear ();
			foreach (MonoBehaviour mb in Live ())
				if (mb.started && Live (mb)) Call (mb, "OnGUI", null, false);
			guiClick = null;
			foreach (Object o in destroyQueue.ToList ()) DestroyNow (o);
			destroyQueue.Clear ();
			foreach (AsyncOperation ao in loads.ToList ()) {
				// Progress rises by a fixed 0.3 a frame and stops at 0.9, so a load that is
				// allowed to activate finishes on its third frame (0.3, 0.6, 0.9, then 1); in
				// Unity progress follows the real loading.
				ao.progress = Math.Min (0.9f, ao.progress + 0.3f);
				if (ao.progress >= 0.9f && ao.allowSceneActivation) { ao.progress = 1; ao.isDone = true; loads.Remove (ao); pendingLevel = ao.level; }
			}
			if (pendingLevel != null) { object level = pendingLevel; pendingLevel = null; Load (level); }
		}

		// NGUI's events: a tap on a widget's collider sends OnClick; pressing and releasing sends OnPress.
		public static void Click (GameObject go) { if (Tappable (go)) go.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver); }
		public static void Press (GameObject go, bool pressed) { if (Tappable (go)) go.SendMessage ("OnPress", pressed, SendMessageOptions.DontRequireReceiver); }
		static bool Tappable (GameObject go) { return go.activeInHierarchy && (go.collider == null || go.collider.enabled); }

		// The physics host's events, delivered to receiver about other.
		public static void Enter (GameObject receiver, GameObject other) { Contact (receiver, other, "OnTriggerEnter", other.collider); }
		public static void Exit (GameObject receiver, GameObject other) { Contact (receiver, other, "OnTriggerExit", other.collider); }
		public static void Collide (GameObject receiver, GameObject other, Vector3 relativeVelocity)
		{
			Contact (receiver, other, "OnCollisionEnter", new Collision (other, relativeVelocity));
		}
		public static void ControllerHit (GameObject receiver, GameObject other)
		{
			Contact (receiver, other, "OnControllerColliderHit", new ControllerColliderHit (other));
		}
		static void Contact (GameObject receiver, GameObject other, string message, object value)
		{
			// Only receiver gets the message, while Unity sends trigger and collision messages to
			// both objects involved.
			if (!receiver.activeInHierarchy || !other.activeInHierarchy) return;
			if ((receiver.collider != null && !receiver.collider.enabled) || (other.collider != null && !other.collider.enabled)) return;
			Send (receiver, message, value, true, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Echo (string line)
		{
			log.Add (line);
			if (echo) Console.WriteLine (line);
		}
		internal static void Error (string line)
		{
			errors.Add (line);
			Echo ("[error] " + line);
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}
		static bool Live (MonoBehaviour mb)
		{
			return mb.enabled && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy;
		}

		internal static void Added (Component c)
		{
			if (building == Building.None && c is MonoBehaviour && c.gameObject.activeInHierarchy && !c.gameObject.prefab)
				Awaken ((MonoBehaviour)c);
		}

		static void Awaken (MonoBehaviour mb)
		{
			mb.awoken = true;
			Call (mb, "Awake", null, false);
			Call (mb, "Main", null, false);
			if (mb.enabled) Call (mb, "OnEnable", null, false);
		}

		// Runs Awake, Main and OnEnable on every script of a newly live object and its children.
		internal static void Activate (GameObject root)
		{
			var was = new Dictionary<GameObject, bool> ();
			foreach (GameObject go in Tree (root)) was[go] = false;
			ActiveChanged (was);
		}

		internal static Dictionary<GameObject, bool> ActiveStates (GameObject root)
		{
			return Tree (root).ToDictionary (go => go, go => go.activeInHierarchy);
		}

		internal static void ActiveChanged (Dictionary<GameObject, bool> was)
		{
			foreach (var pair in was) {
				GameObject go = pair.Key;
				if (go.prefab || go.destroyed || go.activeInHierarchy == pair.Value) continue;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ()) {
					if (go.activeInHierarchy) {
						if (!mb.awoken) Awaken (mb);
						else if (mb.enabled) Call (mb, "OnEnable", null, false);
					} else if (mb.awoken && mb.enabled) {
						Call (mb, "OnDisable", null, false);
					}
				}
				if (!go.activeInHierarchy) foreach (Coroutine co in coroutines) if (co.owner.gameObject == go) co.done = true;
			}
		}

		internal static void EnabledChanged (Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || mb.gameObject.prefab || !mb.gameObject.activeInHierarchy) return;
			Call (mb, b.enabled ? "OnEnable" : "OnDisable", null, false);
		}

		static IEnumerable<GameObject> Tree (GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList ())
				foreach (GameObject go in Tree (child.gameObject)) yield return go;
		}

		static void DestroyNow (Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null) {
				var was = ActiveStates (go);
				foreach (GameObject g in was.Keys) g.activeSelf = false;
				// Scripts in the destroyed tree get OnDisable here but never OnDestroy, which
				// Unity also sends; the same holds for a single destroyed component below.
				ActiveChanged (was);
				foreach (GameObject g in was.Keys) { g.destroyed = true; g.components.ForEach (c => c.destroyed = true); objects.Remove (g); }
				if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
				return;
			}
			Component c = (Component)o;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call (mb, "OnDisable", null, false);
			c.destroyed = true;
			c.gameObject.components.Remove (c);
			foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
		}

		// Copies an object with its children and components; references inside the copied tree
		// are pointed at the copies, as the engine does.
		internal static GameObject Clone (GameObject original, Dictionary<Object, Object> map)
		{
			bool top = map == null;
			if (top) map = new Dictionary<Object, Object> ();
			Building before = building;
			building = Building.Scene;
			GameObject go = new GameObject (original.name);
			building = before;
			go.tag = original.tag;
			go.activeSelf = original.activeSelf;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.eulerAngles = original.transform.eulerAngles;
			map[original] = go;
			foreach (Component c in original.components) {
				Component copy = c.CloneFor (go);
				map[c] = copy;
				if (!(c is Transform)) go.components.Add (copy);
			}
			foreach (Transform child in original.transform.children) {
				GameObject cc = Clone (child.gameObject, map);
				cc.transform.parent = go.transform;
				cc.transform.localPosition = child.localPosition;
			}
			if (top)
				foreach (MonoBehaviour mb in map.Values.OfType<MonoBehaviour> ())
					foreach (FieldInfo f in mb.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
						Object v = f.GetValue (mb) as Object;
						// Only public fields are repointed to the copies, while Unity also remaps
						// private fields marked SerializeField.
						if (!(v is null) && map.ContainsKey (v)) f.SetValue (mb, map[v]);
					}
			return go;
		}

		internal static void Send (GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ())
					if (!mb.destroyed && Call (mb, name, value, hasValue)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Error ("SendMessage " + name + " has no receiver!");
		}

		// Calls a message method, public or private, with the argument or none; a method that
		// returns IEnumerator runs as a coroutine.
		static bool Call (MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] found = Find (mb.GetType (), name);
			if (found.Length == 0) return false;
			MethodInfo m = found.FirstOrDefault (x => x.GetParameters ().Length == 1 && hasValue && Fits (x.GetParameters ()[0].ParameterType, value))
				?? found.FirstOrDefault (x => x.GetParameters ().Length == 0) ?? found[0];
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = ps.Length == 0 ? new object[0]
				: new object[] { hasValue && Fits (ps[0].ParameterType, value) ? value : Default (ps[0].ParameterType) };
			try {
				object result = m.Invoke (mb, args);
				if (result is IEnumerator) StartCoroutine (mb, (IEnumerator)result);
			} catch (TargetInvocationException e) {
				Error (name + " on " + mb.name + ": " + e.InnerException);
			}
			return true;
		}

		static bool Fits (Type t, object value) { return value == null ? !t.IsValueType : t.IsInstanceOfType (value); }
		static object Default (Type t) { return t.IsValueType ? Activator.CreateInstance (t) : null; }

		static MethodInfo[] Find (Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (methods.TryGetValue (key, out found)) return found;
			var list = new List<MethodInfo> ();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange (t.GetMethods (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.Where (m => m.Name == name && m.GetParameters ().Length <= 1 && !list.Any (x => x.GetBaseDefinition () == m.GetBaseDefinition ())));
			return methods[key] = list.ToArray ();
		}

		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.gameObject.activeInHierarchy) {
				Error ("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine };
			coroutines.Add (co);
			Step (co);
			return co;
		}

		static void Step (Coroutine co)
		{
			co.ranFrame = frame;
			try {
				if (!co.routine.MoveNext ()) { co.done = true; return; }
			} catch (Exception e) {
				co.done = true;
				Error ("coroutine on " + co.owner.name + ": " + e);
				return;
			}
			co.waiting = co.routine.Current;
			WaitForSeconds w = co.waiting as WaitForSeconds;
			if (w != null) co.until = clock + w.seconds;
		}

		static bool Ready (Coroutine co)
		{
			object w = co.waiting;
			if (w is WaitForSeconds) return clock >= co.until - 1e-6;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			// Any other yielded value, null included, resumes on the next frame, while Unity
			// resumes WaitForEndOfFrame and WaitForFixedUpdate at other points of the frame.
			return true;
		}
	}
}
