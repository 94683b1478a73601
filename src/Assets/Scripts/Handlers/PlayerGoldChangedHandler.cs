/*
 * Forwards old gold, new gold and gold added, in that order, to the inherited mAction if one is
 * set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerGoldChangedHandler")]
public class PlayerGoldChangedHandler : BaseHandler<PlayerGoldChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerGoldChanged (int pOldGold, int pNewGold, int pGoldAdded)
		{
			if(mAction != null)
				mAction(pOldGold, pNewGold, pGoldAdded);
		}
	#endregion	
}
