/*
 * Drives the gift-to-friend dialog by paging the player's friend list into a fixed set of views,
 * six per page, and sending the chosen item when a friend view reports a tap. Sending records the
 * gift through the database handler, removes one of the item from the inventory, reloads the
 * collections panel, saves locally and closes the dialog. Friend views reach the panel through the
 * static Instance, which caches the panel on first use.
 */
using System;
using UnityEngine;
using Framework;

public class FriendsPanel : MonoBehaviour
{
    /// <summary>
    /// This must not exceed friendsViews.Length, because LoadPage indexes the views by position
    /// within the page.
    /// </summary>
    public const int NUMBER_ITEMS_ON_PAGE = 6;
    public FriendView[] friendsViews;
    public UIButton nextButton;
    public UIButton prevButton;
    /// <summary>
    /// This is set from outside while a warning is shown, and it blocks paging, closing and friend
    /// taps.
    /// </summary>
    public bool existWarningDialog;
    public FriendGiftCollectionItemView friendGiftCollectionView;
    public UIButton closeButton;

    InventoryObjectInfo objectInfo;
    int currentPage = 0;
    private bool closeButtonClicked = false;

    public void SendGiftTo(string receiver)
    {
        DbHandler dbHandler = Singleton<DbHandler>.GetSingleton();
        // If no database handler is found, nothing is sent and the dialog stays open.
        if (dbHandler)
        {
            dbHandler.setGift(GS.Player.getDbId(), receiver, objectInfo.PrefabId, 1);
            GS.Player.ModifyInventoryItemCount(objectInfo.PrefabId, -1);
            CollectionsUtils.InstanceOf<CollectionsPanel>().LoadCurrent();

            LocalSaver.save();

            CloseButtons(null);
        }
    }

    public void Setup(InventoryObjectInfo objectInfo)
    {
        this.objectInfo = objectInfo;

        nextButton.SetValueChangedDelegate(delegate(IUIObject o)
        {
            NextButton();
        });

        prevButton.SetValueChangedDelegate(delegate(IUIObject o)
        {
            PrevButton();
        });

        if (friendGiftCollectionView)
        {
            friendGiftCollectionView.Setup(objectInfo);
        }

        if (closeButton)
        {
            closeButton.SetValueChangedDelegate(CloseButtons);
        }

        LoadPage(currentPage);
    }

    public int NumberPages
    {
        get
        {
            // The page count rounds up: 13 friends give 13 / 6 = 2 full pages plus 1 for the
            // remaining friend, so 3 pages, while 12 friends give exactly 2.
            if (PlayerFriendsAPI.getFriendsCount() == 0)
            {
                return 0;
            }
            if (PlayerFriendsAPI.getFriendsCount() % NUMBER_ITEMS_ON_PAGE == 0)
            {
                return PlayerFriendsAPI.getFriendsCount() / NUMBER_ITEMS_ON_PAGE;
            }
            else
            {
                return (PlayerFriendsAPI.getFriendsCount() / NUMBER_ITEMS_ON_PAGE + 1);
            }
        }
    }

    public void LoadPage(int page)
    {
        ResetViews();

        System.Collections.Generic.List<Framework.FriendData> friends = PlayerFriendsAPI.getFriends();

        if (friends.Count == 0)
        {
            return;
        }
        // With 13 friends, page 2 covers indices 12 up to min(18, 13) - 1 = 12 and fills view 0.
        // Views past the last friend stay reset.
        for (int i = (page*NUMBER_ITEMS_ON_PAGE); 
			i < Math.Min((page + 1) * NUMBER_ITEMS_ON_PAGE,friends.Count);
			i++)
        {
			friendsViews[i - page*NUMBER_ITEMS_ON_PAGE].Setup(friends[i]);
        }
    }

    public void ResetViews()
    {
        for (int i = 0; i < friendsViews.Length; i++)
        {
            friendsViews[i].Reset();
        }
    }

    private static FriendsPanel _inst;
    public static FriendsPanel Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<FriendsPanel>();
            }
            return _inst;
        }
    }

    void NextButton()
    {
        if (existWarningDialog)
        {
            return;
        }

        if (NumberPages == 0)
        {
            return;
        }

        currentPage++;
        // Paging wraps: going past the last page returns to page 0, and PrevButton goes from page
        // 0 to the last page.
        if (currentPage >= NumberPages)
        {
            currentPage = 0;
        }
        LoadPage(currentPage);
    }

    void PrevButton()
    {
        if (existWarningDialog)
        {
            return;
        }

        if (NumberPages == 0)
        {
            return;
        }

        currentPage--;
        if (currentPage < 0)
        {
            currentPage = NumberPages - 1;
        }
        LoadPage(currentPage);
    }

    private void CloseButtons(IUIObject btn)
    {
        if (existWarningDialog || closeButtonClicked)
        {
            return;
        }

        // This flag makes a second click during the dismiss transition do nothing.
        closeButtonClicked = true;
        Utility.DisableModalDialog();

        var panel = GetComponent<UIPanel>();
        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            Destroy(gameObject);
        });
        panel.StartTransition("Dismiss Forward");
    }
}
