/*
 * Exercises the quest list, story panel and avatar widgets of the built scene, checking their
 * texts after each call. Each test relies on the cleared prefs and fresh scene that the SceneTest
 * constructor sets up.
 */
using UnityEngine;
using Xunit;
using static GameScene;

public class PanelTests : SceneTest
{
	[Fact]
	public void TheQuestListHasASlotPerQuestAndShowsTheSelectedOne()
	{
		Start ();
		questController.gameObject.SetActive (true);
		Assert.Equal (4, questController.slotsParent.childCount);
		Assert.Equal ("Welcome to Zimbali", questController.headerText.text);
		Assert.Equal ("Tiger's den lies past the old tree.", questController.questDetailText.text);

		QuestSlot slot = questController.slotsParent.GetChild (1).GetComponent<QuestSlot> ();
		Assert.Equal ("Gather herbs", slot.titleText.text);
		slot.OnSlotSelected ();
		Assert.Equal ("Gather herbs", questController.questTitleText.text);
		// The slot is initialised again with other arguments, and selecting it must leave the
		// detail title at "Gather herbs".
		slot.Init ("Later", 4, 1);
		slot.OnSlotSelected ();
		Assert.Equal ("Gather herbs", questController.questTitleText.text);

		// Deactivating the list empties its slots, and reactivating it builds all four again.
		questController.gameObject.SetActive (false);
		Assert.Equal (0, questController.slotsParent.childCount);
		questController.gameObject.SetActive (true);
		Assert.Equal (4, questController.slotsParent.childCount);
	}

	[Fact]
	public void TheStoryPanelShowsThePart()
	{
		SetStory (2);
		storyPanel.SetActive (true);
		StoryController story = storyPanel.GetComponent<StoryController> ();
		Assert.Equal ("Part: 2", story.titleText.text);
		Assert.Equal ("Cub in Training", story.lowerTitleText.text);
		Assert.StartsWith ("Its time to train your cub.", story.bodyText.text);
		// Asking for the title of part 7 gives an empty string rather than throwing.
		Assert.Equal ("", story.GetStoryTitle (7));
	}

	[Fact]
	public void TheAvatarShowsTheSavedNameOrItsKey()
	{
		avatar.SetItems (icon, "Puma");
		Assert.True (avatar.gameObject.activeSelf);
		Assert.Same (icon, avatar.icon.sprite);
		Assert.Equal ("Puma", avatar.inputField.text);
		avatar.OnEndEditName ("Shadow");

		// Build restarts the scene but keeps prefs, so the name saved by OnEndEditName wins over
		// the key passed to SetItems.
		Build ();
		avatar.SetItems (icon, "Puma");
		Assert.Equal ("Shadow", avatar.inputField.text);
		// With no input field, the key shows in the iconName text instead.
		avatar.inputField = null;
		avatar.SetItems (icon, "Puma");
		Assert.Equal ("Puma", avatar.iconName.text);
	}
}
