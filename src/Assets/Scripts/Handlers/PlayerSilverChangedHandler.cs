/*
 * Forwards old silver, new silver and silver added to the inherited mAction in that order, when
 * one is set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerSilverChangedHandler")]
public class PlayerSilverChangedHandler : BaseHandler<PlayerSilverChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerSilverChanged (int pOldSilver, int pNewSilver, int pSilverAdded)
		{
			if(mAction != null)
				mAction(pOldSilver, pNewSilver, pSilverAdded);
		}
	#endregion	
}
