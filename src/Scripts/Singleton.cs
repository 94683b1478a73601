/*
 * Gives each MonoBehaviour type T one shared instance, which is found in the scene and cached in a
 * static field.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T ms_Singleton = null;

    public static T GetSingleton(bool createIfNotExist)
    {
        if (!ms_Singleton)
            ms_Singleton = (T) FindObjectOfType(typeof(T));

        if (!ms_Singleton && createIfNotExist)
        {
            // When none exists and creation is allowed, a new GameObject carrying T is made,
            // always named QUEST_CONTROLLER_V2.
            GameObject go = new GameObject("QUEST_CONTROLLER_V2", typeof(T));
            ms_Singleton = go.GetComponent<T>();
        }

        return ms_Singleton;
    }

    public static T GetSingleton()
    {
        return GetSingleton(true);
    }

    public static T Instance
    {
        // Finds but never creates, so this can return null.
        get
        {
            if (ms_Singleton == null)
                ms_Singleton = (T)FindObjectOfType(typeof(T));

            return ms_Singleton;
        }
    }
}
