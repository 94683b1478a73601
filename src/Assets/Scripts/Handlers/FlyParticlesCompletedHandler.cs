/*
 * Passes the SearchObjectInfo of a completed particle flight to the inherited mAction, doing
 * nothing when no action is set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/FlyParticlesCompletedHandler")]
public class FlyParticlesCompletedHandler : BaseHandler<FlyParticlesCompletedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnFlyParticlesCompleted (SearchObjectInfo pSearchObjectInfo)
		{
			if(mAction != null)
				mAction(pSearchObjectInfo);
		}
	#endregion

}
