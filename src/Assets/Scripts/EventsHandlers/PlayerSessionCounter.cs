/*
 * Keeps a single PlayerSessionCounter alive across scene loads, destroying later copies, and reads
 * the stored session number from PlayerPrefs, which gives 1 when none is stored.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

[AddComponentMenu("FC/Controllers/PlayerSessionCounter")]
public class PlayerSessionCounter : Singleton<PlayerSessionCounter>
{
    static private bool mStarted = false;

    void Awake () 
    {
        if(!mStarted)
        {
            mStarted = true;
            // Execute on start
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }    
    }
   
    public int GetPlayerSession()
    {
        return PlayerPrefs.GetInt("PlayerSession",1);
    }
}
