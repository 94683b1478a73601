/*
 * Invokes the inherited parameterless mAction when OnPlayerReceived is called, if an action is
 * set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerReceivedHandler")]
public class PlayerReceivedHandler : BaseHandler<PlayerReceivedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnPlayerReceived ()
		{
			if(mAction != null)
				mAction();
		}
	#endregion	
}
