/*
 * Calls the inherited parameterless mAction from OnSearchTimerCompleted, doing nothing when none
 * is set.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/SearchTimerCompletedHandler")]
public class SearchTimerCompletedHandler : BaseHandler<SearchTimerCompletedAction>
{
	#region implemented abstract members of BaseHandler
		public void OnSearchTimerCompleted ()
		{
			if(mAction != null)
				mAction();
		}
	#endregion	
}
