/*
 * Tells the player a quest is finished and offers to share it. Both InitDialog overloads, one
 * taking a quest id and one taking player quest info, build the message from localized text and
 * the quest name and wire the two buttons. Sharing posts a second localized message through the
 * handler singleton's PostMessageOrLogin. Either button destroys the dialog.
 */
using UnityEngine;

public class TellAboutCompleteQuestDialog : MonoBehaviour 
{
	public SpriteText dialogText;
	public UIButton tellFriendsButton;
	public UIButton closeButton;
	
	private Framework.Quest mQuest;
	
	public void InitDialog(string pQuestId)
	{
		Framework.Quest quest = GS.resourceParser.getQuest(pQuestId);
		mQuest = quest;
		if(quest != null)
		{
			// Only the leading text is trimmed and followed by one space. The second text is
			// appended with no separator, so any spacing must be in that string.
			string dialogTextString = Localizator.getText("you_have_finished_quest_text").Trim() 
									+ " "
									+ quest.getName()
									+ Localizator.getText("do_you_want_tell_to_friends_text");
			dialogText.Text = dialogTextString;
		}
		else
		{
			dialogText.Text = string.Empty;	
		}
		tellFriendsButton.SetValueChangedDelegate(OnTellFriends);
		closeButton.SetValueChangedDelegate(OnClose);
	}
	
	public void InitDialog(Framework.PlayerQuests.PlayerQuestInfo info)
	{
		Framework.Quest quest = info.getQuestData();
		mQuest = quest;
		if(quest != null)
		{
			string dialogTextString = Localizator.getText("you_have_finished_quest_text").Trim() 
									+ " "
									+ quest.getName()
									+ Localizator.getText("do_you_want_tell_to_friends_text");
			dialogText.Text = dialogTextString;
		}
		else
		{
			dialogText.Text = string.Empty;	
		}
		tellFriendsButton.SetValueChangedDelegate(OnTellFriends);
		closeButton.SetValueChangedDelegate(OnClose);
	}
	
	private void OnTellFriends(IUIObject btn)
	{
		// Reads mQuest, which InitDialog set; if the quest lookup returned null, mQuest is null
		// here.
		string description = Localizator.getText("i_have_finished_quest_text").Trim()
							+ " "
							+ mQuest.getName()
							+ " "
							+ Localizator.getText("in_mysteryc_castle_link_text");
		Singleton<FacebookHandler>.GetSingleton().PostMessageOrLogin(description);
		Destroy(gameObject);
	}
	
	private void OnClose(IUIObject btn)
	{
		Destroy(gameObject);
	}
}
