/*
 * Represents one tappable room on the main map. It keeps the room's lock state, a randomly chosen
 * mode with its marker sprite, and display values taken from the room XML description. On a tap it
 * decides which variant of the room-entry window to open. RegenerateRoomModeState picks the mode
 * and then calls Setup, so texts and rewards are refreshed each time modes are rolled. Click goes
 * through ConditionsForRoom, then the lock and level checks, fills computedInventoryObjects and
 * hands a snapshot built by GetEnterInfo to RoomsController. In tutorial mode only rooms r1 and r2
 * respond, each at one tutorial stage and with hard-coded rewards.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class LockRoom : MonoBehaviour
{
	#region public
	public enum LockState { Locked, Unlocked }
	
	/// <summary>
	/// Overlay shown together with this object's own SpriteBase while locked, and hidden with it
	/// when unlocked.
	/// </summary>
	public SpriteBase lockSprite;
	/// <summary>
	/// Filled by Setup from the room XML description; it stays empty until Setup runs after the
	/// descriptions are loaded.
	/// </summary>
	[HideInInspector]
	public string roomDescription = string.Empty;
	[HideInInspector]
	public string roomName = string.Empty;
	[HideInInspector]
	public int resultExpValue;
	[HideInInspector]
	public int resultMoneyValue;
	[HideInInspector]
	public int requiredEnergy;
	
	public LockState currentState;
	/// <summary>
	/// Rolled by RegenerateRoomModeState; it decides which collection items can drop and which mark
	/// sprite is visible.
	/// </summary>
	public RoomModeState currentRoomModeState;
	public SpriteBase dayTextMarkSprite;
	public SpriteBase dayFigureMarkSprite;
	public SpriteBase nightTextMarkSprite;
	public string id;
	public string levelName;
	/// <summary>
	/// Items listed as findable in the enter window; recomputed on every tap, with different rules
	/// for locked and unlocked rooms.
	/// </summary>
	public List<InventoryObjectInfo> computedInventoryObjects;
	#endregion
	void Start()
	{
		// Taps reach this room only through the TapReceiver on the same object.
		GetComponent<TapReceiver>().tapAction = Click;
	}
	
	public void Setup()
	{
		// Descriptions may not be parsed yet on the first call; in that case the fields keep their
		// previous values and only a warning is logged.
		if (ResourceParser.RoomXmlDescriptinos != null)
		{
			RoomXmlDescription rd = GS.resourceParser.GetRoomXmlDescription(id);
			roomName = rd.getNameLoc();
			roomDescription = rd.getDescriptionLoc();
			resultMoneyValue = rd.ResultMoney;
			// Exp reward and required energy come from GamePlay by id, while the money reward
			// comes from the description.
			resultExpValue = GamePlay.getRewardRoomExp(id);
			requiredEnergy = GamePlay.getRequiredRoomEnergy(id);
		}
		else
		{
			Debug.LogWarning("LockRoom.Setup: ResourceParser.RoomXmlDescriptions yet null. Setup of LockRoom not completed");
		}
	}
	
	public void Lock()
	{
		currentState = LockState.Locked;
		// Hide(false) makes both the room's own sprite and the lock overlay visible; Unlock hides
		// both.
		GetComponent<SpriteBase>().Hide(false);
		lockSprite.Hide(false);
	}
	
	public void Unlock()
	{
		currentState = LockState.Unlocked;
		GetComponent<SpriteBase>().Hide(true);
		lockSprite.Hide(true);
	}
	
	private void Click(Vector2 pos)
	{
		if (!TutorialController.IsTutorialMode) {
			// The handler receives the raw tap position, so ConditionsForRoom also checks that the
			// tap hit this object.
			if (ConditionsForRoom(pos)) {
				// Pending loot is collected before any window opens.
				Utility.CollectLootObjects();
				if (currentState == LockState.Locked) {
					RoomXmlDescription descr = GS.resourceParser.GetRoomXmlDescription(id.Trim());
					// A locked room has three outcomes: enough level but too little silver shows
					// the bank prompt, enough level and silver opens the buying mode, and too low
					// a level opens a mode that depends on whether this is the next room by level.
					if (GS.UserInfo.GetLevel() >= descr.MinLevel) {
						if (Game.getMonetaryManager().TotalSilver <= descr.Price) {
							Utility.ShowUniversalDialog(
								"Not enough money", //title
								"You don't have money. Want you add money in bank?",//message
								Utility.CreateObject("Items/SILVERBIG"),
								() => { Singleton<BankController>.GetSingleton().ShowBank(); },
								null
							);
						} else {
							// Locked rooms preview only items of rank 0 or 1 for the current mode.
							computedInventoryObjects = GetGeneratedObjectsForThisRoomWhenYetLocked();
							RoomsController.Instance.OpenEnterWindow(GetEnterInfo(), (int)EnterRoomWindowMode.HaveLevelAndBuying);
						}
					} else {
						print("nearest id room: " + GetNearestUpRoomIdForPlayer());
						string nearestId = GetNearestUpRoomIdForPlayer();
						computedInventoryObjects = GetGeneratedObjectsForThisRoomWhenYetLocked();
						// Example: at player level 3 with rooms at MinLevel 5 and 8, the MinLevel
						// 5 room opens DontHaveLevelAndBuying and the MinLevel 8 room opens
						// DontHaveLevelAndNotBuying. An empty nearest id never matches, so every
						// room then gets the not-buying mode.
						if (nearestId.Trim() == id.Trim()) {
							RoomsController.Instance.OpenEnterWindow(GetEnterInfo(), (int)EnterRoomWindowMode.DontHaveLevelAndBuying);
						} else {
							RoomsController.Instance.OpenEnterWindow(GetEnterInfo(), (int)EnterRoomWindowMode.DontHaveLevelAndNotBuying);
						}
					}
				} else {
					// Unlocked rooms use GamePlay's drop list for the current mode instead of the
					// rank filter.
					computedInventoryObjects = GamePlay.getDropObjectsForRoom(id, currentRoomModeState);
					RoomsController.Instance.OpenEnterWindow(GetEnterInfo(), (int)EnterRoomWindowMode.Common);
				}
			}
		} else {
			// tutorial
			if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM
					&& Utility.MCObjName(pos) == name && id == "r1") {
				// Built by hand instead of through GetEnterInfo. Rewards are fixed at 10, the mode
				// is DayText, and the only findable item is the first collection item.
				EnterWindowInfo enterInfo = new EnterWindowInfo();
				enterInfo.ResultExpValue = 10;
				enterInfo.ResultMoneyValue = 10;
				enterInfo.RoomDescription = roomDescription;
				enterInfo.RoomLockState = currentState;
				enterInfo.RoomName = roomName;
				enterInfo.RoomTimeMode = RoomModeState.DayText;
				enterInfo.PlayerRequirementEnergyValue = requiredEnergy;
				enterInfo.RoomId = id.Trim();
				enterInfo.XmlDescription = GS.resourceParser.GetRoomXmlDescription(id.Trim());
				enterInfo.YouCanFindObjects = new List<InventoryObjectInfo>() {
					GS.resourceParser.CollectionsItems[0]
				};
				RoomInfo ri = PlayerRoomsAPI.getRoom(id);
				enterInfo.PlayerRoomLevel = ri.getRoomLevel();
				// Progress is room exp divided by 100; for example, 45 exp gives 0.45 on the
				// progress bar.
				enterInfo.PlayerRoomProgress = ri.getRoomExp() / 100.0f;
				RoomsController.Instance.OpenEnterWindow(enterInfo, (int)EnterRoomWindowMode.Common);
			}
			// Same window as the block above, for room r2 at the CLICK_ON_BUTLERS_ROOM stage.
			if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_BUTLERS_ROOM
					&& Utility.MCObjName(pos) == name && id == "r2") {
				EnterWindowInfo enterInfo = new EnterWindowInfo();
				enterInfo.ResultExpValue = 10;
				enterInfo.ResultMoneyValue = 10;
				enterInfo.RoomDescription = roomDescription;
				enterInfo.RoomLockState = currentState;
				enterInfo.RoomName = roomName;
				enterInfo.RoomTimeMode = RoomModeState.DayText;
				enterInfo.PlayerRequirementEnergyValue = requiredEnergy;
				enterInfo.RoomId = id.Trim();
				enterInfo.XmlDescription = GS.resourceParser.GetRoomXmlDescription(id.Trim());
				enterInfo.YouCanFindObjects = new List<InventoryObjectInfo>() {
					GS.resourceParser.CollectionsItems[0]
				};
				RoomInfo ri = PlayerRoomsAPI.getRoom(id);
				enterInfo.PlayerRoomLevel = ri.getRoomLevel();
				enterInfo.PlayerRoomProgress = ri.getRoomExp() / 100.0f;
				RoomsController.Instance.OpenEnterWindow(enterInfo, (int)EnterRoomWindowMode.Common);
			}
		}
	}
		
	private EnterWindowInfo GetEnterInfo()
	{
		EnterWindowInfo retInfo = new EnterWindowInfo();
		// Room level and progress are read only for unlocked rooms; locked rooms leave them at the
		// EnterWindowInfo defaults.
		if (currentState == LockState.Unlocked) {
			RoomInfo ri = PlayerRoomsAPI.getRoom(id);
			retInfo.PlayerRoomLevel = ri.getRoomLevel();
			retInfo.PlayerRoomProgress = ri.getRoomExp() / 100.0f;
		}
		retInfo.ResultExpValue = resultExpValue;
		retInfo.ResultMoneyValue = resultMoneyValue;
		retInfo.RoomDescription = roomDescription;
		retInfo.RoomLockState = currentState;
		retInfo.RoomName = roomName;
		retInfo.RoomTimeMode = currentRoomModeState;
		// The list is passed by reference, so Click assigns computedInventoryObjects before
		// calling this method.
		retInfo.YouCanFindObjects = computedInventoryObjects;
		retInfo.PlayerRequirementEnergyValue = requiredEnergy;
		retInfo.RoomId = id.Trim();
		retInfo.XmlDescription = GS.resourceParser.GetRoomXmlDescription(id.Trim());
		return retInfo;
	}
	
	private bool ConditionsForRoom(Vector2 pos)
	{
		// A tap counts only in common game mode, on this object's name, with no active, tools or
		// modal dialog open, and once user info exists.
		return Utility.gm == GameMode.Common &&
			Utility.MCObjName(pos) == name &&
			!Utility.ExistActiveDialog &&
			!Utility.ToolsDialogVisible && !Utility.ExistModalDialog &&
			GS.UserInfo != null;
	}
	
	public void RegenerateRoomModeState()
	{
		if (!TutorialController.IsTutorialMode) {
			// Next() is non-negative, so the remainder is 0, 1 or 2; for example, 7 % 3 = 1
			// selects DayFigure. Exactly one of the three mark sprites ends up active.
			int curModeCode = GS.rndGen.Next() % 3;
			switch (curModeCode) {
			case 0:
				currentRoomModeState = RoomModeState.DayText;
				dayTextMarkSprite.gameObject.SetActiveRecursively(true);
				dayFigureMarkSprite.gameObject.SetActiveRecursively(false);
				nightTextMarkSprite.gameObject.SetActiveRecursively(false);
				break;
			case 1:
				currentRoomModeState = RoomModeState.DayFigure;
				dayTextMarkSprite.gameObject.SetActiveRecursively(false);
				dayFigureMarkSprite.gameObject.SetActiveRecursively(true);
				nightTextMarkSprite.gameObject.SetActiveRecursively(false);
				break;
			case 2:
				currentRoomModeState = RoomModeState.NightText;
				dayTextMarkSprite.gameObject.SetActiveRecursively(false);
				dayFigureMarkSprite.gameObject.SetActiveRecursively(false);
				nightTextMarkSprite.gameObject.SetActiveRecursively(true);
				break;
			}
			Setup();
		} else {
			// for tutorial
			currentRoomModeState = RoomModeState.DayText;
			dayTextMarkSprite.gameObject.SetActiveRecursively(true);
			dayFigureMarkSprite.gameObject.SetActiveRecursively(false);
			nightTextMarkSprite.gameObject.SetActiveRecursively(false);
		}
	}
	
	public List<InventoryObjectInfo> GetGeneratedObjectsForThisRoomWhenYetLocked()
	{
		List<InventoryObjectInfo> ret = new List<InventoryObjectInfo>();
		foreach (InventoryObjectInfo oi in GS.resourceParser.CollectionsItems) {
			// An item qualifies when its mode is Any or equals the current mode, it belongs to
			// this room, and its rank is at most 1.
			if (oi.RoomMode == RoomModeState.Any || oi.RoomMode == currentRoomModeState) {
				if (oi.RoomId == id && oi.Rank <= 1) {
					ret.Add(oi);
				}
			}
		}
		return ret;
	}
	
	public static Vector3 GetLockRoomPosition(string roomId)
	{
		// Ids are compared trimmed. When no room matches, the result is Vector3.zero.
		LockRoom[] lrs = GS.FindObjs<LockRoom>();
		foreach (LockRoom lr in lrs) {
			if (lr.id.Trim() == roomId.Trim()) {
				return lr.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	public string GetNearestUpRoomIdForPlayer()
	{
		int lvl = GS.Player.GetLevel();
		// Chooses the description with the smallest MinLevel strictly above the player's level, or
		// returns an empty string when there is none. Example: at level 4 with rooms at MinLevel
		// 2, 5 and 7, the MinLevel 5 id is returned. Ties keep source order because OrderBy is
		// stable.
		List<RoomXmlDescription> nearestRoomDescrs = ResourceParser.RoomXmlDescriptinos
			.Where((xmlD) => xmlD.MinLevel > lvl).ToList();
		if (nearestRoomDescrs.Count == 0) {
			return string.Empty;
		}
		var ordered = nearestRoomDescrs.OrderBy((r) => r.MinLevel).ToList();
		return ordered[0].Id.Trim();
	}
}
