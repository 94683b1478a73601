using UnityEngine;

/// <summary>
/// Plain result record for one finished room. No field is checked against another.
/// </summary>
public class RoomResultInfo
{
	/// <summary>
	/// Name of the room. Name of room need to be loaded from Localisator
	/// </summary>
    public string roomName = string.Empty;
	
	/// <summary>
	/// State of the result WIN or LOSE
	/// </summary>
    public RoomResultState resultState;
	
	/// <summary>
	/// How many items founded
	/// </summary>
    public int itemsFounded;
	
	/// <summary>
	/// How may items present  in room
	/// </summary>
    public int itemsAlways;
	
	/// <summary>
	/// How long it take to finish room.
	/// </summary>
    public int roomSearchTime;


	/// <summary>
	/// Отображать лет стрелку или нет
	/// </summary>
	public bool needCountRecordTime = false;

	/// <summary>
	/// Проверяет, была ли эта комната на полке проходиний комнат или заработка монеток.
	/// </summary>
	public bool isMatch3 = false;
	
    public float remainSeconds = 0.0f; //Значение оставшихся секунд
    
	/// <summary>
	/// Get result state of the game.
	/// </summary>
	/// <returns>
	/// The result state text.
	/// </returns>
	public string getResultStateLoc()
	{
		// Any state other than Success, including the enum's default value, is reported as fail.
		if(resultState == RoomResultState.Success)
		{
            return Localizator.getText("static_success");
		}
		else 
		{
            return Localizator.getText("static_fail");
		}
	}
}
