/*
 * On scene start, copies the id and time mode of the room being entered from
 * GS.currentEnterWindowInfo into GameState, or logs an error when that info is null.
 */
using UnityEngine;

[AddComponentMenu("FC/GameState/Set Last Room Id And Mode")]
public class SetLastRoomIdAndMode : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GS.currentEnterWindowInfo != null)
		{
            GameState.setLastRoomId(GS.currentEnterWindowInfo.RoomId);
            GameState.setLastRoomMode(GS.currentEnterWindowInfo.RoomTimeMode);

            print("last room id: " + GameState.getLastRoomId());
        }
        else
		{
			Debug.LogError("GS.currentEnterWindowInfo is null");
		}	
	}
}
