using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh program on the engine stand-in, with empty prefs in a file of its own
/// and the console captured.
/// </summary>
public abstract class EngineTest {
	private static readonly string prefsFile = Path.GetTempFileName();
	private readonly StringWriter output = new StringWriter();

	protected EngineTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		File.Delete(prefsFile);
		Engine.Reset();
		PlayerPrefsExt.LoadPrefs();
		Scenes.Register(false);
		Console.SetOut(output);
	}

	protected string Log { get { return output.ToString(); } }
	protected int Count(string text) { return Regex.Matches(Log, Regex.Escape(text)).Count; }

	// As the program starts: scene 0, then frames until the menu is entered.
	protected static void Boot() {
		SceneManager.LoadScene(0);
		Engine.Run(0.1f);
	}

	protected static MenuState StartRound(bool night = false) {
		Boot();
		MenuState menu = Find<MenuState>();
		menu.gameObject.SendMessage(night ? "PlayNight" : "PlayDaytime");
		menu.OnLoadingLabelShown();
		Engine.Run(0.1f);
		return menu;
	}

	// The player runs into the object, as the physics would report it.
	protected static void Hit(string name, float power = 1f) {
		GameObject player = GameObject.FindGameObjectWithTag(Config.PlayerTag);
		GameObject.Find(name).SendMessage("OnCollisionEnter", new Collision { gameObject = player, relativeVelocity = Vector3.forward * power });
	}

	protected static T Find<T>() where T : Object {
		return Object.FindObjectsOfType<T>().Single();
	}

	// A component on a new object, set up before its Awake as a scene would set it.
	protected static T Spawn<T>(Action<T> setup = null) where T : Component {
		GameObject obj = new GameObject(typeof(T).Name);
		obj.SetActive(false);
		T component = obj.AddComponent<T>();
		setup?.Invoke(component);
		obj.SetActive(true);
		return component;
	}
}
