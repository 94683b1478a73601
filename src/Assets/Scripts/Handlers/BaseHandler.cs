/*
 * Holds one registered delegate for subclasses to invoke; registering again replaces the previous
 * one.
 */
using UnityEngine;

[AddComponentMenu("FC/Handlers/BaseHandler")]
public class BaseHandler<T> : MonoBehaviour
{
    protected T mAction;

    public void RegisterAction(T pAction)
    {
        mAction = pAction;
    }
}
