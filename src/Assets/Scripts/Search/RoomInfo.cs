/*
 * Holds one room's progress record: its id, experience, level and three best-time values for day,
 * night and the value the Shadow accessors read and write. The getters and setters share these
 * fields. The time getters normalize non-positive values, and getRoomLevelLoc turns the level into
 * localized text.
 */
using UnityEngine;
using System;

public class RoomInfo
{
	private string _roomId;
	
	private int _minNightTime;
	private int _minDayTime;
	private int _minFigureTime;
	
	private RoomLevel _roomLevel;
	private int _roomExp;
	
	public RoomInfo (string roomId)
	{
		_roomId = roomId;
		_roomExp = 0;
		_roomLevel = RoomLevel.Beginner;
		
		// A new room starts with all three times at Int32.MaxValue, the same value the getters
		// substitute for zero or negative times.
		_minDayTime = _minNightTime = _minFigureTime = Int32.MaxValue;
	}
	
	public RoomInfo (string room_id, int exp, RoomLevel level, 
		int day_time, int night_time, int shadow_time)
	{
		_roomId = room_id;
		_roomExp = exp;
		_roomLevel = level;
		
		_minDayTime = day_time;
		_minNightTime = night_time;
		// The shadow_time argument is stored in _minFigureTime, the field behind getMinShadowTime
		// and setMinShadowTime.
		_minFigureTime = shadow_time;
	}
	
	public void setRoomId (String id)
	{
		_roomId = id;
	}
	
	public String getRoomId ()
	{
		return _roomId;
	}
	
	public void setMinNightTime (int t)
	{
		_minNightTime = t;
	}
	
	public int getMinNightTime ()
	{
		// A stored 0 or -5 is overwritten with int.MaxValue here, so the getter changes the field
		// and not just the value it returns.
		if (_minNightTime <= 0) {
			_minNightTime = int.MaxValue;
		}
		return _minNightTime;
	}
	
	public void setMinDayTime (int t)
	{
		_minDayTime = t;
	}
	
	public int getMinDayTime ()
	{
		if (_minDayTime <= 0) {
			_minDayTime = int.MaxValue;
		}
		return _minDayTime;
	}
	
	public void setMinShadowTime (int t)
	{
		_minFigureTime = t;
	}
	
	public int getMinShadowTime ()
	{
		if (_minFigureTime <= 0) {
			_minFigureTime = int.MaxValue;
		}
		return _minFigureTime;
	}
	
	public RoomLevel getRoomLevel ()
	{
		return _roomLevel;
	}
	
	public void setRoomLevel (RoomLevel lvl)
	{
		_roomLevel = lvl;
	}
	
	public string getRoomLevelLoc ()
	{
		switch (_roomLevel) {
		case RoomLevel.Beginner:
			return Localizator.getText ("rl_beginner");
		case RoomLevel.Advanced:
			return Localizator.getText ("rl_advanced");
		case RoomLevel.Detective:
			return Localizator.getText ("rl_detective");
		case RoomLevel.Explorer:
			return Localizator.getText ("rl_explorer");
		case RoomLevel.Hunter:
			return Localizator.getText ("rl_hunter");
		}
		// Any level outside the five listed cases falls back to the beginner text.
		return Localizator.getText ("rl_beginner");
	}
	
	public int getRoomExp ()
	{
		return _roomExp;
	}
	
	public void setRoomExp (int exp)
	{
		_roomExp = exp;
	}
	
	public override string ToString ()
	{
		return string.Format ("[RoomsInfo] id={0}, exp={1}, level={2}, min day time = {3}, min night time = {4}, min shadow time = {5}",
				_roomId, _roomExp, _roomLevel, _minDayTime, _minNightTime, _minFigureTime);
	}
}
