/*
 * Shows one item of a collection: an icon copied from the item's prefab, the count the user owns,
 * the localized name, and wishlist and gift buttons. Initialize first calls Reset, which destroys
 * the previous icon and unbinds both buttons, so a slot can be refilled many times. It then stores
 * the item info that GetView, AddToWishlist and Gift all read. Whether the user owns the item
 * comes from the shared GS.UserInfo, and it decides both the icon tint and whether gifting goes
 * ahead.
 */
using UnityEngine;

public class CollectableObject : MonoBehaviour
{
    public UIButton wishlistButton;
    public UIButton giftButton;
    public GameObject icon;
    public SpriteText countText;
    public SpriteText nameText;
    
    private GameObject view;
    private InventoryObjectInfo objectInfo;

    public GameObject getViewObject()
    {
        return view;
    }

    public void Reset()
    {
        objectInfo = null;
        if(view)
        {
            Destroy(view);
            view = null;
        }
        wishlistButton.SetValueChangedDelegate(null);
        giftButton.SetValueChangedDelegate(null);
        countText.Text = string.Empty;
        nameText.Text = string.Empty;
    }

    public void Initialize(InventoryObjectInfo inventoryObjectInfo)
    {
        // Clearing first keeps one icon per slot. objectInfo must be set before GetView runs,
        // because GetView returns null without it.
        Reset();
        objectInfo = inventoryObjectInfo;
        view = GetView();
        wishlistButton.SetValueChangedDelegate(delegate(IUIObject wlb) {
            AddToWishlist();
        });
        giftButton.SetValueChangedDelegate(delegate(IUIObject gb) {
            Gift();
        });

        // The count is shown only when it is above zero, so an unowned item gets a blank label
        // rather than "0".
        if(GS.UserInfo.GetItemsCount(objectInfo.PrefabId) > 0) {
            countText.Text = GS.UserInfo.GetItemsCount(objectInfo.PrefabId).ToString();
        }
        else
        {
            countText.Text = string.Empty;
        }
        nameText.Text = objectInfo.getNameLoc();
    }

    private GameObject GetView()
    {
        if(GS.UserInfo == null)
            return null;
        if(objectInfo == null)
            return null;
        var prefab = objectInfo.GetGamePrefab();
        GameObject view = null;
        if(prefab)
        {
            view = Instantiate(prefab) as GameObject;
            view.transform.parent = icon.transform;
            // Places the icon 0.2 units toward negative z from the icon anchor.
            view.transform.position = icon.transform.position - Vector3.forward * 0.2f;

            // Owned items get a gray tint with alpha 1. Items not in the inventory get the same
            // gray with alpha 0.5.
            if(GS.UserInfo.ContainsInventoryItem(objectInfo.PrefabId))
            {
                view.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
            }
            else
            {
                view.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.5f));
            }
            return view;
        }
        return null;
    }

    private void AddToWishlist()
    {
        // The check keeps the wishlist free of duplicates. The wishlist area is reloaded only when
        // something was added.
        if(!GS.UserInfo.ContainsWish(objectInfo.PrefabId)) {
            GS.UserInfo.AddWish(objectInfo.PrefabId);
            CollectionsUtils.InstanceOf<WishlistArea>().LoadPage();
        }
    }

    private void Gift()
    {
        // Gifting needs no open modal dialog and an owned item. Without a Facebook connection the
        // user is only offered a login and nothing else happens.
        if(!Utility.ExistModalDialog && objectInfo != null && GS.UserInfo.ContainsInventoryItem(objectInfo.PrefabId)) {
            if(!Singleton<FacebookHandler>.GetSingleton(false).Connected()) {
                Utility.ShowUniversalDialog(Localizator.getText("static_connect_to_fb"), Localizator.getText("static_do_you_want_connect_to_fb"), null,
                    () => { Singleton<FacebookHandler>.GetSingleton(false).LoginToFacebook(); },()=>{});
                return;
            }


            // The modal flag is set before the friends panel is created, so handlers that check
            // ExistModalDialog ignore input while the panel is open.
            Utility.SetModalDialog();
            var friendsPanel = Instantiate(CollectionsPanelController.Instance.friendsPanelPrefab) as GameObject;
            var fp = friendsPanel.GetComponent<FriendsPanel>();
            fp.Setup(objectInfo);
            var uip = friendsPanel.GetComponent<UIPanel>();
            uip.StartTransition("Bring In Forward");
        }
    }

    public InventoryObjectInfo GetObjectInfo()
    {
        return objectInfo;
    }
}
