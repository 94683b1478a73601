/*
 * Wires the buttons of an invite panel to share actions: a prefilled mail draft, a post through
 * the Facebook handler, opening a web page, showing achievements, and hiding the panel through the
 * social controller. The handlers are assigned again on every enable.
 */
using UnityEngine;

public class InvitePanel : MonoBehaviour
{
    private const string POST_MSG = "Check out the game I'm playing right now! Join me, so we could play together! http://bit.ly/forgottenmysteries";

    public UIButton facebookBtn, twitterBtn, mailBtn;
    public UIButton closeButton;
    public UIButton achievmentsButton;
    public static bool INITIALIZED_FROM_INVITE_PANEL = false;

    private void OnEnable()
    {
        // Each button is optional, so an empty inspector field just leaves that action unwired.
        if (mailBtn)
        {
            mailBtn.SetValueChangedDelegate(SendMailBtn);            
        }

        if (facebookBtn)
        {
            facebookBtn.SetValueChangedDelegate(FacebookBtn);            
        }

        if (twitterBtn)
        {
            twitterBtn.SetValueChangedDelegate(TwitterBtn);
        }

        if (closeButton)
        {
            closeButton.SetValueChangedDelegate(delegate(IUIObject cb)
            {
                Singleton<SocialController>.GetSingleton(false).Hide();
            });
        }

        if (achievmentsButton)
        {
            achievmentsButton.SetValueChangedDelegate(delegate(IUIObject ab)
            {
                // If the local user is not signed in yet, authentication is requested first and
                // achievements open only if it succeeds. A failed sign-in does nothing.
                if (Social.localUser.authenticated)
                {
                    Social.ShowAchievementsUI();
                }
                else
                {
                    Social.localUser.Authenticate(delegate(bool status)
                    {
                        if (status)
                        {
                            Social.ShowAchievementsUI();
                        }
                    });
                }
            });
        }
    }

    private void SendMailBtn(IUIObject obj)
    {
        Application.OpenURL("mailto:?subject=Check%20this%20game&body=Check%20out%20the%20game%20I'm%20playing%20right%20now!%20Join%20me%2C%20so%20we%20could%20play%20together!http://bit.ly/mysterycastle");
    }

    private void FacebookBtn(IUIObject obj)
    {
        // The panel is hidden as soon as the post call returns.
        Singleton<FacebookHandler>.GetSingleton().PostMessageOrLogin(POST_MSG);
        Singleton<SocialController>.GetSingleton(false).Hide();
    }

    private void TwitterBtn(IUIObject obj)
    {
        Application.OpenURL("https://twitter.com/#!/sample_studio");
    }
}
