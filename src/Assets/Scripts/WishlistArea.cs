/*
 * Shows the user's wishlist in a fixed set of slots and lets the user share it on Facebook.
 */
using UnityEngine;
using System;
using System.Linq;

[AddComponentMenu("ZENLANIX/Views/WishlistArea")]
public class WishlistArea : MonoBehaviour {

    public WishlistObject[] wishesObjects;
    public UIButton shareButton;

    public GameObject logoutWindowPrefab;

    void Start()
    {
        shareButton.SetValueChangedDelegate(delegate(IUIObject sb) {
            // Sharing needs at least one wish. Without a Facebook connection it only offers a
            // login.
            if(GS.UserInfo != null && GS.UserInfo.WishList.Count > 0) {
                if(Singleton<FacebookHandler>.GetSingleton(false).Connected()) {
                    string itemsStr = string.Empty;
                    foreach(var wishObjId in GS.UserInfo.WishList) {
                        var invObjInfo = GS.resourceParser.GetObjectInfoForPrefabId(wishObjId);
                        itemsStr += invObjInfo.getNameLoc() + ", ";
                    }
                    // Each name is followed by ", ", so "A, B, " is trimmed to "A, B," and then
                    // the last character is dropped to give "A, B".
                    itemsStr = itemsStr.Trim();
                    itemsStr = itemsStr.Substring(0, itemsStr.Length - 1);
                    itemsStr = "Friends, I really need these items - " + itemsStr + "\nhttp://game.example/play";
                    Singleton<FacebookHandler>.GetSingleton().PostMessageOrLogin(itemsStr);
                }
                else
                {
                    Utility.ShowUniversalDialog("Connect To Facebook", "Do you want connect to Facebook?", null,
                        () => { Singleton<FacebookHandler>.GetSingleton(false).LoginToFacebook(); },()=>{});
                }
            }
        });
    }

    public void ResetAll()
    {
        for(int i = 0; i < wishesObjects.Length; i++) {
            wishesObjects[i].Reset();
        }
    }

    public void LoadPage()
    {
        if(GS.UserInfo != null)
        {
            ResetAll();
            // Slots fill in wishlist order. With 5 slots and 7 wishes only the first 5 appear;
            // with 3 wishes the last 2 slots stay empty after ResetAll.
            for(int i = 0; i < Math.Min(wishesObjects.Length, GS.UserInfo.WishList.Count); i++)
            {
                wishesObjects[i].Initialize(GS.UserInfo.WishList[i]);
            }
        }
    }
}
