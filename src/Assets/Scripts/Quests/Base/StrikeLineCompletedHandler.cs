/*
 * Passes the completed strike line's text id to the registered action, if one is set.
 */
using UnityEngine;

public class StrikeLineCompletedHandler : BaseHandler<StrikeLineCompletedAction>
{
	public void OnStrikeLineCompleted(string pTextId)
	{
		if(mAction != null)
		{
			mAction(pTextId);
		}
	}
}
