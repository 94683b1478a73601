/*
 * Singleton holding a room id, which GetRoomId returns.
 */
using UnityEngine;

public class SearchRoomInfo : Singleton<SearchRoomInfo>
{
	public string id;
	
	public string GetRoomId()
	{
		return id;
	}
}
