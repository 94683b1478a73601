/*
 * Keeps the player's friend list. FriendData wraps a PlayerData for ids, level and experience, and
 * adds the name, avatar texture and wishlist that are set later. PlayerFriendsManager holds the
 * FriendData objects, rejects duplicates and routes those later updates by database or Facebook
 * id. The top-three accessors sort by experience on each call. Avatar state decides what
 * getAvatarSprite returns: a spinner before an avatar is set, a textured sprite after, or null if
 * a null texture was set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Framework {
    public class FriendData {
        PlayerData playerData;
        
        Texture2D avatar;
        string playerName;
        
        /// <summary>
        /// Set only by setAvatar; it separates "not yet received" from "received but null".
        /// </summary>
        bool avatarReceived;
        
        List<string> wishlist;
        
        GameObject spritePrefab;
        
        public FriendData(PlayerData playerData) {
            
            this.playerData = playerData;
        
            avatarReceived = false;
            // Starts empty so getWishlist returns a list before any setWishlist; setWishlist keeps
            // the caller's list reference, not a copy.
            wishlist = new List<string>();
        }
        
        public void setAvatar(Texture2D texture) {
            avatar = texture;
            avatarReceived = true;
        }
        
        public void setName(string name) {
            playerName = name;
        }
        
        public void setWishlist(List<string> wishlist) {
            this.wishlist = wishlist;
        }
        
        public List<string> getWishlist() {
            return wishlist;
        }
        
        public string getName() {
            return playerName;
        }
        
        public string getDbId() {
            return playerData.getDbId();
        }

        public string getFbId() {
            return playerData.getFbId();
        }

        public int getLevel() {
            return playerData.getLevel();
        }
        
        public int getExp() {
            return playerData.getExp();
        }
        /// <summary>
        /// Three cases: not yet received returns a new spinner PackedSprite, received with a
        /// texture returns a new Sprite of width by height showing that texture, and received with
        /// null returns null. Each non-null result is a newly instantiated GameObject that the
        /// caller then owns.
        /// </summary>
        public SpriteBase getAvatarSprite(int width, int height) {
            
            if (avatar != null || !avatarReceived) {
                if (avatarReceived) {
                    U.LoadPrefabIfNeeded(ref spritePrefab, "SpritePrefab");
                    GameObject go = (GameObject)GameObject.Instantiate(spritePrefab);
                    go.renderer.material.SetTexture("_MainTex", avatar);
                    go.GetComponent<Sprite>().Setup(width, height,
                        Vector2.zero, 
                        new Vector2(avatar.width, avatar.height));
                    return go.GetComponent<Sprite>();
                } else {
                    GameObject spinnerPrefab = null;
                    U.LoadPrefabIfNeeded(ref spinnerPrefab, "Loading_sprite");
                    GameObject spinner = (GameObject)GameObject.Instantiate(spinnerPrefab);
                    return spinner.GetComponent<PackedSprite>();
                }       
            } else {
                return null;
            }
        }
    }

    public class PlayerFriendsManager {
        List<FriendData> friends;
        
        public PlayerFriendsManager() {
            friends = new List<FriendData>();
        }
        
        /// <summary>
        /// A friend counts as existing when either the database id or the Facebook id matches, so a
        /// record sharing only one id with a stored friend is dropped.
        /// </summary>
        public void addFriend(PlayerData data) {
            bool exist = false;
            foreach (var friend in friends) {
                if (friend.getDbId() == data.getDbId() ||
                    friend.getFbId() == data.getFbId()) {
                    exist = true;
                    break;
                }
            }
            
            if (!exist) {
                friends.Add(new FriendData(data));
            }
        }
        
        /// <summary>
        /// Applies to every friend with that id, not just the first; an unknown id changes nothing.
        /// </summary>
        public void setAvatarForFriendDbId(string db_id, Texture2D tex) {
            foreach (var friend in friends) {
                if (friend.getDbId() == db_id) {
                    friend.setAvatar (tex);
                }
            }
        }
        
        public void setAvatarForFriendFbId(string fb_id, Texture2D tex) {
            foreach (var friend in friends) {
                if (friend.getFbId() == fb_id) {
                    friend.setAvatar(tex);
                }
            }
        }
        
        /// <summary>
        /// Sorts a copy by experience, highest first, on every call; OrderByDescending is stable,
        /// so equal experience keeps insertion order. With experience 50, 120 and 80, getFriend1st,
        /// 2nd and 3rd return the friends with 120, 80 and 50.
        /// </summary>
        public FriendData getFriend1st() {
            if (friends.Count > 0) {
                List<FriendData> frs = friends.OrderByDescending(f => f.getExp()).ToList();
                return frs[0];
            } else {
                return null;
            }
        }
        public FriendData getFriend2nd() {
            if (friends.Count > 1) {
                List<FriendData> frs = friends.OrderByDescending(f => f.getExp()).ToList();
                return frs[1];
            } else {
                return null;
            }
        }
        public FriendData getFriend3rd() {
            if (friends.Count > 2) {
                List<FriendData> frs = friends.OrderByDescending(f => f.getExp()).ToList();
                return frs[2];
            } else {
                return null;
            }
        }
        
        /// <summary>
        /// Returns the first friend added with that Facebook id, or null.
        /// </summary>
        public FriendData getFriendWithFbId(string fb_id) {
            foreach (var fr in friends) {
                if (fr.getFbId() == fb_id) {
                    return fr;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Like the avatar setters, updates every friend with that database id and ignores unknown
        /// ids.
        /// </summary>
        public void setFriendWishlist(string db_id, List<string> wishlist) {
            foreach (var friend in friends) {
                if (friend.getDbId() == db_id) {
                    friend.setWishlist(wishlist);
                }
            }
        }
        
        public void setFriendNameForFriendFbId(string fb_id, string name) {
            foreach (var friend in friends) {
                
                if (friend.getFbId() == fb_id) {
                    friend.setName(name);
                }
            }
        }

        public int getFriendsCount() {
            return friends.Count;
        }
        
        /// <summary>
        /// Returns the live list, so changes made through it bypass addFriend's duplicate check.
        /// </summary>
        public List<FriendData> getFriends() {
            return friends;
        }
        
        /// <summary>
        /// These mirror the count guards of getFriend1st, 2nd and 3rd, so a true result means the
        /// matching getter returns a friend.
        /// </summary>
        public bool existFriend1st() {
            return friends.Count > 0;
        }
        
        public bool existFriend2nd() {
            return friends.Count > 1;
        }
        
        public bool existFriend3rd() {
            return friends.Count > 2;
        }
    }
}
