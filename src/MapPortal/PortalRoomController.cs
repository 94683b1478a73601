/*
 * Supplies the portal room id, which can be set in the Inspector, plus the ruby item id and the
 * ruby count needed to enter, which comes from GamePlay.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Portal/Portal Room Controller")]
public class PortalRoomController : Singleton<PortalRoomController>
{
    private const string rubyStuffId = "S00002714";

    public string roomId = "r8";

    public string getRubyStuffId()
    {
        return rubyStuffId;
    }

    public int getEnterRubyCount()
    {
        return GamePlay.getNeededStuffCountToOpenPortal(rubyStuffId);
    }
}
