/*
 * Passes old experience, new experience and amount added to the inherited mAction, skipping the
 * call while it is null.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerExpChangedHandler")]
public class PlayerExpChangedHandler : BaseHandler<PlayerExpChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerExpChanged (int pOldExp, int pNewExp, int pExpAdded)
		{
			if(mAction != null)
				mAction(pOldExp, pNewExp, pExpAdded);
		}
	#endregion	
}
