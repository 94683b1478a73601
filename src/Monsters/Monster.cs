/*
 * Holds a monster id, count and access time, and GetString joins them with '='.
 */
using UnityEngine;

public class Monster  {

    public string MonsterId;

    public int Count;
    
    public long LastAccess;

    public Monster()
    {        
    }

    public string GetString()
    {
        return MonsterId + "=" + Count.ToString() + "=" + LastAccess.ToString();
    }

}
