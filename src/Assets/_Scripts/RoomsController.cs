/*
 * Coordinates the map's rooms and the single room-entry window. OpenEnterWindow instantiates the
 * window only when none is open, switches to menu mode and animates it in. ExitEnterWindow
 * animates it out and, when the animation ends, restores common mode, destroys it and runs an
 * optional callback. UpdateRoomsStates locks or unlocks each LockRoom found in the scene, and
 * GameStarted and RegenerateRoomModes re-roll the mode of every room in lockRooms.
 */
using System;

using UnityEngine;

[AddComponentMenu("MysteryManor/Room Controller")]

public class RoomsController : MonoBehaviour
{
	private static RoomsController _inst;
	public LockRoom[] lockRooms;
	public static GameObject enterWindowPrefab;
	public float enterWindowTransitionTime = 0.3f;
	public Vector3 startEndEnterWindowScale = new Vector3(0.05f, 0.05f, 1.0f);
	private bool enterWindowOpened = false;

	/// <summary>
	/// Found in the scene on first use, and found again if the cached instance was destroyed.
	/// </summary>
	public static RoomsController Instance {
		get {
			if (!_inst)
			{
				_inst = GS.FindObj<RoomsController>();
			}
			return _inst;
		}
	}

	private GameObject enterWindowInstance;

	void Start ()
	{
		// The prefab is static, so it is loaded once and shared by later instances.
		if (!enterWindowPrefab)
		{
			enterWindowPrefab = PrefabsHolder.GetEntryRoomWindowPrefab();
		}
	}

	public void GameStarted()
	{
		for (int i = 0; i < lockRooms.Length; ++i) {
			lockRooms[i].RegenerateRoomModeState();
		}
	}
	
	public int NumberUnlockedRooms
	{
		get
		{
			int unlocked = 0;
			for (int i = 0; i < lockRooms.Length; ++i) {
				if (lockRooms[i].currentState == LockRoom.LockState.Unlocked) {
					unlocked++;
				}
			}
			return unlocked;
		}
		
	}
	
	public void OpenEnterWindow(EnterWindowInfo enterInfo, int windowMode)
	{
		// The flag and the instance together block a second window while one is open or still
		// closing.
		if (!enterWindowOpened && !enterWindowInstance)
		{
			Utility.SetActiveDialog();
			enterWindowOpened = true;
			enterWindowInstance = (GameObject)Instantiate(enterWindowPrefab);
			enterWindowInstance.GetComponent<EnterRoomWindow>().Setup(enterInfo, windowMode);
			// make interface invisible
            Utility.sm(GameMode.GameMenu);
			if (enterWindowInstance)
			{
				AnimationController.Instance.ScaleAndMoveTo(
					enterWindowInstance.transform,
					Vector3.one,
					new Vector3(0f, 0f, enterWindowInstance.transform.localPosition.z),
					enterWindowTransitionTime,
					null);
			}
		}
	}
	
	public void OpenEnterWindow(EnterWindowInfo enterInfo)
	{
		OpenEnterWindow(enterInfo, (int)EnterRoomWindowMode.Common);
	}
	
	public void ExitEnterWindow()
	{
		ExitEnterWindow(null);
	}
	
	public void ExitEnterWindow(Action actionWhenCompleted)
	{
		if (enterWindowInstance)
		{
			Utility.DisableActiveDialog();
			Transform ewTransform = enterWindowInstance.transform;
			// The window shrinks and slides left. The flag and instance are cleared only when the
			// animation ends, so no new window opens mid-exit.
			AnimationController.Instance.ScaleAndMoveTo(
				ewTransform, 
				startEndEnterWindowScale,
				new Vector3(-600f, 0f, ewTransform.localPosition.z),
				enterWindowTransitionTime,
				delegate() { 
					enterWindowOpened = false;
					Utility.sm(GameMode.Common);
					Destroy(enterWindowInstance);
					enterWindowInstance = null;
					if (actionWhenCompleted != null)
					{
						actionWhenCompleted.Invoke();
					}
				});
		}
	}
	
	public void UpdateRoomsStates()
	{
		// In the tutorial only room r1 is unlocked. Otherwise rooms follow the player's room list,
		// and stay unchanged while user info is missing.
		if (TutorialController.IsTutorialMode) {
			LockRoom[] lockRooms = GS.FindObjs<LockRoom>();
			for (int i=0; i<lockRooms.Length; ++i) {
	            if (lockRooms[i].id == "r1") {
					lockRooms[i].Unlock();
				} else {
					lockRooms[i].Lock();
				}
			}
		} else {
			LockRoom[] lockRooms = GS.FindObjs<LockRoom>();
			for (int i=0; i<lockRooms.Length; ++i) {
	            if (GS.UserInfo != null) {
	                if (PlayerRoomsAPI.containRoom(lockRooms[i].id)) {
						lockRooms[i].Unlock();
					} else {
						lockRooms[i].Lock();
					}
				}
			}
		}
	}
	
	public void RegenerateRoomModes()
	{
		for (int i=0; i<lockRooms.Length; ++i) {
			lockRooms[i].RegenerateRoomModeState();
		}
	}
}
