/*
 * Drives one play-through from the console. It builds and starts the scene, prints the story
 * panel, names the avatar and selects a listed quest. It then plays frames and touches each target
 * of the current quest until the saved part number changes, and ends by printing the tip and the
 * camera state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GameScene;

// Plays the saved part to its end; run again, it goes on with the next part.
Build ();
Start ();
// Read after the first frame, so anything saved during Start is seen; a missing key reads as 0.
int part = Controller.GetStoryNumber ();

storyPanel.SetActive (true);
StoryController story = storyPanel.GetComponent<StoryController> ();
Console.WriteLine (story.titleText.text + ", " + story.lowerTitleText.text + ": " + story.bodyText.text);
storyPanel.SetActive (false);

// The name field's end of edit is passed on, as the editor wires it.
avatar.SetItems (icon, "Puma");
Console.WriteLine ("Avatar: " + avatar.inputField.text);
avatar.OnEndEditName ("Shadow");

questController.gameObject.SetActive (true);
Transform slots = questController.slotsParent;
Console.WriteLine ("Quest list, " + questController.headerText.text + ": " + string.Join (" | ", slots.Cast<Transform> ().Select (s => s.GetComponent<Text> ().text)));
if (slots.childCount > 1)
	slots.GetChild (1).GetComponent<QuestSlot> ().OnSlotSelected ();
Console.WriteLine ("Selected: " + questController.questTitleText.text + ": " + questController.questDetailText.text);
questController.gameObject.SetActive (false);

while (Controller.GetStoryNumber () == part)
{
	// At a frame time of 1/32, three seconds is 96 frames per round.
	Frames.Run (3);
	Console.WriteLine ("HUD: " + game.uiController.questTitleText.text);
	Quest quest = CurrentQuest ();
	if (quest == null)
	{
		Console.WriteLine ("Part " + part + " has no quest to play.");
		return;
	}
	if (quest.questTitle == "Hunt")
	{
		Console.WriteLine ("The deer is caught.");
		questController.CheckForHuntQuestCompletion ();
	}
	// Mini quests come first, then the quest itself; a completed mini quest has destroyed itself,
	// tests false and is skipped.
	foreach (GameObject target in quest.miniQuests.Select (m => m.gameObject).Append (quest.gameObject))
	{
		if (target)
		{
			Console.WriteLine ("The player reaches " + target.name);
			Touch (target);
		}
	}
	Console.WriteLine ("Notification: " + game.achNotificationText.text);
}
Console.WriteLine ("Tip: " + game.tipText.text + "; game UI shown: " + game.uiController.gameUI.activeSelf);
// Half a second is 16 frames before the camera position is printed, then one more second.
Frames.Run (0.5f);
Console.WriteLine ("Camera along the spline at " + Camera.main.transform.position);
Frames.Run (1);
Console.WriteLine ("Camera follows the player: " + Camera.main.GetComponent<KTCamera> ().enabled + ", player at " + game.player.transform.position);
