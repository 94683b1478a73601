/*
 * Forwards a Collection to the action registered through BaseHandler, and does nothing when none
 * is registered.
 */
using UnityEngine;

[AddComponentMenu("FC/Handlers/CollectionChargedHandler")]
public class CollectionChargedHandler : BaseHandler<CollectionChanrgedAction>
{
    public void OnCollectionCharged(Collection pCollection)
    {
        if (mAction != null)
        {
            mAction(pCollection);
        }
    }
}
