/*
 * Forwards old energy, new energy and amount added, unchanged and in that order, to the inherited
 * mAction when set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerEnergyChangedHandler")]
public class PlayerEnergyChangedHandler : BaseHandler<PlayerEnergyChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerEnergyChanged (int pOldEnergy, int pNewEnergy, int pEnergyAdded)
		{
			if(mAction != null)
				mAction(pOldEnergy, pNewEnergy, pEnergyAdded);
		}
	#endregion	
}
