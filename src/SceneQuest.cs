// Placed in the scene, disabled, until QuestScheduler enables it for its part and index.
public class SceneQuest : Quest
{
	public int externalStoryNumber;
	public int externalQuestIndex;

	void Start()
	{
		Init (externalStoryNumber, externalQuestIndex);
	}
}
