/*
 * Static front over GS.Player's friends manager. Each method forwards its arguments unchanged and
 * returns the manager's result. The methods cover adding friends, setting a friend's name, avatar
 * texture and wishlist, and reading the friend list, the count and the first three friend slots
 * with their existence checks. Nothing here caches state, so every call reads the current
 * GS.Player.
 */
using UnityEngine;
using System.Collections.Generic;

using Framework;

public class PlayerFriendsAPI
{
    public PlayerFriendsAPI()
    {}

    public static void addFriend(PlayerData playerData)
    {
        GS.Player.getFriendsManager().addFriend(playerData);
    }

    /// <summary>
    /// Name and avatar are matched by fb_id, while setFriendWishlist keys on db_id.
    /// </summary>
    public static void setFriendNameForFbId(string fb_id, string name)
    {
        GS.Player.getFriendsManager().setFriendNameForFriendFbId(fb_id, name);
    }

    public static void setFriendAvatarForFbId(string fb_id, Texture2D tex)
    {
        GS.Player.getFriendsManager().setAvatarForFriendFbId(fb_id, tex);
    }

    public static int getFriendsCount()
    {
        return GS.Player.getFriendsManager().getFriendsCount();
    }

    public static List<FriendData> getFriends()
    {
        return GS.Player.getFriendsManager().getFriends();
    }

    public static FriendData getFriend1st()
    {
        return GS.Player.getFriendsManager().getFriend1st();
    }

    public static FriendData getFriend2nd()
    {
        return GS.Player.getFriendsManager().getFriend2nd();
    }

    public static FriendData getFriend3rd()
    {
        return GS.Player.getFriendsManager().getFriend3rd();
    }

    public static bool existFriend1st()
    {
        return GS.Player.getFriendsManager().existFriend1st();
    }

    public static bool existFriend2nd()
    {
        return GS.Player.getFriendsManager().existFriend2nd();
    }

    public static bool existFriend3rd()
    {
        return GS.Player.getFriendsManager().existFriend3rd();
    }

    public static void setFriendWishlist(string db_id, List<string> wishlist)
    {
        GS.Player.getFriendsManager().setFriendWishlist(db_id, wishlist);
    }
}
