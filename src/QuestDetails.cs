/// <summary>
/// Plain holder pairing a quest title with its description text.
/// </summary>
public class QuestDetails
{
	public string questTitle;
	public string questDetails;

	public QuestDetails(string title, string description)
	{
		questTitle = title;
		questDetails = description;
	}
}
