/*
 * Passes the old and new level to the inherited mAction, doing nothing when none is set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerLevelChangedHandler")]
public class PlayerLevelChangedHandler : BaseHandler<PlayerLevelChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerLevelChanged (int pOldLevel, int pNewLevel)
		{
			if(mAction != null)
				mAction(pOldLevel, pNewLevel);
		}
	#endregion	
}
