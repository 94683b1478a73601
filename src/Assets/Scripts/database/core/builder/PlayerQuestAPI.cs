/*
 * Static front over GS.Player's quest object. It covers quest lookup and state queries, state
 * changes, generation, reset, removal, object emission and logging. Each method forwards without
 * checks, so the behavior on unknown ids is whatever the quest object does.
 * KilledMobsObject.killMob calls setMobsQuestsToComplete after each kill, before saving.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayerQuestInfo = Framework.PlayerQuests.PlayerQuestInfo;
using PlayerQuestState = Framework.PlayerQuests.PlayerQuestState;
public class PlayerQuestAPI
{

    public PlayerQuestAPI()
    {
    }

    public static bool questIsCompleted(string questId)
    {
        return GS.Player.getPlayerQuestsObject().isQuestCompleted(questId);
    }


    public static void resetQuests()
    {
        GS.Player.getPlayerQuestsObject().resetQuests();
    }

    /// <summary>
    /// Forwards to generateQuest, singular; how many quests one call adds is up to the quest
    /// object.
    /// </summary>
    public static void generateNewQuests()
    {
        GS.Player.getPlayerQuestsObject().generateQuest();
    }

    public static List<PlayerQuestInfo> getReadyToCompleteQuests()
    {
        return GS.Player.getPlayerQuestsObject().getQuestsReadyToComplete();
    }

    public static void setQuestCompleted(string id)
    {
        GS.Player.getPlayerQuestsObject().setQuestCompleted(id);
    }

    public static List<PlayerQuestInfo> getActiveQuests()
    {
        return GS.Player.getPlayerQuestsObject().getActiveQuests();
    }

    public static void completeValidQuests()
    {
        GS.Player.getPlayerQuestsObject().completeValidQuests();
    }

    /// <summary>
    /// The target is setQuestsToComplete, so search for that name when tracing this call.
    /// </summary>
    public static void setStartedQuestsToComplete()
    {
        GS.Player.getPlayerQuestsObject().setQuestsToComplete();
    }

    public static void setQuestCompleteButNotRewarded(string questId)
    {
        GS.Player.getPlayerQuestsObject().setQuestCompleteButNotRewarded(questId);
    }

    /// <summary>
    /// Paired with setQuestCompleteButNotRewarded and isQuestCompletedButNotRewarded, which name
    /// the state before a reward is given.
    /// </summary>
    public static void setQuestRewarded(string questId)
    {
        GS.Player.getPlayerQuestsObject().setQuestRewarded(questId);
    }

    public static bool isQuestCompletedButNotRewarded(string questId)
    {
        return GS.Player.getPlayerQuestsObject().isQuestCompletedButNotRewarded(questId);
    }

    public static bool isQuestStarted(string questId)
    {
        return GS.Player.getPlayerQuestsObject().isQuestStarted(questId);
    }

    public static PlayerQuestInfo getQuest(string questId)
    {
        return GS.Player.getPlayerQuestsObject().getQuest(questId);
    }

    /// <summary>
    /// Passes a world position through; the quest object decides what is emitted there.
    /// </summary>
    public static void emitQuestObjects(Vector3 position)
    {
        GS.Player.getPlayerQuestsObject().emitQuestObjects(position);
    }

    public static PlayerQuestInfo getStartedKillMobQuest()
    {
        return GS.Player.getPlayerQuestsObject().getStartedKillMobQuest();
    }

    public static bool hasStartedKillMobQuest()
    {
        return GS.Player.getPlayerQuestsObject().hasStartedKillMobQuest();
    }

    public static void addQuest(string questId)
    {
        GS.Player.getPlayerQuestsObject().addQuest(questId);
    }

    /// <summary>
    /// The target's name is spelled setCollectonsQuestsToComplete.
    /// </summary>
    public static void setCollectionsQuestsToComplete()
    {
        GS.Player.getPlayerQuestsObject().setCollectonsQuestsToComplete();
    }

    public static void setMobsQuestsToComplete()
    {
        GS.Player.getPlayerQuestsObject().setMobsQuestsToComplete();
    }

    public static void setOpenRoomQuestsToComplete()
    {
        GS.Player.getPlayerQuestsObject().setOpenRoomQuestsToComplete();
    }

    public static void setGenericQuestsToComplete()
    {
        GS.Player.getPlayerQuestsObject().setGenericQuestsToComplete();
    }

    /// <summary>
    /// This name is plural, but the target setOpenPortalQuestToComplete is singular.
    /// </summary>
    public static void setOpenPortalQuestsToComplete()
    {
        GS.Player.getPlayerQuestsObject().setOpenPortalQuestToComplete();
    }

    public static bool hasQuest(string questId)
    {
        return GS.Player.getPlayerQuestsObject().hasQuest(questId);
    }

    /// <summary>
    /// Returns the PlayerQuestState alias type bound at the top of the file.
    /// </summary>
    public static PlayerQuestState getQuestState(string questId)
    {
        return GS.Player.getPlayerQuestsObject().getQuestState(questId);
    }

    public static void removePortalQuests()
    {
        GS.Player.getPlayerQuestsObject().removePortalQuests();
    }

    public static void removeEmptyQuests()
    {
        GS.Player.getPlayerQuestsObject().removeEmptyQuests();
    }


    public static void printStartedSearchQuests()
    {
        GS.Player.getPlayerQuestsObject().printStartedSearchQuests();
    }
}
