// Runs the game as the engine would: loads scene 0, then plays the lines typed on standard input.
//   wait SECONDS        runs frames
//   OBJECT METHOD       sends METHOD to the object, as a button press would
//   hit OBJECT [POWER]  the player collides with the object, as the physics would
//   show                prints each active label and the game's score, time left and high score
// --dummy makes AdsManager use AdHandlerDummy.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

Scenes.Register(args.Contains("--dummy"));
SceneManager.LoadScene(0);
Engine.Frame();

string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	Console.WriteLine("> " + line);
	if (words[0] == "wait") {
		Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
	} else if (words[0] == "show") {
		foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
			Console.WriteLine(label.name + ": " + label.text.TrimEnd('\n').Replace("\n", " | "));
		foreach (GameState state in Object.FindObjectsOfType<GameState>())
			Console.WriteLine("score " + state.score + ", time left " + state.timeLeft + ", high score " + state.highScore);
	} else {
		bool hit = words[0] == "hit";
		string name = words[hit ? 1 : 0];
		GameObject target = GameObject.Find(name);
		if (target == null) {
			Console.WriteLine("No object named " + name);
		} else if (hit) {
			float power = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 1f;
			GameObject player = GameObject.FindGameObjectWithTag(Config.PlayerTag);
			target.SendMessage("OnCollisionEnter", new Collision { gameObject = player, relativeVelocity = Vector3.forward * power });
		} else {
			target.SendMessage(words[1]);
		}
	}
}
