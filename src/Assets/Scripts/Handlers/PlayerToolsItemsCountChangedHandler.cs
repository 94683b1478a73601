/*
 * Passes a tool id and its count to the inherited mAction, doing nothing while the action is null.
 */
using UnityEngine;

[AddComponentMenu ("FC/Handlers/PlayerToolsItemsCountChangedHandler")]
public class PlayerToolsItemsCountChangedHandler : BaseHandler<PlayerToolsItemsCountChangedAction>
{
		#region implemented abstract members of BaseHandler

		public void OnPlayerToolsItemsCountChanged (string pToolId, int pCount)
		{
				if (mAction != null)
						mAction (pToolId, pCount);
		}

		#endregion

}
