using System.Collections.Generic;
using Framework;
using PlayerQuestInfo = Framework.PlayerQuests.PlayerQuestInfo;

// callback delegates
public delegate void RunningQuestListChangedAction(List<PlayerQuestInfo> pQuestList, QuestListChangedAction pQuestAction);

/// <summary>
/// The quest lists changed actions.
/// </summary>
public enum QuestListChangedAction
{
	/// <summary>
	/// Sent with the changed list through RunningQuestListChangedAction so subscribers know what
	/// happened.
	/// </summary>
	Added,
	MarkAsCompletedButNotTaken,
	MarkedTaken,
	Removed,
}
