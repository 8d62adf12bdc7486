// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, prefs, GUI and
// WWW. The host (Host) sets what a device would: language, touches, taps, screen size.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Host.clock; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public Touch (Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		public static int touchCount { get { return Host.touches.Count; } }
		public static Touch GetTouch (int index) { return Host.touches[index]; }
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	/// <summary>
	/// Unity's SystemLanguage has many more members, with other numeric values.
	/// </summary>
	public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Spanish, Unknown }

	public class AsyncOperation : YieldInstruction
	{
		public int priority;
		public bool allowSceneActivation = true;
		public float progress;
		public bool isDone;
		internal object level;
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage { get { return Host.language; } }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		// The load happens at the end of this frame, as in the engine.
		public static void LoadLevel (string name) { Host.pendingLevel = name; }
		public static void LoadLevel (int index) { Host.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync (string name) { return Async (name); }
		public static AsyncOperation LoadLevelAsync (int index) { return Async (index); }
		static AsyncOperation Async (object level)
		{
			AsyncOperation ao = new AsyncOperation { level = level };
			Host.loads.Add (ao);
			return ao;
		}

		public static void OpenURL (string url)
		{
			// OpenURL only records and echoes the URL here, while Unity asks the system to open
			// it.
			Host.openedUrls.Add (url);
			Host.Echo ("[url] " + url);
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return Host.debugBuild; } }
		public static void Log (object message) { Host.Echo (message == null ? "Null" : message.ToString ()); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static float GetFloat (string key) { return GetFloat (key, 0); }
		public static float GetFloat (string key, float defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static void DeleteAll () { prefs.Clear (); }
		/// <summary>
		/// Save does nothing in this stub, and prefs live only in this process's memory. Unity
		/// writes them to persistent storage.
		/// </summary>
		public static void Save () {}
	}

	// Immediate-mode GUI: Button is true in the frame in which the host tapped inside its rect.
	public static class GUI
	{
		public static int depth;
		public static bool Button (Rect position, string text) { return Host.guiClick.HasValue && position.Contains (Host.guiClick.Value); }
		public static void DrawTexture (Rect position, Texture image) { Host.drawn.Add (image); }
	}

	// A real HTTP GET, through the proxy that the http_proxy setting names, on a background task;
	// a coroutine that yields it goes on once it is done.
	public class WWW
	{
		public readonly string url;
		string _error;
		byte[] _bytes = new byte[0];
		readonly Task task;

		public WWW (string url)
		{
			this.url = url;
			task = Task.Run ((Action)Get);
		}

		void Get ()
		{
			string proxy = Environment.GetEnvironmentVariable ("http_proxy");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty (proxy) };
			if (handler.UseProxy) handler.Proxy = new WebProxy (proxy);
			try {
				using (var client = new HttpClient (handler) { Timeout = TimeSpan.FromSeconds (10) })
				using (HttpResponseMessage response = client.GetAsync (url).GetAwaiter ().GetResult ()) {
					if (response.IsSuccessStatusCode) _bytes = response.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
					else _error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				_error = e.GetBaseException ().Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? _error : null; } }
		public byte[] bytes { get { return isDone ? _bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString (bytes); } }
		public Texture2D texture { get { return new Texture2D (bytes); } }
		public static string EscapeURL (string s) { return WebUtility.UrlEncode (s); }
	}
}
