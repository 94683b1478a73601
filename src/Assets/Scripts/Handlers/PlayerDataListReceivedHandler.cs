/*
 * Forwards a received list of player data to the stored action mAction; with no action set, the
 * call does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("FC/Handlers/PlayerDataListReceivedHandler")]
public class PlayerDataListReceivedHandler : BaseHandler<Action<List<PlayerData>>>
{
	public void OnPlayerDataListReceived(List<PlayerData> pPlayerDataList)
	{
		if (mAction != null)
			mAction(pPlayerDataList);
	}
}
