/// <summary>
/// The skill levels.
/// </summary>
public enum RoomLevel
{
	/// <summary>
	/// Values start at 1, so a default RoomLevel of 0 matches none of these named levels.
	/// </summary>
	Beginner = 1,
	Advanced = 2,
	Detective = 3,
	Explorer = 4,		
	Hunter = 5
}

public enum RoomModeState
{
	DayText,      
	DayFigure,
	NightText,
	Any
}
	
public enum RoomResultState
{
	Success,
	Fail
}
