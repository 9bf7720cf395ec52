/*
 * Tracks one quest in the scene and reports its completion through onQuestComplete with its story
 * number and quest index. Init must be called first: a quest without mini quests gets its own
 * minimap marker, and one with mini quests counts their completion events instead. A
 * RUN_TO_LOCATION quest also completes when a Player-tagged object touches it. Completion runs at
 * most once, removes the marker, hands the child objects to the parent and destroys the quest
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour
{
	/// <summary>
	/// Invoked once from CompleteQuest with storyNumber, questIndex and this quest.
	/// </summary>
	public Action<int, int, Quest> onQuestComplete;
    /// <summary>
    /// Raised when exactly one mini quest remains, unless singleMiniQuestComplete has already ended
    /// the quest.
    /// </summary>
    public Action on1LessMiniQuestComplete;
    public string questTitle;
    public string questDescription;
	public MiniQuest[] miniQuests;
	public GameObject miniMapGraphicPrefab;
	public Sprite miniMapIcon;
	public QuestType type = QuestType.RUN_TO_LOCATION;

	/// <summary>
	/// When true, the first finished mini quest completes the whole quest.
	/// </summary>
	public bool singleMiniQuestComplete = false;
	/// <summary>
	/// Only read when singleMiniQuestComplete ends the quest early; the other child objects are
	/// then destroyed first.
	/// </summary>
	public bool destroyRemainingQuestItems = false;

    bl_MiniMapItem mapItem;

    int storyNumber = 0;
    int questIndex = 0;
    int maxMiniQuests = 0;
    int completedMiniQuests = 0;
    bool isQuestComplete = false;

    public void Init(int storyNumber, int questIndex)
	{
        this.storyNumber = storyNumber;
        this.questIndex = questIndex;

        // With no mini quests the quest itself gets the minimap marker, created 0.25 s later by
        // name through Invoke.
        if (miniQuests.Length == 0)
            Invoke("CreateMiniMapItem", 0.25f);
        else
        {
            maxMiniQuests = miniQuests.Length;
            for (int i = 0; i < miniQuests.Length; i++)
            {
                miniQuests[i].Init(miniMapGraphicPrefab, miniMapIcon, type, storyNumber, questIndex, i);
                // Each mini quest is unsubscribed in OnMiniQuestComplete, so it is counted once.
                miniQuests[i].onMiniQuestComplete += OnMiniQuestComplete;
            }
        }
    }

	void OnTriggerEnter(Collider other)
	{
		CheckForQuestCompletion(other.gameObject);
	}

	void OnCollisionEnter(Collision other)
	{
		CheckForQuestCompletion(other.gameObject);
	}

	void CheckForQuestCompletion(GameObject other)
	{
		if (other.transform.CompareTag("Player") && !isQuestComplete)
		{
			if (type == QuestType.RUN_TO_LOCATION)
			{
				CompleteQuest();
			}
		}
	}

    protected void CompleteQuest()
    {
        // Guards against a second trigger or collision firing subscribers and Destroy again.
        if (!isQuestComplete)
        {
            DestroyMiniMapItem();

            isQuestComplete = true;

            if (onQuestComplete != null)
            {
                onQuestComplete(storyNumber, questIndex, this);
            }

            // Detaches children from the last one down until none are left, so they survive the
            // Destroy below; three children leave in the order 2, 1, 0.
            while (transform.childCount > 0)
            {
                transform.GetChild(transform.childCount - 1).SetParent(transform.parent);
            }

            Destroy(gameObject);
        }
    }

    void OnMiniQuestComplete(MiniQuest miniQuest)
    {
        miniQuest.onMiniQuestComplete -= OnMiniQuestComplete;

        completedMiniQuests++;

        // With 3 mini quests, the 2nd completion raises on1LessMiniQuestComplete (2 == 3 - 1) and
        // the 3rd completes the quest, unless singleMiniQuestComplete ends it at the 1st.
        if (completedMiniQuests == maxMiniQuests)
        {
            CompleteQuest();
        }
        else if(singleMiniQuestComplete)
        {
            if (destroyRemainingQuestItems)
            {
                // Children are collected first and destroyed after the loop, so the transform is
                // not changed while it is being walked; any minimap marker on a child is removed
                // as well.
                List<GameObject> children = new List<GameObject>();
                //destroy remaining mini quest items
                foreach (Transform child in transform)
                {
                    children.Add(child.gameObject);

                    if (child.gameObject.GetComponent<bl_MiniMapItem>())
                    {
                        child.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
                    }
                }

                children.ForEach(child => Destroy(child));
            }

            CompleteQuest();
        }
        else if (completedMiniQuests == (maxMiniQuests-1))
        {
            if (on1LessMiniQuestComplete != null)
            {
                on1LessMiniQuestComplete();
            }
        }
    }

    void DestroyMiniMapItem()
    {
        if (mapItem != null)
        {
            mapItem.DestroyItem(true);
        }
    }

    void CreateMiniMapItem()
    {
        // No marker is made unless both prefab and icon are set, and then DestroyMiniMapItem does
        // nothing.
        if (miniMapGraphicPrefab != null && miniMapIcon != null)
        {
            mapItem = gameObject.AddComponent<bl_MiniMapItem>();

            mapItem.GraphicPrefab = miniMapGraphicPrefab;
            mapItem.Icon = miniMapIcon;
            mapItem.Size = 10f;

            mapItem.OffScreen = false;
            mapItem.isInteractable = false;
            mapItem.BorderOffScreen = 0.01f;
            mapItem.OffScreenSize = 10f;
            mapItem.m_Effect = ItemEffect.None;
        }
    }
}
