/*
 * Forwards received wishlist data to the stored action mAction, skipping the call when unset.
 */
using System;
using UnityEngine;

[AddComponentMenu("FC/Handlers/WishlistReceivedHandler")]
public class WishlistReceivedHandler : BaseHandler<Action<WishlistData>>
{
	public void OnWishlistReceived(WishlistData pWishlistData)
	{
		if (mAction != null)
			mAction(pWishlistData);
	}
}
