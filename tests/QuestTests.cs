/*
 * Drives the quest flow of the built scene from end to end: starting, completing by touch or
 * collision, mini-quests, markers, the hunt check, scene quests standing in, and part endings with
 * their side effects such as ambushes and the cub. Progress is seeded with
 * Controller.CompleteQuest or SetStory before Start. Build restarts the scene while keeping saved
 * prefs, which is how several tests check that progress carries over. Timed behaviour is advanced
 * with Frames.Run and observed through object counts and captured console text.
 */
using UnityEngine;
using Xunit;
using static GameScene;

public class QuestTests : SceneTest
{
	[Fact]
	public void StartSetsUpTheFirstUnfinishedQuestAndGoesOnFromSavedProgress()
	{
		Start ();
		Assert.Equal ("Find Tiger's den", CurrentQuest ().questTitle);
		Assert.Equal ("Quest 1: Find Tiger's den", Hud);
		Assert.Equal (1, Count ("Enemy(Clone)"));

		// Completing quest 1 and then rebuilding shows that Start resumes at the next unfinished
		// quest.
		Touch (CurrentQuest ().gameObject);
		Build ();
		Start ();
		Assert.Equal ("Quest 2: Gather herbs", Hud);
	}

	[Fact]
	public void OnlyThePlayerCompletesARunToLocationQuest()
	{
		Start ();
		Quest quest = CurrentQuest ();
		Transform bone = new GameObject ("Bone").transform;
		bone.SetParent (quest.transform);
		// A collision with the deer is ignored, and only the player's collision completes the
		// quest. The quest then destroys itself but detaches child objects such as the bone, so
		// they survive.
		quest.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = deer });
		Assert.False (Controller.IsQuestComplete (1, 0));

		quest.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = game.player.gameObject });
		Assert.True (Controller.IsQuestComplete (1, 0));
		Assert.False (quest);
		Assert.True (bone && bone.parent == null);
		Assert.Equal ("Quest Complete!", game.achNotificationText.text);
		Assert.Contains ("Sound: quest", Output);
		Assert.Equal ("Quest 2: Gather herbs", Hud);
		// The new-quest sound must come between 2.4 and 2.6 seconds after completion.
		Frames.Run (2.4f);
		Assert.DoesNotContain ("Sound: new quest", Output);
		Frames.Run (0.2f);
		Assert.Contains ("Sound: new quest", Output);
	}

	[Fact]
	public void AQuestIsMarkedAQuarterSecondAfterItStartsWhenItHasAGraphicAndAnIcon()
	{
		((Quest)Resources.Load ("Stories/1/Quest_1", typeof(Quest))).miniMapIcon = null;
		Start ();
		Frames.Run (1);
		Assert.Equal (0, Count ("Marker(Clone)"));

		Build ();
		Start ();
		Frames.Run (0.2f);
		Assert.Equal (0, Count ("Marker(Clone)"));
		Frames.Run (0.1f);
		Assert.Equal (1, Count ("Marker(Clone)"));
		Touch (CurrentQuest ().gameObject);
		Assert.Equal (0, Count ("Marker(Clone)"));
	}

	[Fact]
	public void MiniQuestsCompleteTheirQuest()
	{
		Controller.CompleteQuest (1, 0);
		Start ();
		Quest quest = CurrentQuest ();
		int oneLeft = 0;
		quest.on1LessMiniQuestComplete += () => oneLeft++;
		Frames.Run (0.1f);
		// A touch by the deer does not count, so both mini-quest markers remain.
		Touch (quest.miniQuests[0].gameObject, deer);
		Assert.Equal (2, Count ("Marker(Clone)"));
		Touch (quest.miniQuests[0].gameObject);
		Assert.Equal (1, Count ("Marker(Clone)"));
		// The first mini-quest fires on1LessMiniQuestComplete once, and the quest stays alive
		// until the second mini-quest completes it.
		Assert.Equal (1, oneLeft);
		Assert.True (quest);
		Touch (quest.miniQuests[1].gameObject);
		Assert.True (Controller.IsQuestComplete (1, 1));

		Build ();
		SetStory (1);
		Controller.CompleteQuest (1, 0);
		Quest asset = (Quest)Resources.Load ("Stories/1/Quest_2", typeof(Quest));
		// With both flags set on the asset, a single mini-quest completes the quest, and the other
		// item and all markers are destroyed.
		asset.singleMiniQuestComplete = asset.destroyRemainingQuestItems = true;
		Start ();
		quest = CurrentQuest ();
		Frames.Run (0.1f);
		Touch (quest.miniQuests[0].gameObject);
		Assert.True (Controller.IsQuestComplete (1, 1));
		Assert.False (quest.miniQuests[1]);
		Assert.Equal (0, Count ("Marker(Clone)"));
	}

	[Fact]
	public void TheHuntCompletesOnlyThroughTheHuntCheckAndOnce()
	{
		Controller.CompleteQuest (1, 0);
		Controller.CompleteQuest (1, 1);
		Start ();
		// Touching the hunt quest does nothing. Only CheckForHuntQuestCompletion completes it, and
		// a second call does not complete index 3.
		Touch (CurrentQuest ().gameObject);
		Assert.False (Controller.IsQuestComplete (1, 2));

		questController.CheckForHuntQuestCompletion ();
		Assert.True (Controller.IsQuestComplete (1, 2));
		questController.CheckForHuntQuestCompletion ();
		Assert.False (Controller.IsQuestComplete (1, 3));
	}

	[Fact]
	public void ASceneQuestStandsInForAMissingPrefabOrElseTheIndexIsSkipped()
	{
		// With indexes 0 to 2 done, index 3 is served by a SceneQuest taken from the scene, and it
		// is marked like any other quest.
		for (int i = 0; i < 3; i++)
			Controller.CompleteQuest (1, i);
		Start ();
		Assert.IsType<SceneQuest> (CurrentQuest ());
		Assert.Equal ("Quest 4: Drink at the river", Hud);
		Frames.Run (0.3f);
		Assert.Equal (1, Count ("Marker(Clone)"));
		Touch (CurrentQuest ().gameObject);
		Assert.True (Controller.IsQuestComplete (1, 3));

		Build ();
		SetStory (1);
		for (int i = 0; i < 3; i++)
			Controller.CompleteQuest (1, i);
		// Without that scene quest, index 3 is skipped, and since it is the last quest, the story
		// moves to part 2.
		Object.Destroy (scheduler.sceneQuests[0].gameObject);
		Start ();
		Assert.Equal (2, Controller.GetStoryNumber ());
	}

	[Fact]
	public void TheLastQuestEndsThePart()
	{
		for (int i = 0; i < 3; i++)
			Controller.CompleteQuest (1, i);
		Start ();
		Frames.Run (Time.deltaTime);
		Touch (CurrentQuest ().gameObject);
		Player player = game.player;
		Transform camera = Camera.main.transform;
		Vector3 cameraStart = camera.position;
		// The part advances at once on completion, while the camera move and the howl play out
		// over the following frames.
		Assert.Equal (2, Controller.GetStoryNumber ());
		Assert.Contains ("Sound: part complete", Output);
		Assert.Contains ("Analytics: Part 1 Completed", Output);
		Assert.Equal ("Part 1 Complete!", game.tipText.text);
		Assert.False (game.uiController.instructionsText.gameObject.activeSelf);
		Assert.False (game.uiController.gameUI.activeSelf);
		Frames.Run (0.5f);
		Assert.NotEqual (cameraStart, camera.position);
		Assert.True (player.isHowling);

		// After the extra second the player is back home and can move again, and the camera sits
		// at the home position plus its offset.
		Frames.Run (1);
		Assert.Equal (player.homePosition, player.transform.position);
		Assert.False (player.isHowling);
		Assert.True (player.canMove);
		Assert.Equal (player.homePosition + camera.GetComponent<KTCamera> ().offset, camera.position);

		// Parts 2, 6 and 9 each get a run-time quest added at index 1, and quests are touched
		// until the part changes. The scene loads between 0 and 1.5 seconds later. Part 9 loads
		// Game with cut-scene number 7, the others load CutScene for the next part, and only part
		// 6 sets RandomBosses.
		foreach (int part in new[] { 2, 6, 9 })
		{
			SetStory (part);
			Build ();
			AddQuest<RunTimeQuest> (part, 1, "Last stand");
			Start ();
			// Clearing the captured console stops output from earlier iterations from satisfying
			// this iteration's checks.
			output.GetStringBuilder ().Clear ();
			while (Controller.GetStoryNumber () == part)
				Touch (CurrentQuest ().gameObject);
			Assert.DoesNotContain ("Scene loaded", Output);
			Frames.Run (1.5f);
			Assert.Contains ("Scene loaded: " + (part == 9 ? "Game" : "CutScene"), Output);
			Assert.Equal (part == 9 ? 7 : part + 1, Controller.cutSceneStoryNumber);
			Assert.Equal (part == 6, PlayerPrefs.GetInt ("RandomBosses") == 1);
		}
	}

	[Fact]
	public void CompletingTheSetQuestEnablesAndSchedulesAmbushes()
	{
		Start ();
		Touch (CurrentQuest ().gameObject);
		// Completing the first quest sets AmbushEnabled, and one ambush spawns only once
		// ambushDelay has passed.
		Assert.Equal (1, PlayerPrefs.GetInt ("AmbushEnabled"));
		Assert.Equal (0, Count ("Ambush(Clone)"));
		Frames.Run (game.ambushController.ambushDelay);
		Assert.Equal (1, Count ("Ambush(Clone)"));
	}

	[Fact]
	public void TheCubIsBornOnceAtPartTwo()
	{
		SetStory (2);
		Start ();
		Assert.Equal (1, Count ("Cub(Clone)"));

		// Rebuilding with the saved progress does not spawn the cub again.
		Build ();
		Start ();
		Assert.Equal (0, Count ("Cub(Clone)"));
	}
}
