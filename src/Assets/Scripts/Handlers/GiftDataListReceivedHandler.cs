/*
 * Forwards a received gift data list to the stored action mAction, if one is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("FC/Handlers/GiftDataListReceivedHandler")]
public class GiftDataListReceivedHandler : BaseHandler<Action<List<GiftData>>>
{
	public void OnGiftDataListReceived(List<GiftData> pGiftDataList)
	{
		if (mAction != null)
			mAction(pGiftDataList);
	}
}
