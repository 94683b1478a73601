/*
 * Passes the old and new player name strings to the inherited mAction if it is set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerNameChangedHandler")]
public class PlayerNameChangedHandler : BaseHandler<PlayerNameChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerNameChanged (string pOldName, string pNewName)
		{
			if(mAction != null)
				mAction(pOldName, pNewName);
		}
	#endregion	
}
