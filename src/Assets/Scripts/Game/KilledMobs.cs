/*
 * Keeps the player's per-monster kill tally as a list of KilledMonster entries, each pairing a
 * monster id with a count. killMob either bumps an existing entry or appends a new one with count
 * 1. It then asks PlayerQuestAPI to check mob quests and saves through LocalSaver. resetKilledMobs
 * also saves, but setKilledMobs and resetMobCount do not. getMobsString flattens the tally into
 * one string.
 */
using System.Collections.Generic;
using UnityEngine;

public class KilledMobsObject
{
    List<KilledMonster> killedMobs = new List<KilledMonster>();

    public KilledMobsObject()
    {}

    public void setKilledMobs(List<KilledMonster> killedMobs)
    {
        // Stores the caller's list reference rather than a copy, so later changes through either
        // side are shared.
        this.killedMobs = killedMobs;
    }

    public void resetKilledMobs()
    {
        killedMobs = new List<KilledMonster>();
        LocalSaver.save();
    }

    public List<KilledMonster> getKilledMobs()
    {
        return killedMobs;
    }

    public bool hasMob(string mobId)
    {
        foreach (KilledMonster m in killedMobs)
        {
            if (m.MonsterId == mobId)
                return true;
        }
        return false;
    }

    public void killMob(string mobId)
    {
        // Every entry with a matching id is incremented, so duplicate ids each gain one. The quest
        // check runs only after the count has changed, and the save comes last.
        if (hasMob(mobId))
        {
            foreach (KilledMonster m in killedMobs)
            {
                if (m.MonsterId == mobId)
                    m.incrementCount();
                              
            }
        }
        else{
            KilledMonster killedMonster = new KilledMonster
            {
                MonsterId = mobId,
                Count = 1
            };
            killedMobs.Add(killedMonster);
        }

        PlayerQuestAPI.setMobsQuestsToComplete();
        LocalSaver.save();
    }

    public int getMobCount(string mobId)
    {
        foreach (KilledMonster m in killedMobs)
        {
            if (m.MonsterId == mobId)
                return m.Count;
        }
        return 0;
    }

    public void resetMobCount(string mobId)
    {
        foreach (KilledMonster m in killedMobs)
        {
            // Sets matching counts to zero but keeps the entries and does not save.
            if (m.MonsterId == mobId)
                m.reset();
        }
    }

    public string getMobsString()
    {
        string result = string.Empty;

        foreach (KilledMonster kMob in killedMobs)
        {
            // For entries a:2 and b:1 the loop builds "a=2|b=1|", and the trim below drops the
            // final pipe. An empty list stays an empty string.
            result += kMob.MonsterId + "=" + kMob.Count + "|";
        }
        if(result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        return result;
    }

    public string getDebugString()
    {
        string result = string.Empty;

        foreach (KilledMonster kMob in killedMobs)
        {
            result += kMob + System.Environment.NewLine;
        }
        result += "********************************************";

        return result;
    }
}

public class KilledMonster
{
    public string MonsterId { get; set; }

    /**
     * number of killed mobs
     */
    public int Count { get; set; }

    public KilledMonster()
    {}

    public void incrementCount()
    {
        Count ++;
    }

    public void reset()
    {
        Count = 0;
    }

    public override string ToString()
    {
        return string.Format("[KilledMonster: MonsterId={0}, Count={1}]", MonsterId, Count);
    }
}
