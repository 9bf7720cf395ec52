/*
 * Starts the current quest of the current story and moves on to the next one each time a quest
 * completes. Awake prepares Controller and the quest data before Start sets up the first quest.
 * SetupQuest looks for a RunTimeQuest resource for the first unfinished quest and spawns it; if
 * none exists it enables a matching SceneQuest already placed in the scene, and if neither exists
 * it completes the quest at once so progress moves on. OnQuestComplete records the result and
 * calls SetupQuest again.
 */
using System;
using UnityEngine;

public class QuestScheduler : MonoBehaviour
{
	public QuestController questController;
	public SceneQuest[] sceneQuests;

	void Awake()
	{
		Controller.Init ();
		questController.SetupQuestData ();

		questController.Init ();
	}

	void Start () 
	{
		SetupQuest (false);
	}

	void SetupQuest(bool playSound)
	{
		int storyNumber = questController.GetCurrentStoryNumber ();
		int questIndex = questController.GetQuestNumberToSetup ();
	
		// -1 means no unfinished quest is left, so only the enemy generator call below runs.
		if (questIndex > -1) 
		{
			string path = "Stories/"+storyNumber+"/Quest_"+(questIndex+1).ToString ();//hard coded
			UnityEngine.Object quest = Resources.Load (path, typeof(RunTimeQuest));

			if (quest != null)
			{
				RunTimeQuest runtimeQuest = Instantiate (quest) as RunTimeQuest;

				if(runtimeQuest.questTitle.Contains("CharacterName"))
					runtimeQuest.questTitle = runtimeQuest.questTitle.Replace("CharacterName", "Tiger");

				if(runtimeQuest.questDescription.Contains("CharacterName"))
					runtimeQuest.questDescription = runtimeQuest.questDescription.Replace("CharacterName", "Tiger");

				runtimeQuest.transform.localScale = Vector3.one;
				runtimeQuest.Init (storyNumber, questIndex);
				runtimeQuest.onQuestComplete += OnQuestComplete;

				print ("setup runtime quest");

				//update title
				questController.UpdateQuestTitleOnGamePlay(playSound);

				// Only a quest titled exactly Hunt is handed to QuestController for
				// CheckForHuntQuestCompletion.
				if (runtimeQuest.questTitle.Equals ("Hunt")) 
				{
					questController.SetupHuntQuest (runtimeQuest);
				}
			}
			else 
			{
				// When no scene quest matches either, the quest is completed immediately, which
				// calls SetupQuest again for the next index.
				SceneQuest sceneQuest = GetSceneQuest (storyNumber, questIndex);

				if (sceneQuest != null) 
				{
                    if (sceneQuest.questTitle.Contains("CharacterName"))
                        sceneQuest.questTitle = sceneQuest.questTitle.Replace("CharacterName", "Tiger");

                    if (sceneQuest.questDescription.Contains("CharacterName"))
                        sceneQuest.questDescription = sceneQuest.questDescription.Replace("CharacterName", "Tiger");

                    sceneQuest.enabled = true;
					sceneQuest.onQuestComplete += OnQuestComplete;
					print ("setup scene quest");

					questController.UpdateQuestTitleOnGamePlay(playSound);
				}
				else 
				{
					//invoke complete;
					OnQuestComplete (storyNumber, questIndex, null);
				}
			}
		}

		GameController.SharedController ().CallEnemyGenerator ();
	}

	void OnQuestComplete(int storyNumber, int questIndex, Quest quest)
	{
		// Null comes from a skipped quest that never subscribed.
		if(quest != null)
			quest.onQuestComplete -= OnQuestComplete;

		bool storyComplete = questController.CompleteQuest (storyNumber, questIndex);

		GameController.SharedController ().ShowAchNotification ("Quest Complete!", 10);
		if (storyComplete) 
		{
			GameController.SharedController().ShowTipText ("Part "+storyNumber+" Complete!", 5f);
			GameController.SharedController().uiController.HideInstructionsText();
		}

		SetupQuest (true);
	}

	SceneQuest GetSceneQuest(int storyNumber, int questIndex)
	{
		SceneQuest quest = null;

		// Null entries are skipped, and the first entry matching both numbers wins.
		for (int i = 0; i < sceneQuests.Length; i++) 
		{
			if (sceneQuests [i] == null)
				continue;

			if (sceneQuests [i].externalStoryNumber == storyNumber && sceneQuests [i].externalQuestIndex == questIndex) 
			{
				quest = sceneQuests [i];
				break;
			}
		}

		return quest;
	}
}
