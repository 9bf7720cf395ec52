public enum QuestType
{
	RUN_TO_LOCATION,
	// Completed from outside, as the hunt is: no contact completes it.
	ACTION
}
