/*
 * Holds session-wide game state in static fields: the last room id and mode, the last unlocked
 * room, the last charged collection, a portal-opened flag and the game language.
 * getSerializationData and setGameState move the four room and collection values in and out of the
 * serializable GameStateData. The portal flag and the language are left out of that round trip, so
 * they keep whatever value the process last set. SetLastRoomIdAndMode writes the room id and mode
 * on scene start.
 */
using UnityEngine;

public class GameState
{
	public GameState ()
	{
	}

	static string lastRoomId = string.Empty;
	static string lastUnlockedRoomId = string.Empty;
	static string lastChargedCollectionId = string.Empty;
	static RoomModeState lastRoomMode = RoomModeState.Any;
    static bool portalIsOpened = false;
    static GameLanguage gameLanguage = GameLanguage.English;

	public static void printGameState()
	{
		string state = string.Format("Last room id: {0}\nLast unlocked room: {1}\nLast charged collection id: {2}\nLast room mode: {3}", lastRoomId, lastUnlockedRoomId, lastChargedCollectionId, lastRoomMode.ToString());
		Debug.Log(state);
	}

	public static string getLastRoomId()
	{
		return lastRoomId;
	}

	public static void setLastRoomId(string room_id)
	{
		lastRoomId = room_id;
	}

	public static string getLastUnlockedRoomId()
	{
		return lastUnlockedRoomId;
	}

	public static void setLastUnlockedRoomId(string room_id)
	{
		lastUnlockedRoomId = room_id;
	}

	public static string getLastChargedCollectionId()
	{
		return lastChargedCollectionId;
	}

	public static void setLastChargedCollectionId(string collectionId)
	{
		lastChargedCollectionId = collectionId;
	}

	public static RoomModeState getLastRoomMode()
	{
		return lastRoomMode;
	}

	public static void setLastRoomMode(RoomModeState mode)
	{
		lastRoomMode = mode;
	}

    public static bool getPortalOpened()
    {
        return portalIsOpened;
    }

    public static void setPortalOpened(bool val)
    {
        portalIsOpened = val;
    }

    public static GameStateData getSerializationData()
    {
        // Packs the same four values that printGameState logs.
        return new GameStateData
        {
            LastRoomId = getLastRoomId(),
            LastUnlockedRoomId = getLastUnlockedRoomId(),
            LastChargedCollectionId = getLastChargedCollectionId(),
            LastRoomMode = getLastRoomMode()
        };
    }

    public static void setGameState(GameStateData data)
    {
        // Values are taken as given, so a null id in the data replaces the empty-string default.
        setLastRoomId(data.LastRoomId);
        setLastUnlockedRoomId(data.LastUnlockedRoomId);
        setLastChargedCollectionId(data.LastChargedCollectionId);
        setLastRoomMode(data.LastRoomMode);
    }

    public static void setGameLanguage(GameLanguage gl)
    {
        gameLanguage = gl;
    }

    public static GameLanguage getGameLanguage()
    {
        return gameLanguage;
    }

}

/// <summary>
/// Marked for serialization; its fields mirror the four values that GameState saves and restores.
/// </summary>
[System.Serializable]
public class GameStateData
{
    public string LastRoomId;
    public string LastUnlockedRoomId;
    public string LastChargedCollectionId; 
    public RoomModeState LastRoomMode;
    public GameStateData()
    {
    }
}
