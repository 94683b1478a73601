/*
 * Forwards one received PlayerData to the stored action mAction when one is set.
 */
using UnityEngine;

[AddComponentMenu("FC/Handlers/PlayerDataReceivedHandler")]
public class PlayerDataReceivedHandler : BaseHandler<PlayerDataReceivedAction>
{
	public void OnPlayerDataReceived(PlayerData pPlayerData)
	{
		if (mAction != null)
			mAction(pPlayerData);
	}
}
