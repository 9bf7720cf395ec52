/*
 * A sub-target of a quest. Init stores the quest type and attaches a minimap marker, so Init must
 * run before any contact. The first contact by the Player, through a trigger or a collision, on a
 * RUN_TO_LOCATION mini quest removes the marker, reports to onMiniQuestComplete and then destroys
 * the object. ACTION mini quests never complete here.
 */
using System;
using UnityEngine;

public class MiniQuest : MonoBehaviour
{
	public Action<MiniQuest> onMiniQuestComplete;

	QuestType type;
	bl_MiniMapItem mapItem;
	bool isComplete = false;

	public void Init(GameObject miniMapGraphicPrefab, Sprite miniMapIcon, QuestType type, int storyNumber, int questIndex, int miniQuestIndex)
	{
		this.type = type;

		mapItem = gameObject.AddComponent<bl_MiniMapItem> ();
		mapItem.GraphicPrefab = miniMapGraphicPrefab;
		mapItem.Icon = miniMapIcon;
	}

	void OnTriggerEnter(Collider other)
	{
		CheckForCompletion (other.gameObject);
	}

	void OnCollisionEnter(Collision other)
	{
		CheckForCompletion (other.gameObject);
	}

	void CheckForCompletion(GameObject other)
	{
		if (other.transform.CompareTag ("Player") && type == QuestType.RUN_TO_LOCATION && !isComplete)
		{
			isComplete = true;
			mapItem.DestroyItem (true);

			if (onMiniQuestComplete != null)
				onMiniQuestComplete (this);

			Destroy (gameObject);
		}
	}
}
