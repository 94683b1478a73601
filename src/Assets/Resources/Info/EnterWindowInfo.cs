/*
 * Holds the data shown for one room before the player enters it: identity, lock state, level,
 * progress, energy cost, rewards, time mode, findable items and the parsed room description.
 * Values come from the full constructor or the setters, and getRoomLevelLoc turns the stored level
 * into localized text.
 */
using System.Collections.Generic;

public class EnterWindowInfo
{
	/// <summary>
	/// Backs PlayerRoomLevel so that an instance made with the empty constructor still reports
	/// Beginner.
	/// </summary>
	private RoomLevel mRoomLevel = RoomLevel.Beginner;
	
	public EnterWindowInfo()
    {
		
	}
	
	public EnterWindowInfo(string roomId, RoomLevel roomLevel, LockRoom.LockState lockState,
		float playerRoomProgress, int reqEnergy, int rewardExp, int rewardSilver,
		string description, string roomName, RoomModeState timeMode, List<InventoryObjectInfo> rewardItems,
		RoomXmlDescription xmlDescription)
	{
		RoomId = roomId;
		RoomLockState = lockState;
		PlayerRoomLevel = roomLevel;
		PlayerRoomProgress = playerRoomProgress;
		PlayerRequirementEnergyValue = reqEnergy;
		ResultExpValue = rewardExp;
		ResultMoneyValue = rewardSilver;
		RoomDescription = description;
		RoomName = roomName;
		RoomTimeMode = timeMode;
		YouCanFindObjects = rewardItems;
		XmlDescription = xmlDescription;
		// IsMatch3 has no constructor parameter, so it starts false here and can only be changed
		// through its setter.
		IsMatch3 = false;
	} 
	
	public	string				RoomId{get; set;}
	public 	LockRoom.LockState 	RoomLockState{get; set;}
	public 	RoomLevel			PlayerRoomLevel
	{
		get{return mRoomLevel;}
		set{mRoomLevel = value;}
	}

	public	float				PlayerRoomProgress{get; set;}
	public 	int					PlayerRequirementEnergyValue{get; set;}
	public	int					ResultExpValue{get; set;}
	public	int					ResultMoneyValue{get; set;}
	public	string				RoomDescription{get; set;}
	public  string				RoomName{get; set;}
	public	RoomModeState		RoomTimeMode{get; set;}
	public	List<InventoryObjectInfo> 	YouCanFindObjects{get; set;}
	public	RoomXmlDescription	XmlDescription{get; set;}
	public	bool				IsMatch3{get; set;}
	
	/// <summary>
	/// Maps each of the five room levels to its localization key; any other value falls back to the
	/// beginner text.
	/// </summary>
	public string getRoomLevelLoc() {
        switch (PlayerRoomLevel) {
            case RoomLevel.Beginner: return Localizator.getText("rl_beginner");
            case RoomLevel.Advanced: return Localizator.getText("rl_advanced");
            case RoomLevel.Detective: return Localizator.getText("rl_detective");
            case RoomLevel.Explorer: return Localizator.getText("rl_explorer");
            case RoomLevel.Hunter: return Localizator.getText("rl_hunter");
			default: return Localizator.getText("rl_beginner");
        }
    }
}
