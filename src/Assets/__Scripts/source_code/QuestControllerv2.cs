/*
 * Runs a three-slot scrolling strip of icons for the player's active quests. m_QuestList holds the
 * quests, and mStartListIndex is the list index shown in slot 0. LoadCurrentIndex rebuilds every
 * slot, while LoadNext and LoadPrev shift the strip by one with animation, creating and retiring
 * QuestIconv2 objects. The list is refilled from PlayerQuestAPI or by the quest-list-changed
 * handler, and rebuilds are skipped while the GUI is hidden outside the main room scenes. The
 * first instance persists across scenes and asks for new quests every ten seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerQuestInfo = Framework.PlayerQuests.PlayerQuestInfo;
using UnityEngine;

public class QuestControllerv2 : Singleton<QuestControllerv2>
{
    private const int NUMBER_ICONS = 3;

    public UIButton nextButton;
    public UIButton prevButton;

	/// <summary>
	/// Off-screen point where icons from the start side spawn; LoadPrev also sends its dropped last
	/// icon back here.
	/// </summary>
	private Vector3 START_ICON_POS = new Vector3(-840, -400, -20);
	/// <summary>
	/// Off-screen point that retired icons fly out to, and where LoadPrev spawns its new first
	/// icon.
	/// </summary>
	private Vector3 END_ICON_POS = new Vector3(-840, 330, -20);
    /// <summary>
    /// Slot positions read by slot indexes 0 to NUMBER_ICONS - 1, so the array needs at least three
    /// entries.
    /// </summary>
    public Vector3[] iconsPositions;

    /// <summary>
    /// List index of the quest in slot 0, or -1 when there are no quests.
    /// </summary>
    private int mStartListIndex;
    private List<PlayerQuestInfo> m_QuestList = new List<PlayerQuestInfo>();
    /// <summary>
    /// Slot i holds the icon for m_QuestList[mStartListIndex + i], or null when that slot is empty.
    /// </summary>
    private GameObject[] m_VisibleIconsArray = new GameObject[NUMBER_ICONS];
    private GameObject m_IconPrefab;
    private bool mGuiVisible = true;

    public bool GuiVisible {
        get { return mGuiVisible; }
    }

    /// <summary>
    /// Убедиться что текущий индекс правильный
    /// </summary>
    void VerifyCurrentIndex()
    {
        // Если квестов нет
        if (m_QuestList.Count == 0) {
            // An index of -1 makes LoadCurrentIndex and LoadNext return without creating icons.
            mStartListIndex = -1;
        } else {
            if (mStartListIndex < 0) {
                mStartListIndex = 0;
            } else if (mStartListIndex >= m_QuestList.Count) {
                // With 5 quests, an index of 7 is clamped to 4, so only one icon is shown.
                mStartListIndex = m_QuestList.Count - 1;
            }
        }
    }

    void DestroyIcons()
    {
        // Each existing icon flies to END_ICON_POS over one second and then destroys itself.
        for (int i = 0; i < m_VisibleIconsArray.Length; ++i)
            if (m_VisibleIconsArray[i])
                m_VisibleIconsArray[i].GetComponent<QuestIconv2>().StartOut(iconsPositions[i], END_ICON_POS, 1, true);
        
        // Slots are cleared while the old icons are still animating, so new icons can be placed at
        // once.
        for (int i = 0; i < m_VisibleIconsArray.Length; ++i)
            m_VisibleIconsArray[i] = null;
    }

    /// <summary>
    /// Создает иконку квеста. Убедись что все удалено что было перед ней
    /// </summary>
    /// <param name="pPositionIndex"></param>
    void CreateIconInPosition(int pPositionIndex, PlayerQuestInfo pQuest, bool pMoveFromEnd)
    {
        // When false the icon spawns at START_ICON_POS, when true at END_ICON_POS; either way it
        // reaches its slot after one second.
        if (!pMoveFromEnd) {
			GameObject inst = Instantiate(m_IconPrefab, START_ICON_POS, Quaternion.identity) as GameObject;
			inst.GetComponent<QuestIconv2>().Init(pQuest);
			inst.GetComponent<QuestIconv2>().StartIn(START_ICON_POS, iconsPositions[pPositionIndex], 1, null);
            m_VisibleIconsArray[pPositionIndex] = inst;
        } else {
			GameObject inst = Instantiate(m_IconPrefab, END_ICON_POS, Quaternion.identity) as GameObject;
            inst.GetComponent<QuestIconv2>().Init(pQuest);
			inst.GetComponent<QuestIconv2>().StartIn(END_ICON_POS, iconsPositions[pPositionIndex], 1, null);
			
			m_VisibleIconsArray[pPositionIndex] = inst;
        }
    }

    /// <summary>
    /// Загружает иконки начиная с текущего индекса
    /// </summary>
    public void LoadCurrentIndex()
    {
        if (!GuiVisible)
            return;

        // Old icons are retired before the index check, so an empty list still clears the strip.
        DestroyIcons();
        VerifyCurrentIndex();

        if (mStartListIndex < 0)   // Означает что все иконки должны быть скрыты
            return;

        // With 5 quests and index 1, slots 0 to 2 get quests 1 to 3; with index 4, i runs from 4
        // to min(7, 5), filling only slot 0.
        for (int i = mStartListIndex; i < Math.Min(mStartListIndex + NUMBER_ICONS, m_QuestList.Count); i++) {
            CreateIconInPosition(i - mStartListIndex, m_QuestList[i], false);
        }
    }

    /// <summary>
    /// Загрузить следующую
    /// </summary>
    public void LoadNext()
    {
        if (!GuiVisible)
            return;

        if (mStartListIndex < 0)
            return;
        // Advances only when a quest lies beyond the last slot: with 5 quests, index 1 may move to
        // 2, but index 2 may not.
        if ((mStartListIndex + NUMBER_ICONS) >= m_QuestList.Count)
            return;

        ++mStartListIndex;
		if (m_VisibleIconsArray[0]) {
			m_VisibleIconsArray[0].GetComponent<QuestIconv2>().StartOut(iconsPositions[0], END_ICON_POS, 1, true);
			m_VisibleIconsArray[0] = null;
		}

        // The remaining icons slide down one slot over 0.3 seconds, and their references move with
        // them.
        for (int i = 1; i < NUMBER_ICONS; ++i) {
            if (m_VisibleIconsArray[i])
                m_VisibleIconsArray[i].GetComponent<QuestIconv2>().StartMove(iconsPositions[i], iconsPositions[i - 1], 0.3f, null);

            m_VisibleIconsArray[i-1] = m_VisibleIconsArray[i];
        }

        // The freed last slot gets the quest at the new index + 2.
        CreateIconInPosition(NUMBER_ICONS - 1, m_QuestList[mStartListIndex + NUMBER_ICONS - 1], false);
    }

    /// <summary>
    /// Загрузить предыдущую
    /// </summary>
    public void LoadPrev()
    {
        if (!GuiVisible)
            return;

        if ((mStartListIndex - 1) < 0)
            return;
        --mStartListIndex;

		// The last icon animates back to START_ICON_POS and destroys itself.
		if (m_VisibleIconsArray[2]) {
			m_VisibleIconsArray[2].GetComponent<QuestIconv2>().StartIn(iconsPositions[2], START_ICON_POS, 1, true);
		}

        // Runs from the second-to-last slot downward, so each icon moves up before its old slot is
        // reused.
        for (int i = NUMBER_ICONS - 2; i >= 0; --i) {
            if (m_VisibleIconsArray[i]) {
                m_VisibleIconsArray[i].GetComponent<QuestIconv2>().StartMove(iconsPositions[i], iconsPositions[i + 1], 0.3f, null);
                m_VisibleIconsArray[i + 1] = m_VisibleIconsArray[i];
            }
        }

		CreateIconInPosition(0, m_QuestList[mStartListIndex], true);
    }

    /// <summary>
    /// Обновить иконки в соответсвии со списком (не анимируется)
    /// </summary>
    public void ForceUpdateIcons()
    {
        m_QuestList = PlayerQuestAPI.getActiveQuests();
        LoadCurrentIndex();
    }

    /// <summary>
    /// Обновить иконки в соответсвии со списком с индексом (не анимируется)
    /// </summary>
    public void ForceUpdateIconsAndSetIndex(int pStartIndex)
    {
        m_QuestList = PlayerQuestAPI.getActiveQuests();
        mStartListIndex = pStartIndex;
        LoadCurrentIndex();
    }

    public void InitIconsAtStart()
    {
        if (!GuiVisible)
            return;

        StartCoroutine(cor_InitIconsAtStart());
    }

	// Use this for initialization
    static bool m_Started = false;
	void Start () {
		// Only the first instance ever started sets itself up; any later copy destroys its own
		// GameObject.
		if(!m_Started) {
			m_Started = true;
			
	        // Both handler components are taken from this same GameObject.
	        GetComponent<QuestListChangedHandler>().RegisterAction(OnQuestListChanged);
	        GetComponent<CollectionChargedHandler>().RegisterAction( OnCollectionCharged );
			
	        // The prefab must be loaded before any icon is created; the coroutine builds icons
	        // only after the user is initialized.
	        m_IconPrefab = Resources.Load("QuestIcon", typeof(GameObject)) as GameObject;
	        InitIconsAtStart();

	        nextButton.SetValueChangedDelegate((btn) => 
	        {
	            LoadNext();
	        });

	        prevButton.SetValueChangedDelegate((btn) => 
	        {
	            LoadPrev();
	        });
			
			// Keeps this object across scene loads, so the quest generation coroutine keeps
			// running.
			DontDestroyOnLoad(gameObject);
	        StartCoroutine(cor_GenerateQuests());
        } else {
	        Destroy(gameObject);
		}
	}
	
	void OnLevelWasLoaded(int lvl) {
		// Icons and buttons are shown and rebuilt only in MainRoom or MainRoomHD, and hidden in
		// every other scene.
		if(Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD")) {
			ShowGui();
        } else {
			HideGui();
        }
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        for (int i = 0; i < iconsPositions.Length; ++i)
            Gizmos.DrawSphere(iconsPositions[i], 5);
    }

    public void GenerateNewQuest()
    {
        if (TutorialController.TutorialEnabled())
            return;

        StartCoroutine(cor_GenerateNewQuest());
    }

    public void SetQuestCompletedButNotTakenForView(int pViewIndex)
    {
        if (m_VisibleIconsArray[pViewIndex])
            PlayerQuestAPI.setQuestCompleteButNotRewarded(
                m_VisibleIconsArray[pViewIndex].GetComponent<QuestIconv2>().GetQuest().getId());
    }

    public void SetQuestCompletedAndTakenForView(int pViewIndex)
    {
        if (m_VisibleIconsArray[pViewIndex])
        {
            // The quest is marked completed but not rewarded first, and only then rewarded.
            PlayerQuestAPI.setQuestCompleteButNotRewarded(
                m_VisibleIconsArray[pViewIndex].GetComponent<QuestIconv2>().GetQuest().getId());
            PlayerQuestAPI.setQuestRewarded(
                m_VisibleIconsArray[pViewIndex].GetComponent<QuestIconv2>().GetQuest().getId());
        }
    }

    IEnumerator cor_GenerateNewQuest()
    {
        // Человек может быть не залогинен
        if (GS.Player == null || GS.userInitialized == false)
            yield break;

        yield return new WaitForSeconds(0.2f);
        PlayerQuestAPI.generateNewQuests();
    }

    IEnumerator cor_GenerateQuests()
    {
        while (true) {
            // If a tick happens outside the main room scenes, it is skipped without ending the
            // loop.
            yield return new WaitForSeconds(10);

            // Генерировать квесты можно только из комнаты
            if (!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
                continue;

            GenerateNewQuest();
        }
    }

    IEnumerator cor_TellAboutCompletedQuest(PlayerQuestInfo quest)
    {
        yield return new WaitForSeconds(0.5f);

        GameObject prefab = Resources.Load("Dialogs/TellAboutCompleteQuestDialog", typeof(GameObject)) as GameObject;
        GameObject inst = Instantiate(prefab, new Vector3(0, 0, -150), Quaternion.identity) as GameObject;
        inst.GetComponent<TellAboutCompleteQuestDialog>().InitDialog(quest);
    }
    
    IEnumerator cor_InitIconsAtStart()
    {
        // Polls every 0.1 seconds until the user is initialized, then loads the active quests.
        while (!GS.userInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }

        ForceUpdateIcons();
    }

    void OnQuestListChanged(List<PlayerQuestInfo> pQuestList,  QuestListChangedAction pQuestAction)
    {
        m_QuestList = pQuestList;
        // MarkAsCompletedButNotTaken only recolours the icons; MarkedTaken and Removed rebuild at
        // the clamped current index; Added jumps back to the start of the list.
        switch (pQuestAction)
        {
            case QuestListChangedAction.MarkAsCompletedButNotTaken:
                UpdateViews();
                break;
            case QuestListChangedAction.MarkedTaken:
                LoadCurrentIndex();
                break;
            case QuestListChangedAction.Removed:
                LoadCurrentIndex();
                break;
            case QuestListChangedAction.Added:
                mStartListIndex = 0;
                LoadCurrentIndex();
                break;
            default:
                break;
        }
    }

    void ShowGui()
    {
        if (nextButton)
            nextButton.gameObject.SetActiveRecursively(true);
        if (prevButton)
            prevButton.gameObject.SetActiveRecursively(true);

        for (int i = 0; i < m_VisibleIconsArray.Length; ++i)
        {
            if (m_VisibleIconsArray[i])
            {
                m_VisibleIconsArray[i].SetActiveRecursively(true);
            }
        }
        // The flag is set before LoadCurrentIndex, which would otherwise return at once.
        mGuiVisible = true;
        LoadCurrentIndex();
    }

    void HideGui()
    {
        if (nextButton)
            nextButton.gameObject.SetActiveRecursively(false);
        if (prevButton)
            prevButton.gameObject.SetActiveRecursively(false);

        for (int i = 0; i < m_VisibleIconsArray.Length; ++i)
        {
            if (m_VisibleIconsArray[i])
            {
                m_VisibleIconsArray[i].SetActiveRecursively(false);
            }
        }
        // From here until ShowGui runs, the Load methods and UpdateViews do nothing.
        mGuiVisible = false;
    }

    void UpdateViews()
    {
        if (GuiVisible)
            for (int i = 0; i < m_VisibleIconsArray.Length; ++i)
                if (m_VisibleIconsArray[i])
                    m_VisibleIconsArray[i].GetComponent<QuestIconv2>().UpdateIconView();
    }

    void OnCollectionCharged(Collection pCollection)
    {
        PlayerQuestAPI.setCollectionsQuestsToComplete();
    }
}
