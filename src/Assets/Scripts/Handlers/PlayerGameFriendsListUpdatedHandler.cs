/*
 * Passes the updated List<UserInfo> of game friends to the inherited mAction when set, handing
 * over the list reference itself rather than a copy.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu ("FC/Handlers/PlayerGameFriendsListUpdatedHandler")]
public class PlayerGameFriendsListUpdatedHandler : BaseHandler<PlayerGameFriendsListUpdatedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerGameFriendsListUpdated (List<UserInfo> pGameFriendsList)
		{
			if(mAction != null)
				mAction(pGameFriendsList);
		}
	#endregion	
}
