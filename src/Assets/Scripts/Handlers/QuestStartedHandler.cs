/*
 * Passes a started quest's id and QuestType to the inherited Action<string, QuestType> mAction, if
 * one is set.
 */
using UnityEngine;
using System;
using Framework;

[AddComponentMenu ("FC/Handlers/Quest Started handler")]
public class QuestStartedHandler : BaseHandler<Action<string, QuestType>> {
   
		#region implemented abstract members of BaseHandler

		public void onQuestStarted (string questId, QuestType questType)
		{
				if (mAction != null)
						mAction (questId, questType);
		}

		#endregion

}
