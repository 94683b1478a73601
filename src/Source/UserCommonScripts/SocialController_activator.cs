/*
 * Opens SocialController on a tap whose hit name matches this object, only in GameMode.Common and
 * with no active or modal dialog; GetSingleton creates the controller if none exists.
 */
using UnityEngine;

public class SocialControllerActivator : Singleton<SocialController>
{
    void Start()
    {
        this.SetTapAction(OnTouch);
    }

    void OnTouch(Vector2 position)
    {
        if (U.MainCameraHitName(position) != name || Utility.ExistActiveDialog || Utility.ExistModalDialog)
            return;
        if (Utility.gm != GameMode.Common)
            return;

        Singleton<SocialController>.GetSingleton().Show();
    }
}
