/*
 * Drives the example Scene with comma-separated command lines and checks the printed sound,
 * trigger, screen and link lines, the static flags and the tutorial's phase. The constructor
 * resets the flags and kill count, redirects Console, then builds a new Scene; Play feeds lines
 * and returns what they printed, minus status lines. Tests cover the phases from start to the
 * ending, camera shake bounds and the link buttons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TutorialManager.TutPhase;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays typed lines through the example's scene and reads what the stand-in prints.
public class TutorialTests {

	/// <summary>
	/// Takes a fresh scene through the attack, sight and motion lessons to the end phase, with two
	/// kills made.
	/// </summary>
	const string ToEnd = "start,wait 12,kill,wait 6,sight,wait 6,kill,wait 3";

	readonly StringWriter output = new();
	readonly Scene scene;

	public TutorialTests()
	{
		PlayerManager.killCount = 0;
		InputManager.attackActive = InputManager.demonSightActive = InputManager.motionActive = InputManager.mouseActive = false;
		// Redirected before the Scene is built, so its first frame's output lands in the first
		// Play.
		Console.SetOut(output);
		scene = new Scene();
	}

	// What was printed since the last call, status lines left out.
	string[] Play(string lines)
	{
		foreach (string line in lines.Split(','))
			scene.Do(line);
		string[] printed = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(l => !l.StartsWith("time ")).ToArray();
		// Cleared so the next call returns only newer output.
		output.GetStringBuilder().Clear();
		return printed;
	}

	[Fact]
	public void StartTutorial()
	{
		GameManager.inGame = false;
		Assert.Equal(["trigger: FadeIn", "sound: impact"], Play("start"));
		Assert.True(GameManager.inGame);
		Assert.Equal(["hidden: main screen", "trigger: FadeOut", "sound: narrator 0", "sound: narrator 1", "shown: attack message"], Play("wait 12"));
		Assert.True(InputManager.attackActive);
		Assert.Equal(attack, scene.tutorial.tutPhase);
	}

	[Fact]
	public void Lessons()
	{
		Play("start,wait 12");
		Assert.Equal(["hidden: attack message", "sound: narrator 2", "shown: sight message"], Play("kill,wait 6"));
		Assert.Equal(search, scene.tutorial.tutPhase);
		Assert.Equal(["hidden: sight message", "sound: narrator 3", "shown: move message"], Play("sight,wait 6"));
		Assert.Equal(motion, scene.tutorial.tutPhase);
		Assert.True(InputManager.motionActive && InputManager.mouseActive);
		Assert.Equal(["hidden: move message", "sound: narrator 4"], Play("kill,wait 3"));
		Assert.Equal(end, scene.tutorial.tutPhase);
	}

	[Fact]
	public void Ending()
	{
		Play(ToEnd);
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
		Assert.Equal(["sound: narrator 5", "sound: narrator 6", "sound: narrator 7"], Play("kill,kill,wait 3,kill,kill,wait 3,kill,kill,kill,wait 3"));
		Assert.Equal(["sound: narrator 8", "trigger: FadeIn", "shown: end menu", "trigger: FadeOut"], Play("kill,kill,kill,kill,wait 12"));
		Assert.False(GameManager.inGame || InputManager.attackActive || InputManager.demonSightActive || InputManager.motionActive);
		Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
	}

	[Fact]
	public void KillCountPhaseMovesOnOnlyAtItsExactCount()
	{
		Play(ToEnd);
		// Unlike the two kills that start Ending, three kills here print nothing and leave the
		// phase at end.
		Assert.Empty(Play("kill,kill,kill,wait 3"));
		Assert.Equal(end, scene.tutorial.tutPhase);
	}

	[Fact]
	public void ShakeMovesTheCameraThenPutsItBack()
	{
		Vector3 start = scene.camera.localPosition;
		// One frame, since wait divides by the 0.02 s frame time.
		Play("shake 1,wait 0.02");
		Assert.NotEqual(start, scene.camera.localPosition);
		Play("wait 5");
		Assert.Equal(start, scene.camera.localPosition);
	}

	[Fact]
	public void ShakeStaysWithinTwiceTheSingleRangeAndANegativeOneLeavesTheCameraStill()
	{
		Vector3 start = scene.camera.localPosition;
		// A negative strength, run for 25 frames, never moves the camera.
		Play("shake -5,wait 0.5");
		Assert.Equal(start, scene.camera.localPosition);
		// Two stacked strong shakes; then each of 50 single frames checks that the offset stays
		// within 0.6 on x and y.
		Play("shake 50,shake 50");
		for (int frame = 0; frame < 50; frame++) {
			Play("wait 0.02");
			Assert.InRange(Math.Abs(scene.camera.localPosition.x - start.x), 0, 0.6f);
			Assert.InRange(Math.Abs(scene.camera.localPosition.y - start.y), 0, 0.6f);
		}
	}

	[Fact]
	public void LinkButtons()
	{
		Application.isWebPlayer = false;
		Assert.Equal(["open: https://twitter.com/SampleDev", "open: http://www.sample-games.example/moregames"], Play("twitter,more"));
		// With isWebPlayer set, the links go through ExternalEval instead of OpenURL.
		Application.isWebPlayer = true;
		Assert.Equal(["eval: window.open('https://twitter.com/SampleDev','_blank')", "eval: window.open('http://www.sample-games.example/moregames','_blank')"], Play("twitter,more"));
	}
}
