/*
 * A quest list entry. Init shows the title and stores the quest's index and part, which
 * OnSlotSelected passes to OnSelectAction in the opposite order, as (storyNumber, questIndex),
 * when a handler is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class QuestSlot : MonoBehaviour
{
	public Text titleText;
	public Action<int, int> OnSelectAction;

	int questIndex;
	int storyNumber;

	public void Init(string title, int questIndex, int storyNumber)
	{
		titleText.text = title;
		this.questIndex = questIndex;
		this.storyNumber = storyNumber;
	}

	// Called by the slot's button.
	public void OnSlotSelected()
	{
		if (OnSelectAction != null)
			OnSelectAction (storyNumber, questIndex);
	}
}
