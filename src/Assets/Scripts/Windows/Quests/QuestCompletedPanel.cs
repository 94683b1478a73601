/*
 * Shows a finished quest's reward window. Setup fills the texts and icon from the quest data and
 * marks the quest rewarded at once. The reward button, or outside the tutorial the share button,
 * then calls GetReward. GetReward processes the rewards once, may advance the tutorial and closes
 * the panel, which destroys itself when its dismiss transition ends.
 */
using UnityEngine;

[AddComponentMenu("MysteryManor/Quest completed panel")]
public class QuestCompletedPanel : MonoBehaviour
{	
	public SpriteText resultText;
	public SpriteText resultMoney;
	public SpriteText resultExp;
	
	private bool tapped = false;
	
	private Framework.PlayerQuests.PlayerQuestInfo currentQuest;
	
	public UIButton getRewardButton;
	
	public SpriteText questName;
	[HideInInspector]
	public GameObject questIconView;
	public SpriteText targetName;
	public UnityEngine.Vector3 questTargetIconPosition = new Vector3(0f, 0f, -0.2f);
	
	public UIButton tellFriendsButton;
	
	public void Setup(Framework.PlayerQuests.PlayerQuestInfo pQuest)
	{
		setupTutorialMode();
		currentQuest = pQuest;
		setupTexts();
		
		
		// The quest is marked rewarded here, while processRewards runs only when the reward is
		// claimed.
		PlayerQuestAPI.setQuestRewarded(currentQuest.getId());
		
		// Only search and generic quests get an icon, made a child at questTargetIconPosition; a
		// missing prefab leaves questIconView unset.
		if(currentQuest.getQuestType() == Framework.QuestType.search)
		{
			GameObject icon = currentQuest.getQuestData().getIconPrefab();
			if(icon)
			{
				questIconView = Instantiate(icon) as GameObject;
				questIconView.transform.parent = transform;
				questIconView.transform.localPosition = questTargetIconPosition;
			}
		}
		if(currentQuest.getQuestType() == Framework.QuestType.generic)
		{
			GameObject icon = currentQuest.getQuestData().getIconPrefab();
			if(icon)
			{
				questIconView = Instantiate(icon) as GameObject;
				questIconView.transform.parent = transform;
				questIconView.transform.localPosition = questTargetIconPosition;
			}
		}
			
		getRewardButton.SetValueChangedDelegate(GetReward);
		
		if(TutorialController.TutorialEnabled())
		{
			tellFriendsButton.gameObject.SetActiveRecursively(false);
		}
		else
		{
			tellFriendsButton.SetValueChangedDelegate(onTellFriends);
		}
		
	}

	void onTellFriends(IUIObject btn)
	{
		// The post text is the trimmed localized opening, the quest name and the localized closing
		// text, joined by spaces; the reward is claimed right after the post call.
		string post_text = Localizator.getText("i_have_finished_quest_text").Trim() + " " + currentQuest.getQuestData().getName() + 
				" " + Localizator.getText("in_mysteryc_castle_link_text");
		Singleton<FacebookHandler>.GetSingleton().PostMessageOrLogin(post_text);
		GetReward(null);
	}
	
	void setupTutorialMode()
	{
		if(TutorialController.TutorialEnabled() && Singleton<TutorialController>.Instance.GetStage() == TutorialStages.SHOW_QUEST_COMPLETED_ICONS)
		{
			Singleton<TutorialController>.Instance.DestroyAllArrows();
			Singleton<TutorialController>.Instance.CreateVertArrowAsChildrenOfObject(transform,
				Singleton<TutorialController>.Instance.GetVertArrowPositionOnQuestCompletedWindow());
		}
	}
	
	void setupTexts()
	{
		resultText.Text = currentQuest.getQuestData().getEndText();
		resultMoney.Text = currentQuest.getQuestData().getSilverRewardCount().ToString();
		resultExp.Text = currentQuest.getQuestData().getExpRewardCount().ToString();
		questName.Text = currentQuest.getQuestData().getName();
		targetName.Text = Localizator.getText(currentQuest.getQuestData().getIconName());
	}
	
	void GetReward (IUIObject obj)
	{
		// tapped allows a single claim, and nothing is claimed while a modal dialog is open; the
		// save below runs on every call regardless.
		if(!tapped && !Utility.ExistModalDialog)
		{
			tapped = true;
			currentQuest.getQuestData().processRewards();
			if(TutorialController.TutorialEnabled() &&
			   Singleton<TutorialController>.Instance.GetStage() == TutorialStages.SHOW_QUEST_COMPLETED_ICONS)
			{
				Singleton<TutorialController>.Instance.SetStage(TutorialStages.SHOW_TUTORIAL8_WINDOW);
			}
			ClosePanel();
		}
		LocalSaver.save();
	}
	
	void ClosePanel()
	{
		Utility.DisableActiveDialogWithoutDark();
		
		// The destroy delegate is attached before the transition starts, so it runs when Dismiss
		// Forward finishes.
		GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t)=>
		{
			Destroy(gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}
