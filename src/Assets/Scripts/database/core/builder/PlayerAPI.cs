/*
 * Grants inventory items to the player through GS.Player.AddInventoryItem, one call per unit. The
 * bulk methods give one of every bonus or tool item listed in GS.resourceParser, keyed by
 * PrefabId.
 */
using UnityEngine;

public class PlayerAPI
{
    public PlayerAPI()
    {}
    public static void addBonusInventoryItem(string id, int count)
    {
        // Zero or negative counts add nothing. The tool variant gets the same result because its
        // loop never runs.
        if (count <= 0)
            return;

        for (int i = 0; i < count; ++i)
        {
            GS.Player.AddInventoryItem(id);
        }
    }

    public static void addBonusInventoryItems()
    {
        for (int i = 0; i < GS.resourceParser.BonusesItems.Count; ++i)
        {
            PlayerAPI.addBonusInventoryItem(GS.resourceParser.BonusesItems[i].PrefabId, 1);
        }
    }

    public static void addToolInventoryItem(string id, int count)
    {
        for (int k = 0; k < count; ++k)
        {
            GS.Player.AddInventoryItem(id);
        }
    }

    public static void addToolInventoryItems()
    {
        for (int i = 0; i < GS.resourceParser.ToolsItems.Count; ++i)
        {
            PlayerAPI.addToolInventoryItem(GS.resourceParser.ToolsItems[i].PrefabId, 1);
        }

    }
}
