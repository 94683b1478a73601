using System;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/Wait Texture")]
public class WaitTexture : MonoBehaviour
{
    private string mWaiTextureName;

    public void SetName(string pName)
    {
        this.mWaiTextureName = pName;
    }

    public string GetName()
    {
        return this.mWaiTextureName;
    }

    private static bool ExistWaitTexture(string pName)
    {
        WaitTexture[] array = U.FindObjectsOfType<WaitTexture>();
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].GetName() == pName)
            {
                return true;
            }
        }
        return false;
    }

    public static void CreateTexture(string pName, Vector3 position)
    {
        if (!WaitTexture.ExistWaitTexture(pName))
        {
            GameObject original = PrefabsHolder.GetWaitTexturePrefab();
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original, position, Quaternion.identity);
            WaitTexture component = gameObject.GetComponent<WaitTexture>();
            if (component)
            {
                component.SetName(pName);
            }
        }
    }

    public static void DestroyTexture(string pName)
    {
        WaitTexture[] array = U.FindObjectsOfType<WaitTexture>();
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].GetName() == pName)
            {
                UnityEngine.Object.Destroy(array[i].gameObject);
            }
        }
    }
}
