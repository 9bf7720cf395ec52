using UnityEngine;

// The saved progress, kept in PlayerPrefs and saved on each change.
public static class Controller
{
	// Set before the cut scene loads, so that it knows which part follows.
	public static int cutSceneStoryNumber;

	public static void Init()
	{
		if (!PlayerPrefs.HasKey ("StoryNumber"))
			Save ("StoryNumber", 1);
	}

	public static int GetStoryNumber()
	{
		return PlayerPrefs.GetInt ("StoryNumber");
	}

	public static void UpdateStoryNumber()
	{
		Save ("StoryNumber", GetStoryNumber () + 1);
	}

	public static bool IsQuestComplete(int storyNumber, int questIndex)
	{
		return PlayerPrefs.GetInt ("Quest_" + storyNumber + "_" + questIndex) == 1;
	}

	public static void CompleteQuest(int storyNumber, int questIndex)
	{
		Save ("Quest_" + storyNumber + "_" + questIndex, 1);
	}

	public static bool IsCubBorned()
	{
		return PlayerPrefs.GetInt ("CubBorned") == 1;
	}

	public static void CubBorned()
	{
		Save ("CubBorned", 1);
	}

	public static void EnableAmbush()
	{
		Save ("AmbushEnabled", 1);
	}

	public static void AddRandomBosses()
	{
		Save ("RandomBosses", 1);
	}

	static void Save(string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
		PlayerPrefs.Save ();
	}
}
