/*
 * Holds a friend's id, profession and access time, and GetString joins them with '='.
 */
using UnityEngine;

public class FriendMonster  {

    public string FriendId;

    public int Profession;

    public long LastAccess;
    

    public FriendMonster()
    {
    }

    public string GetString()
    {
        return FriendId + "=" + Profession.ToString() + "=" + LastAccess.ToString();
    }
}
