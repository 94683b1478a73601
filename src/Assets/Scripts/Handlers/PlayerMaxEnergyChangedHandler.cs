/*
 * Forwards the new maximum energy, with no previous value, to the inherited mAction when one is
 * set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerMaxEnergyChangedHandler")]
public class PlayerMaxEnergyChangedHandler : BaseHandler<PlayerMaxEnergyChangedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerMaxEnergyChanged (int pMaxEnergy)
		{
			if(mAction != null)
				mAction(pMaxEnergy);
		}
	#endregion	
}
