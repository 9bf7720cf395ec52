/*
 * Holds the titles and descriptions of the current story's quests and drives the quest menu, the
 * in-game quest title and the end of each story. SetupQuestData must load questDetails before
 * OnEnable, GetQuestNumberToSetup or CompleteQuest use it. CompleteQuest records progress through
 * Controller, may enable ambushes, and when the last quest of a story is done it advances the
 * story and starts a fade that ends in a camera reset, the cut scene or a scene reload, depending
 * on the story number. Quest slots and the hunt quest are wired in through OnSelectQuestSlot and
 * SetupHuntQuest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestController : MonoBehaviour
{
	public StoryController storyController;
	public Text headerText;
	public Text questTitleText;
	public Text questDetailText;
	public RectTransform slotsParent;
	public QuestSlot slotPrefab;

    public int ambushEnableStoryNumber;
    public int ambushEnableQuestIndex;

    /// <summary>
    /// Null until SetupQuestData runs and again after a story finishes; indexed by quest index.
    /// </summary>
    QuestDetails[] questDetails;
    /// <summary>
    /// The running quest titled Hunt, cleared whenever any quest completes.
    /// </summary>
    RunTimeQuest huntQuest;

    void OnEnable()
	{
		int storyNumber = Controller.GetStoryNumber ();

		// One slot per loaded quest; OnDisable removes them again.
		for (int i = 0; i < questDetails.Length; i++) 
		{
			QuestSlot questSlot = Instantiate (slotPrefab);
			questSlot.transform.parent = slotsParent;
			questSlot.transform.localScale = Vector3.one;
			questSlot.transform.localPosition = new Vector3 (questSlot.transform.localPosition.x, questSlot.transform.localPosition.y, 0f);

			questSlot.Init (questDetails [i].questTitle, i, storyNumber);
			questSlot.OnSelectAction += OnSelectQuestSlot;
		}
			
		headerText.text = storyController.GetStoryTitle (storyNumber);
		// Shows the first quest's details by default.
		OnSelectQuestSlot (storyNumber, 0);
	}

	void OnDisable()
	{
		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in slotsParent) {
			children.Add(child.gameObject);

			// Unsubscribes before the slot is destroyed.
			child.GetComponent<QuestSlot> ().OnSelectAction -= OnSelectQuestSlot;
		}

		children.ForEach(child => Destroy(child));
	}

	string GetQuestString()
	{
		string questString = string.Empty;

		int storyNumber = GetCurrentStoryNumber ();
		// The first unfinished index is 0-based while resource names start at Quest_1, so index 0
		// loads Quest_1; with every quest done the index is -1, the path ends in Quest_0, and if
		// nothing loads the empty string is returned.
		int questNumber = GetQuestNumberToSetup () + 1;
		string path = "Stories/" + storyNumber +"/Quest_"+questNumber;

		object quest = Resources.Load (path, typeof(Quest));

		if (quest != null) 
		{
			Quest q = quest as Quest;
			// Replaces the CharacterName placeholder before the title is shown.
			if(q.questTitle.Contains("CharacterName"))
				q.questTitle = q.questTitle.Replace("CharacterName", "Tiger");

			if(q.questDescription.Contains("CharacterName"))
				q.questDescription = q.questDescription.Replace("CharacterName", "Tiger");

			questString = "Quest "+questNumber+": " + q.questTitle;
		}

		return questString;
	}

	void OnSelectQuestSlot(int storyNumber, int questIndex)
	{
		if (questDetails != null)
		{
			// Indexes beyond the loaded quests are ignored, and nothing happens while questDetails
			// is null.
			if (questDetails.Length > questIndex)
			{
				QuestDetails questDetail = questDetails[questIndex];

				if (questDetail.questTitle.Contains("CharacterName"))
					questDetail.questTitle = questDetail.questTitle.Replace("CharacterName", "Tiger");

				if (questDetail.questDetails.Contains("CharacterName"))
					questDetail.questDetails = questDetail.questDetails.Replace("CharacterName", "Tiger");

				questTitleText.text = questDetail.questTitle;
				questDetailText.text = questDetail.questDetails;
			}
		}
	}

	/// <summary>
	/// Shared start of every story ending: hides the game UI, takes camera and joystick control
	/// away, moves the camera along its spline and starts a fade; each caller then sets what
	/// happens when the fade completes.
	/// </summary>
	void SetupStoryEndGeneralItems()
	{
		GameController.SharedController().uiController.DisableGameUI();

		//disable camera control
		Camera.main.GetComponent<KTCamera>().enabled = false;

		//disable player control
		GameController.SharedController().player.Howl (false);
		GameController.SharedController().StopJoystickMovement();

		//enable movement along spline post
		Camera.main.GetComponent<SWS.splineMove> ().StartMove ();
		Camera.main.GetComponent<SWS.splineMove> ().pathContainer.enabled = true;
		Camera.main.GetComponent<CameraLookAt> ().enabled = true;

		GameController.SharedController ().fadeInfadeOut.FadeIn ();
	}

	void SetupStory1End()
	{
		SetupStoryEndGeneralItems ();

		// After the fade, story 1 returns player and camera to normal play instead of changing
		// scene.
		GameController.SharedController ().fadeInfadeOut.OnFadeInComplete = () => {
			//move player back into position
			GameController.SharedController().player.MovePlayerToHomePosition();
			GameController.SharedController().player.StopHowling (true);
					
			//move camera back
			Camera.main.GetComponent<SWS.splineMove>().Stop();
			Camera.main.GetComponent<SWS.splineMove>().pathContainer.enabled = false;
			Camera.main.GetComponent<CameraLookAt> ().enabled = false;

			Camera.main.GetComponent<KTCamera>().enabled = true;
			Camera.main.GetComponent<KTCamera>().ResetCamera();
		};
	}

	void SetupStoryEnd(int storyNumber)
	{
		// Stories 2 to 8 lead to the cut scene of the next story; finishing story 3 sets
		// cutSceneStoryNumber to 4.
		SetupCutScene (storyNumber + 1);
	}

	void SetupCutScene(int nextStoryNumber)
	{
		SetupStoryEndGeneralItems ();

        GameController.SharedController().fadeInfadeOut.OnFadeInComplete = () => {

            Controller.cutSceneStoryNumber = nextStoryNumber;

            UnityEngine.SceneManagement.SceneManager.LoadScene("CutScene");

        };
	}

	/// <summary>
	/// Used for story numbers outside 1 to 8; reloads the active scene after the fade.
	/// </summary>
	void SetupStoryEnd()
	{
		SetupStoryEndGeneralItems ();

		GameController.SharedController().fadeInfadeOut.OnFadeInComplete = () => {
			UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		};
	}

	public void Init()
	{
		int storyNumber = GetCurrentStoryNumber ();

		// Entering story 2 gives birth to the cub unless that has already happened.
		if (storyNumber == 2 && !Controller.IsCubBorned ()) {
			GameController.SharedController ().familyController.CubBorned ();
		}
	}

	public int GetCurrentStoryNumber()
	{
		return Controller.GetStoryNumber ();
	}

	public int GetQuestNumberToSetup()
	{
		int storyNumber = Controller.GetStoryNumber ();

		// Stays -1 when questDetails is null or every quest of the story is complete; callers
		// treat -1 as nothing to set up.
		int questIndex = -1;

		if (questDetails != null) {
			for (int i = 0; i < questDetails.Length; i++) {
				if (!Controller.IsQuestComplete (storyNumber, i)) {
					questIndex = i;
					break;
				}
			}
		}

		return questIndex;
	}

	public void SetupQuestData()
	{
		int storyNumber = Controller.GetStoryNumber ();
		string path = "Stories/" + storyNumber;
		// One entry per Quest asset found under Stories/<story>; that count decides when a story
		// is finished.
		object[] quests = Resources.LoadAll (path, typeof(Quest));

		questDetails = new QuestDetails[quests.Length];

		for (int i = 0; i < questDetails.Length; i++) 
		{
			Quest quest = quests[i] as Quest;

			questDetails[i] = new QuestDetails (quest.questTitle, quest.questDescription);
		}
	}

	public void SetupHuntQuest(RunTimeQuest quest)
	{
		huntQuest = quest;
	}

	public void CheckForHuntQuestCompletion()
	{
		if (huntQuest != null) 
		{
			huntQuest.CompleteActionQuest ();
		}
	}

	public bool CompleteQuest(int storyNumber, int questIndex)
	{
		Controller.CompleteQuest (storyNumber, questIndex);

        if(storyNumber == ambushEnableStoryNumber && questIndex == ambushEnableQuestIndex)
        {
            //enable ambushes across the map
            Controller.EnableAmbush();
            GameController.SharedController().ambushController.ScheduleAmbush();
        }

        huntQuest = null;

        // Only the highest index ends the story; with 5 quests, completing index 4 does.
        if (questDetails.Length == (questIndex + 1)) 
		{
			Controller.UpdateStoryNumber ();
			// With questDetails cleared, GetQuestNumberToSetup returns -1 until SetupQuestData
			// runs again.
			questDetails = null;
			GameController.SharedController().soundManager.PlayStoryPart1CompleteSound();
            KTFlurry.Instance.LogEvent("Part "+storyNumber+" Completed");

            if (storyNumber == 1) {
				SetupStory1End ();
			}
			else if (storyNumber >= 2 && storyNumber <= 8) 
			{
				SetupStoryEnd (storyNumber);
			} 
			else 
			{
				SetupStoryEnd ();
			}

			// Story 6 also adds random bosses after its ending is set up.
			if (storyNumber == 6) 
			{
				Controller.AddRandomBosses ();
			}

			// True tells the caller the whole story is finished; false means only the quest.
			return true;
		}
		GameController.SharedController ().soundManager.PlayQuestSound();
		return false;
	}

	public void UpdateQuestTitleOnGamePlay(bool playSound)
	{
		string quest = GetQuestString ();

        // The new-quest sound plays 2.5 s later, and only when a title was found.
        if(playSound && !string.IsNullOrEmpty(quest))
            Invoke("PlayNewQuestSound", 2.5f);
		
		GameController.SharedController ().uiController.UpdateQuestTitle (quest);
	}

    void PlayNewQuestSound()
    {
        GameController.SharedController().soundManager.PlayNewQuestSound();
    }
}
