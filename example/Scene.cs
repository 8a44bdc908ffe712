/*
 * Builds the tutorial scene from fresh GameObjects and runs one frame, so Start methods see it
 * fully wired before any input. Do turns each typed line into a command: kill and sight act only
 * while InputManager allows them, wait advances frames through Engine.Run, and every line ends
 * with a printed status line.
 */
using System;
using System.Globalization;
using UnityEngine;

// The scene that the editor would hold, its frames, and the player's actions read as typed lines.
public class Scene {

	public readonly Transform camera;
	public readonly TutorialManager tutorial;

	public Scene()
	{
		// Drops behaviours from an earlier Scene, so building a second one, as each test does,
		// doesn't keep running old Update methods.
		Engine.Unload();
		camera = new GameObject("camera").transform;
		camera.localPosition = new Vector3(0, 1, -10);
		camera.gameObject.AddComponent<ScreenShake>();
		new GameObject("demon eyes").AddComponent<DemonEyesManager>();

		var tutorialObject = new GameObject("tutorial");
		tutorialObject.AddComponent<AudioSource>();
		tutorial = tutorialObject.AddComponent<TutorialManager>();
		// These fields are set after AddComponent has already run Awake, so only Start and later
		// code see them.
		tutorial.rabbit = new GameObject("rabbit").transform;
		tutorial.deer = new GameObject("deer").transform;
		tutorial.narrators = new AudioClip[9];
		for (int i = 0; i < tutorial.narrators.Length; i++)
			tutorial.narrators[i] = new AudioClip { name = "narrator " + i, length = 3 };
		tutorial.onScreenMessages = new[] { new GameObject("attack message"), new GameObject("sight message"), new GameObject("move message") };
		tutorial.mainScreen = new GameObject("main screen");
		tutorial.fadeImage = new GameObject("fade image").AddComponent<Animator>();
		tutorial.impactSound = new AudioClip { name = "impact" };
		tutorial.endMenu = new GameObject("end menu");

		// The first frame is shown before the player can act.
		Engine.Run(Time.deltaTime);
	}

	public void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float n = 0;
		// A number counts only as the second of exactly two words; "wait x" and "wait 1 2" fall to
		// the unknown branch, while "start 5" still starts, its number ignored.
		bool number = words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out n);
		switch (words.Length == 1 || number ? words[0] : "") {
		case "start":
			tutorial.StartTutorial();
			break;
		case "twitter":
			tutorial.OpenTwitter();
			break;
		case "more":
			tutorial.OpenMoreGames();
			break;
		case "kill":
			if (InputManager.attackActive) {
				// The first kill destroys the rabbit, whose Transform then tests false; later
				// kills target the deer, and each accepted kill is counted.
				UnityEngine.Object.Destroy(tutorial.rabbit ? tutorial.rabbit.gameObject : tutorial.deer.gameObject);
				PlayerManager.killCount++;
			}
			break;
		case "sight":
			if (InputManager.demonSightActive)
				DemonEyesManager.instance.isActive = true;
			break;
		case "shake" when number:
			ScreenShake.instance.Shake(n);
			break;
		case "wait" when number:
			Engine.Run(n);
			break;
		default:
			Console.WriteLine("unknown: " + line);
			break;
		}
		Console.WriteLine($"time {Time.time:0.00}  phase {tutorial.tutPhase}  kills {PlayerManager.killCount}  camera {camera.localPosition}");
	}
}
