/*
 * Outside the main room, records the scene's SearchRoomInfo id as the last room, or clears it when
 * none exists.
 */
using UnityEngine;

public class LastLevelWriter : MonoBehaviour
{
	public void Awake ()
	{
		if (!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
		{
			var info = GS.FindObj<SearchRoomInfo>();
			if (info)
			{
				GS.SetLastRoom(info.id.Trim());
			}
			else
			{
				GS.SetLastRoom(string.Empty);
			}
		}
	}
}
