/*
 * Static front for the player's active bonuses, held in GS.Player's active-bonus object. Lookups
 * by id scan that collection in order and stop at the first match. The type queries, add, remove
 * and string methods forward unchanged. GamePlay calls hasActiveBonus and then getActiveBonus.
 */
using UnityEngine;
using System;

public class PlayerBonusAPI
{

    public PlayerBonusAPI()
    { }

    public  static bool hasActiveBonus(string bonusId)
    {
		foreach(DBBonus bonus in GS.Player.getActiveBonusesObject().getBonuses())
		{
			if(bonus.bonusId == bonusId)
			{
                // Logs on every hit, so each bonus check that succeeds writes a log line.
                Debug.Log(string.Format("Player has active bonus with bonus id: {0}", bonusId));
				return true;
			}	
		}
        return false;
    }
		
	public static DBBonus getActiveBonus(string bonusId)
	{
		foreach(DBBonus bonus in GS.Player.getActiveBonusesObject().getBonuses())
		{
			if(bonus.bonusId == bonusId)
			{
				return bonus;
			}	
		}
        // Returns null when no bonus has the id, which is why GamePlay checks hasActiveBonus
        // first.
        return null;
	}

    public static bool existBonusOfType(BonusType type)
    {
        return GS.Player.getActiveBonusesObject().existBonusOfType(type);
    }

    public static DBBonus getBonusOfType(BonusType type)
    {
        return GS.Player.getActiveBonusesObject().getBonusOfType(type);
    }

    public static void addBonus(string bonusId)
    {
        GS.Player.getActiveBonusesObject().addBonus(bonusId);
    }

    public static void actionOnEveryBonus(Action<DBBonus> action)
    {
        foreach (DBBonus bonus in GS.Player.getActiveBonusesObject().getBonuses())
        {
            // A null action is skipped for each bonus instead of throwing.
            if (action != null)
                action(bonus);
        }
    }

    public static void removeBonus(string bonusId)
    {
        GS.Player.getActiveBonusesObject().removeBonus(bonusId);
    }

    public static string getBonusString()
    {
        return GS.Player.getActiveBonusesObject().getBonusString();
    }
}
