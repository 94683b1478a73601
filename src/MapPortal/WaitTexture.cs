/*
 * Named placeholder objects spawned from a prefab. CreateTexture spawns one unless a WaitTexture
 * with that name already exists, and DestroyTexture removes every one carrying the name, so create
 * and destroy calls pair up by name.
 */
using System;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/Wait Texture")]
public class WaitTexture : MonoBehaviour
{
    private string mWaitTextureName;

    public void SetName(string pName)
    {
        this.mWaitTextureName = pName;
    }

    public string GetName()
    {
        return this.mWaitTextureName;
    }

    private static bool ExistWaitTexture(string pName)
    {
        // Linear scan over all WaitTexture objects returned by U.FindObjectsOfType; it returns at
        // the first name match.
        WaitTexture[] waitTextures = U.FindObjectsOfType<WaitTexture>();
        for (int i = 0; i < waitTextures.Length; i++)
        {
            if (waitTextures[i].GetName() == pName)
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
            GameObject waitTexturePrefab = PrefabsHolder.GetWaitTexturePrefab();
            GameObject waitTextureObject = (GameObject)UnityEngine.Object.Instantiate(waitTexturePrefab, position, Quaternion.identity);
            WaitTexture waitTexture = waitTextureObject.GetComponent<WaitTexture>();
            // If the prefab lacks the component, the name stays unset and a later create with the
            // same name spawns another.
            if (waitTexture)
            {
                waitTexture.SetName(pName);
            }
        }
    }

    public static void DestroyTexture(string pName)
    {
        WaitTexture[] waitTextures = U.FindObjectsOfType<WaitTexture>();
        for (int i = 0; i < waitTextures.Length; i++)
        {
            if (waitTextures[i].GetName() == pName)
            {
                UnityEngine.Object.Destroy(waitTextures[i].gameObject);
            }
        }
    }
}
