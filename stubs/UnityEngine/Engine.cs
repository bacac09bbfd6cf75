// Stand-in for the Unity engine's player loop and services: frames and Time, coroutines, scenes by
// build index, PlayerPrefs in a plain file, Debug, Application, Random and Mathf. Engine is the
// host's side: it registers what each build index creates and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 1f / 30f;
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		internal static int? pendingScene;
		private static readonly List<Routine> routines = new List<Routine>();

		internal class Routine {
			public Component owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
				Frame();
		}

		public static void Frame() {
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;
			Each(c => {
				if (!c.started) {
					c.started = true;
					c.Send("Start");
				}
			});
			Each(c => c.Send("Update"));
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.live) {
					routines.Remove(r);
				} else if (Time.time >= r.resumeAt) {
					routines.Remove(r);
					Resume(r);
				}
			}
			Each(c => c.Send("LateUpdate"));
			if (pendingScene != null) {
				int index = pendingScene.Value;
				pendingScene = null;
				Load(index);
			}
		}

		private static void Each(Action<Component> message) {
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c.live)
						message(c);
		}

		internal static void Resume(Routine r) {
			if (!r.body.MoveNext())
				return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
			routines.Add(r);
		}

		private static void Load(int index) {
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.persistent)
					Object.Destroy(go);
			int first = objects.Count;
			loading = true;
			Scenes[index]();
			loading = false;
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				go.Activate();
			Each(c => c.Send("OnLevelWasLoaded", index));
		}

		// Ends the running program: every object, coroutine and pending load goes, time starts
		// again and PlayerPrefs reads its file anew.
		public static void Reset() {
			foreach (GameObject go in objects.ToArray())
				Object.Destroy(go);
			routines.Clear();
			pendingScene = null;
			Time.time = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			PlayerPrefs.keys = null;
		}
	}

	//-------------------------------------------------
	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	//-------------------------------------------------
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static void OpenURL(string url) { Console.WriteLine("Application > open URL " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	//-------------------------------------------------
	// Keys live in a plain file of key=value lines: $PLAYERPREFS_FILE, else PlayerPrefs.txt in the
	// working directory.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> keys;

		private static string path {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
		}

		private static Dictionary<string, string> Keys {
			get {
				if (keys == null)
					keys = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return keys;
			}
		}

		public static bool HasKey(string key) { return Keys.ContainsKey(key); }
		public static string GetString(string key) { return Keys.TryGetValue(key, out string value) ? value : string.Empty; }
		public static void SetString(string key, string value) { Keys[key] = value; }
		public static int GetInt(string key, int defaultValue) { return HasKey(key) ? int.Parse(Keys[key]) : defaultValue; }
		public static void SetInt(string key, int value) { Keys[key] = value.ToString(); }
		public static void Save() { File.WriteAllLines(path, Keys.Select(p => p.Key + "=" + p.Value)); }
	}

	//-------------------------------------------------
	public static class Random {
		private static readonly System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
	}
}
