/*
 * On scene start, if a room search has just ended, shows the result panel and marks a dialog
 * active. On the main-room scenes it also locks or unlocks every LockRoom from the player's room
 * list and re-rolls room modes.
 */
using UnityEngine;

public class RoomResultVerifier : MonoBehaviour
{
	public RoomResultVerifier()
	{
	}
	
	public void Start()
	{
		if (GS.wasLastRoom) {
			GameObject prefab = PrefabsHolder.GetResultRoomWindowPrefab();
			GameObject resWin =	(GameObject)Instantiate(prefab);
			resWin.GetComponent<RoomResultsPanel>().Setup();
			resWin.GetComponent<UIPanel>().StartTransition("Bring In Forward");
			Utility.SetActiveDialog();
			// then chage rooms
			if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD")) {
				LockRoom[] lrs = GS.FindObjs<LockRoom>();
				for (int i = 0; i < lrs.Length; ++i) {
					if (PlayerRoomsAPI.containRoom(lrs[i].id)) {
						lrs[i].Unlock();
					} else {
						lrs[i].Lock();
					}
				}
				RoomsController.Instance.GameStarted();
			}
		}
	}
}
