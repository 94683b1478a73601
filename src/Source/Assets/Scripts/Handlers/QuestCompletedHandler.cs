/*
 * Passes a completed quest's id and QuestType to the inherited Action<string, QuestType> mAction,
 * if one is set.
 */
using UnityEngine;
using System;
using Framework;

[AddComponentMenu ("FC/Handlers/Quest Completed Handler")]
public class QuestCompletedHandler : BaseHandler<Action<string, QuestType>> {
   
		#region implemented abstract members of BaseHandler

		public void onQuestCompleted (string questId, QuestType questType)
		{
				if (mAction != null)
						mAction (questId, questType);
		}

		#endregion

}
