/*
 * Static helpers for finding a collection's items in the parsed resources and for finding a scene
 * object by type.
 */
using UnityEngine;
using System.Linq;

public class CollectionsUtils {

    /// <summary>
    /// Filters all collection items by the collection's id. Without a parser the result is an empty
    /// array.
    /// </summary>
    public static InventoryObjectInfo[] GetCollectableObjectsForCollection(Collection collection)
    {
        if(GS.resourceParser == null)
            return new InventoryObjectInfo[0];
        return GS.resourceParser.CollectionsItems.Where(ci => ci.CollectionId == collection.Id).ToArray();
    }

    /// <summary>
    /// Uses Unity's FindObjectOfType, so it returns one active object of that type, or null when
    /// there is none.
    /// </summary>
    public static T InstanceOf<T>()
    {
        return (T)((object)Object.FindObjectOfType(typeof(T)));
    }

    public static void PrintState()
    {
        string str = "***************STATE*****************" + System.Environment.NewLine;
        str += "MODE: " + Utility.gm.ToString() + System.Environment.NewLine;
        str += "TOOLS VISIBLE?: " + Utility.ToolsDialogVisible.ToString() + System.Environment.NewLine;
        str += "CollectionsPanelController animated?: " + InstanceOf<CollectionsPanelController>().Animated.ToString() + System.Environment.NewLine;


    }
}
