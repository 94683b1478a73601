/*
 * Runs the parameterless action registered through BaseHandler when called, and does nothing if
 * none is registered.
 */
using UnityEngine;

[AddComponentMenu("FC/Handlers/DbGameInfoReadedHandler")]
public class DbGameInfoReadedHandler : BaseHandler<DbGameInfoReadedAction>
{
    public void OnDbGameInfoReaded()
    {
        if (mAction != null)
        {
            mAction();
        }
    }
}
