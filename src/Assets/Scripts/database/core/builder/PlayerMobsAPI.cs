/*
 * Static access to the player's kill tally: the count for one monster id, the full list, and
 * recording a kill. All three forward to GS.Player's killed-mobs object.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerMobsAPI : MonoBehaviour
{

	public PlayerMobsAPI () {}

    public static int getNumberOfKilledMobs(string mob_id)
    {
        return GS.Player.getKilledMobsObject().getMobCount(mob_id);
    }

    public static List<KilledMonster> getMobs()
    {
        return GS.Player.getKilledMobsObject().getKilledMobs();
    }

    public static void killMob(string mobId)
    {
        GS.Player.getKilledMobsObject().killMob(mobId);
    }
}
