/*
 * Lets other code finish a quest directly, as QuestController does for the hunt quest.
 */
using UnityEngine;

public class RunTimeQuest : Quest 
{
	public void CompleteActionQuest()
	{
		CompleteQuest ();
	}
}
