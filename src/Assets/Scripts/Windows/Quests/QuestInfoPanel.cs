/*
 * Shows a quest's details from Setup: the name, the task hint, the start text in the scroll list
 * and the target icon at localPosOfTargetImage. The OK button closes the panel. The finish button
 * asks for confirmation and completes the quest for 15 gold, or offers the bank when gold is
 * short. existModal blocks both buttons while that dialog is open.
 */
using UnityEngine;
using System.Collections; 

public class QuestInfoPanel : MonoBehaviour
{
	public SpriteText questName;
    public UIScrollList questDescription;
	public SpriteText hintText;
	
	public UIButton okButton;
	public UIButton toFinishButton;
	
	
	private Framework.PlayerQuests.PlayerQuestInfo currentQuest;
	
	private bool existModal = false;
	
	public Vector3 localPosOfTargetImage = new Vector3(0f, 0f, -1f);
	
	

	public void Setup(Framework.PlayerQuests.PlayerQuestInfo pQuest)
	{
		setupTutorial();
		currentQuest = pQuest;
		setupTexts();
		
		if(currentQuest.getQuestData().getIconPrefab())
		{
			GameObject icon = (GameObject)Instantiate(currentQuest.getQuestData().getIconPrefab());
			icon.transform.parent = transform;
			icon.transform.localPosition = localPosOfTargetImage;
			icon.transform.localScale = Vector3.one;
		}
		okButton.SetValueChangedDelegate((IUIObject btn) => {
			if(!existModal)
			{
				if(TutorialController.TutorialEnabled() && 
				   Singleton<TutorialController>.Instance.GetStage() == TutorialStages.CLICK_ON_QUEST_ICON)
				{
					Singleton<TutorialController>.Instance.SetStage(TutorialStages.CLICK_ON_BUTLERS_ROOM);
				}
				ClosePanel();
			}
		});
		
		// Open-portal quests get no finish action; their finish button is hidden.
		if(currentQuest.getQuestType() != Framework.QuestType.open_portal)
		{
			toFinishButton.SetValueChangedDelegate(ToFinish);
		}
		else
		{
			toFinishButton.gameObject.SetActiveRecursively(false);
		}
	}
	
	void setupTutorial()
	{
		if(TutorialController.TutorialEnabled() && 
		   Singleton<TutorialController>.Instance.GetStage() == TutorialStages.CLICK_ON_QUEST_ICON)
		{
			Singleton<TutorialController>.Instance.DestroyAllArrows();
			Singleton<TutorialController>.Instance.CreateVertArrowAsChildrenOfObject(transform,
				Singleton<TutorialController>.Instance.GetVertArrowPositionOnQuestWindow());
		}
	}
	
	void setupTexts()
	{
		questName.Text = currentQuest.getQuestData().getName();
		hintText.Text = currentQuest.getQuestData().getTaskText();
		questDescription.GetComponentInChildren<UIListItem>().Text = currentQuest.getQuestData().getStartText();
	}

	
	void ToFinish (IUIObject btn)
	{
		if(TutorialController.TutorialEnabled())
		{
			return;
		}
		
		// Both the confirm and cancel callbacks clear existModal; on confirm this happens after
		// finishOk.
		if(!existModal)
		{
			existModal = true;
			Utility.ShowUniversalDialog(string.Empty, Localizator.getText("do_you_want_to_complete_quest_for_15_gold"),
				null,
				() => {
					finishOk();
					existModal = false;
			},
				()=>{
					existModal = false;
			});
		}
		
	}
	
	void ClosePanel()
	{
		Utility.DisableActiveDialogWithoutDark();
		
		GetComponent<UIPanel>().AddTempTransitionDelegate((UIPanelBase p, EZTransition t)=>
		{
			Destroy(gameObject);
		});
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	void finishOk()
	{
		// With 20 gold the quest is completed and 5 gold remain; with 10, nothing is spent and the
		// not-enough-gold dialog appears instead.
		if(Game.getMonetaryManager().TotalGold >= 15)
		{
			PlayerQuestAPI.setQuestCompleted(currentQuest.getId());
			Game.getMonetaryManager().RemoveGold(15);
			ClosePanel();
		}
		else
		{			
			Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"),
				Utility.CreateObject("Items/GOLD4"),
					() => { 
						// The bank coroutine runs on QuestControllerv2 because this panel destroys
						// itself in ClosePanel, which would stop a coroutine started on it.
						Singleton<QuestControllerv2>.Instance.StartCoroutine(GoToBankCor());},
						null);
		}
	}
	
	IEnumerator GoToBankCor()
	{
		// The panel starts closing, and the bank opens 0.3 seconds later.
		ClosePanel();
		yield return new WaitForSeconds(0.3f);
		Singleton<BankController>.Instance.ShowBank();
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Vector3 worldPos = transform.TransformPoint(localPosOfTargetImage);
		// Editor aid: a red sphere of radius 10 marks where the icon will be placed.
		Gizmos.DrawSphere(worldPos, 10f);
	}
}
