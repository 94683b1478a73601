/*
 * Forwards the PlayerQuestInfo list together with a QuestListChangedAction value to the inherited
 * mAction, whose type is RunningQuestListChangedAction, when one is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;

[AddComponentMenu ("FC/Handlers/QuestListChangedHandler")]
public class QuestListChangedHandler : BaseHandler<RunningQuestListChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnQuestListChanged (List<PlayerQuests.PlayerQuestInfo> pQuestList, QuestListChangedAction pQuestAction)
		{
			if(mAction != null)
				mAction(pQuestList, pQuestAction);
		}
	#endregion
}
