/*
 * Shows the current part's number, title and description when enabled, and supplies titles for
 * QuestController's header.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryController : MonoBehaviour 
{
	public Text titleText;
	public Text lowerTitleText;
	public Text bodyText;

	/// <summary>
	/// Indexed by story number minus one, so part 1 reads entry 0.
	/// </summary>
	readonly string[] storyTitles = new string[]
	{
		"Welcome to Zimbali","Cub in Training","Craft your Magic","Defeat the Clans","The Giants","Final Battle"
	};
	readonly string[] storyBodies = new string[]
	{
		"Hello young Puma, welcome to the world. Prepare yourself for an epic journey in this massive world of Zimbali.  In part 1, your will cover some of the ",
		"Its time to train your cub.  Show him the ways of the world by teaching him to hunt, drink, and survive.",
		"Collect the magic elements around the map and use them to craft magic spells",
		"Search the map and defeat the 4 Forest Clans and dominate the territory",
		"The Cave dwellers have risen again.  This time, bigger and stronger than ever. Its time to search for them and defeat them.",
		"This is the final battle. Defeat the Clans and rule the land of Greyhawk.",
		"Well done!! You have made it to the final battle. The journey to get here has not been easy, but you make it. Now, its time to bring back peace to the land. Defeat the Birds and win back your long lost brother wolves. Hint : You will be wise to use your family members and magic spells.  Good luck!"
	};

	void OnEnable()
	{
		int storyNumber = Controller.GetStoryNumber();
		titleText.text = "Part: "+storyNumber;

		// storyNumber must be from 1 to 6 here, the range of storyTitles; storyBodies has seven
		// entries.
		lowerTitleText.text = storyTitles[storyNumber-1];
		bodyText.text = storyBodies[storyNumber-1];
	}

	public string GetStoryTitle(int storyNumber)
	{
		// Numbers past the end give an empty title; 7 gives empty since 6 < 6 fails. Numbers below
		// 1 are not checked.
		if (storyNumber-1 < storyTitles.Length)
			return storyTitles [storyNumber - 1];
		else
			return string.Empty;
	}
}
