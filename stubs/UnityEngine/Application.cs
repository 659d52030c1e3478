// Stand-in for the Unity engine (host program, not rebuilt): the player, its clock, input, saved
// preferences and log, and the frame loop. Application.Step is the one member Unity has not: the
// host (the example or a test) calls it to run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { English, Korean }

	public static class Application
	{
		static string levelToLoad;
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// Fixed to LinuxPlayer, as systemLanguage is fixed to English and isPlayer to true; Unity
		/// reports the running platform, the system's language and whether this is the editor.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static bool isPlayer { get { return true; } }
		public static string loadedLevelName { get; private set; } = "";
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		// The setting UNITY_PERSISTENT_DATA_PATH names the folder; by default a folder in the working directory.
		public static string persistentDataPath
		{
			get {
				var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "PersistentData" : path);
				Directory.CreateDirectory(path);
				return path;
			}
		}
		/// <summary>
		/// Only logs the address; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Logs and sends OnApplicationQuit to the live behaviours, but the process keeps running;
		/// in a built Unity player, Quit ends the program.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.Broadcast("OnApplicationQuit");
		}

		public static void LoadLevel(int index) { LoadLevel(index == 0 ? "scene_title" : "scene_" + index); }
		// The scene's own objects are made by the host; loading destroys the objects not kept with
		// DontDestroyOnLoad, at the end of the frame when a frame is running.
		public static void LoadLevel(string name)
		{
			levelToLoad = name;
			if (!Engine.inFrame) FinishLoad();
		}
		internal static void FinishLoad()
		{
			if (levelToLoad == null) return;
			Debug.Log("LoadLevel " + levelToLoad);
			loadedLevelName = levelToLoad;
			levelToLoad = null;
			foreach (var go in Engine.objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
		}

		// Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, delayed destroys and a
		// pending scene load. Input given here is this frame's: a KeyCode is pressed and released, a
		// Touch is a finger (and the mouse) at its position and phase.
		public static void Step(float deltaTime, params object[] input)
		{
			Input.Feed(input);
			Time.Advance(deltaTime);
			Engine.Frame();
			Input.Feed(null);
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 screen; Unity gives the size of the real window or device.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static KeyCode[] keys = new KeyCode[0];
		static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition { get; private set; }

		internal static void Feed(object[] input)
		{
			keys = input == null ? new KeyCode[0] : input.OfType<KeyCode>().ToArray();
			touches = input == null ? new Touch[0] : input.OfType<Touch>().ToArray();
			if (touches.Length > 0) mousePosition = touches[0].position;
		}
		/// <summary>
		/// A key given to Step counts as both pressed and released in that one frame, so GetKeyDown
		/// and GetKeyUp agree; in Unity the press and the release come in separate frames.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Any(t => t.phase == TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touches.Any(t => t.phase == TouchPhase.Ended); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum KeyCode { None = 0, Space = 32, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	// Kept as key=value lines in a file under persistentDataPath.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if (values == null || file != path) {
				file = path;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path)) {
						int i = line.IndexOf('=');
						if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
			}
			return values;
		}
		static void Save()
		{
			File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
		}
		static string Get(string key) { return Values().TryGetValue(key, out var v) ? v : null; }
		static void Set(string key, string value) { Values()[key] = value; Save(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), out var v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			return float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void DeleteKey(string key) { if (Values().Remove(key)) Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message?.ToString() ?? "Null"); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		static void Write(string line) { Console.WriteLine(line); }
	}

	// The frame loop over every live object (not part of Unity's API).
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool inFrame;

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (var b in behaviours.ToArray())
				if (b is MonoBehaviour mb && !mb.destroyed && mb.live) yield return mb;
		}

		internal static void Frame()
		{
			inFrame = true;
			try {
				foreach (var mb in Live())
					if (!mb.started) { mb.started = true; mb.Call("Start", null); }
				// FixedUpdate runs exactly once per frame here; Unity runs it on a fixed timestep,
				// zero or more times per frame.
				foreach (var mb in Live()) if (mb.started) mb.Call("FixedUpdate", null);
				foreach (var mb in Live()) if (mb.started) mb.Call("Update", null);
				foreach (var b in behaviours.ToArray())
					if (b is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy)
						foreach (var co in mb.coroutines.ToArray())
							if (!co.done && Ready(co)) Advance(mb, co);
				foreach (var mb in Live()) if (mb.started) mb.Call("LateUpdate", null);
			}
			finally { inFrame = false; }
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); Object.DestroyImmediate(d.Key); }
			Application.FinishLoad();
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitFor is WWW www) return www.isDone;
			if (co.waitFor is Coroutine inner) return inner.done;
			return Time.frameCount >= co.resumeFrame && Time.time >= co.resumeAt;
		}

		// Runs a coroutine up to its next yield; nested IEnumerators run in place.
		internal static void Advance(MonoBehaviour mb, Coroutine co)
		{
			co.waitFor = null;
			co.resumeAt = 0f;
			while (!co.done) {
				var top = co.stack.Peek();
				if (!top.MoveNext()) {
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; mb.coroutines.Remove(co); }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				else if (y is WWW || y is Coroutine) co.waitFor = y;
				return;
			}
		}

		internal static void Broadcast(string message)
		{
			foreach (var mb in Live()) mb.Call(message, null);
		}
	}
}
