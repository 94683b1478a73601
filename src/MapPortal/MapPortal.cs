/*
 * Keeps the map portal's two visuals and GameState's portal-opened flag in step with quest G0300.
 * Callbacks for the quest starting and completing switch the state live. A start-up coroutine
 * restores the state from the player's quest state once the user is initialized. setPortalState is
 * also called from outside, as PortalPanel does when the portal is opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Controllers/Map Portal"), RequireComponent(typeof(QuestCompletedHandler)), RequireComponent(typeof(QuestStartedHandler))]
public class MapPortal : Singleton<MapPortal>
{
    private const string portalQuestId = "G0300";

    public Transform openedPortal;

    public Transform brokenPortal;

    /// <summary>
    /// not_stared hides both visuals, brokened shows only brokenPortal, and opened shows only
    /// openedPortal.
    /// </summary>
    public enum PortalState
    {
        not_stared,
        brokened,
        opened
    }

    private void Start()
    {
        base.GetComponent<QuestStartedHandler>().RegisterAction(new Action<string, Framework.QuestType>(this.onQuestStarted));
        base.GetComponent<QuestCompletedHandler>().RegisterAction(new Action<string, Framework.QuestType>(this.onQuestCompleted));
        base.StartCoroutine(this.verifyStartedStateCor());
    }

    private void onQuestStarted(string questId, Framework.QuestType questType)
    {
        if (questId == portalQuestId)
        {
            this.setPortalState(MapPortal.PortalState.brokened);
        }
    }

    private void onQuestCompleted(string questId, Framework.QuestType questType)
    {
        if (questId == portalQuestId)
        {
            this.setPortalState(MapPortal.PortalState.opened);
        }
    }

    /// <summary>
    /// Polls every 0.1 s until GS.userInitialized, then reads the quest state once. A quest that
    /// exists in a state other than Started or Completed leaves the visuals untouched.
    /// </summary>
    private IEnumerator verifyStartedStateCor()
    {
        while (!GS.userInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (PlayerQuestAPI.hasQuest(portalQuestId))
        {
            Framework.PlayerQuests.PlayerQuestState state = PlayerQuestAPI.getQuestState(portalQuestId);
            if (state == Framework.PlayerQuests.PlayerQuestState.Started)
            {
                this.setPortalState(MapPortal.PortalState.brokened);
            }
            else if (state == Framework.PlayerQuests.PlayerQuestState.Completed)
            {
                this.setPortalState(MapPortal.PortalState.opened);
            }
        }
        else
        {
            this.setPortalState(MapPortal.PortalState.not_stared);
        }
        yield break;
    }

    /// <summary>
    /// Both transforms must be assigned. Each branch sets both visuals explicitly, so repeated
    /// calls in any order end consistent. Only opened sets the GameState flag to true.
    /// </summary>
    public void setPortalState(MapPortal.PortalState state)
    {
        if (state == MapPortal.PortalState.not_stared)
        {
            this.openedPortal.gameObject.SetActiveRecursively(false);
            this.brokenPortal.gameObject.SetActiveRecursively(false);
            GameState.setPortalOpened(false);
        }
        else if (state == MapPortal.PortalState.brokened)
        {
            this.openedPortal.gameObject.SetActiveRecursively(false);
            this.brokenPortal.gameObject.SetActiveRecursively(true);
            GameState.setPortalOpened(false);
        }
        else if (state == MapPortal.PortalState.opened)
        {
            this.openedPortal.gameObject.SetActiveRecursively(true);
            this.brokenPortal.gameObject.SetActiveRecursively(false);
            GameState.setPortalOpened(true);
        }
    }
}
