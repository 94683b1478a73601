/*
 * Forwards the found-item and total counts to the registered action, when one exists.
 */
using UnityEngine;

public class NumberFoundedItemsChangedHandler : BaseHandler<NumberFoundedItemsChangedAction>
{
	public void OnNumberFoundedItemsChanged(int pNumberFoundedItems, int pTotalItems)
    {
        if (mAction != null)
        {
            mAction(pNumberFoundedItems, pTotalItems);
        }
    }
}
