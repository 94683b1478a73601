/*
 * Static front over GS.Player's room manager. Each method forwards a room id, plus any mode, time,
 * level or experience value, unchanged. GamePlay uses it to read a room's record and level. In
 * updateRoomProgress it also adds room experience, resets room times and raises the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerRoomsAPI
{

	public PlayerRoomsAPI () {}


	public static bool playerRoomLevelIsGreaterThanOrEqual(string room_id, RoomLevel targetLevel)
	{
		return GS.Player.getRoomManager().roomLevelIsGreaterThanOrEqual(room_id, targetLevel);
	}

    public static List<RoomInfo> getRooms()
    {
        return GS.Player.getRoomManager().getRooms();
    }

    public static void removeRoom(string room_id)
    {
        GS.Player.getRoomManager().removeRoom(room_id);
    }

    public static RoomInfo getRoom(string room_id)
    {
        // GamePlay checks this result for null and treats a missing record as a room the player
        // does not have.
        return GS.Player.getRoomManager().getRoom(room_id);
    }

    public static string[] getRoomIds()
    {
        // ToArray builds a new array, so changing it does not touch the manager's id collection.
        return GS.Player.getRoomManager().getRoomIds().ToArray();
    }

    public static void increaseRoomLevel(string room_id)
    {
        GS.Player.getRoomManager().increaseRoomLevel(room_id);
    }

    /// <summary>
    /// The min-time methods take both a room id and a RoomModeState alongside the time.
    /// </summary>
    public static void setMinTime(string room_id, RoomModeState mode, int time)
    {
        GS.Player.getRoomManager().setMinTime(room_id, mode, time);
    }

    public static int getMinTime(string room_id, RoomModeState mode)
    {
        return GS.Player.getRoomManager().getMinTime(room_id, mode);
    }

    public static bool isMinTime(string room_id, RoomModeState mode, int time)
    {
        return GS.Player.getRoomManager().isMinTime(room_id, mode, time);
    }

    public static bool containRoom(string room_id)
    {
        return GS.Player.getRoomManager().containsRoom(room_id);
    }

    public static void addRoom(string room_id)
    {
        GS.Player.getRoomManager().addRoom(room_id);
    }

    public static void setRoomExp(string room_id, int exp)
    {
        GS.Player.getRoomManager().setRoomExp(room_id, exp);
    }

    public static int getRoomExp(string room_id)
    {
        return GS.Player.getRoomManager().getRoomExp(room_id);
    }

    public static void resetRoomTime(string room_id)
    {
        // Forwards to resetRoomTimes, plural in the manager.
        GS.Player.getRoomManager().resetRoomTimes(room_id);
    }

    public static RoomLevel getRoomLevel(string room_id)
    {
        return GS.Player.getRoomManager().getRoomLevel(room_id);
    }
}
