/*
 * Supplies the helpers the scene tests share: captured console text, the HUD quest title, counting
 * objects by name and forcing a story part. Parallel runs are disabled because the tests share
 * static scene state and a redirected console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host anew: nothing saved, the example's scene built, the console kept.
/// </summary>
public abstract class SceneTest
{
	protected readonly StringWriter output = new StringWriter ();
	protected readonly GameObject deer;

	protected SceneTest()
	{
		PlayerPrefs.DeleteAll ();
		Console.SetOut (output);
		GameScene.Build ();
		deer = new GameObject ("Deer");
		// The deer has a collider so it can act as a non-player toucher in the quest tests.
		deer.AddComponent<Collider> ();
	}

	protected string Output { get { return output.ToString (); } }
	protected static string Hud { get { return GameScene.game.uiController.questTitleText.text; } }

	protected static int Count(string name)
	{
		// Matches names exactly, so instantiated copies must be counted by their "(Clone)" names.
		return UnityEngine.Object.FindObjectsOfType<Transform> ().Count (t => t.name == name);
	}

	protected static void SetStory(int part)
	{
		PlayerPrefs.DeleteAll ();
		Controller.Init ();
		// Steps forward one part at a time from the start until the requested part is reached.
		while (Controller.GetStoryNumber () < part)
			Controller.UpdateStoryNumber ();
	}
}
