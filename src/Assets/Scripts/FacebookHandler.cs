/*
 * Signs the player into Facebook on Android, reads their profile, avatar and friend list, and
 * passes the results to the player and friends data. Start runs once per process, keeps the object
 * across scene loads, and registers callbacks on the player-data, wishlist and Facebook event
 * handlers and on FacebookManager. A "me" profile response is flattened into query_result, which
 * sets the player's name and starts cor_ReadFBUserInfoForPlayer; that coroutine downloads the
 * avatar and then requests "me/friends". Friend ids go to DbHandler.readPlayers, and player data
 * delivered to onPlayerDataListReceived drives adding friends, wishlist reads, names and avatar
 * downloads. All of these steps share the static mInfoReaded flag, which Connected reports.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookHandler : Singleton<FacebookHandler>
{

	/// <summary>
	/// The flag is set when login starts, when Start finds a valid session and when an id is
	/// handled, and it is cleared when login fails, so true does not mean the profile has arrived.
	/// </summary>
	public bool Connected() {
		return mInfoReaded;
	}

	private FacebookEventsHandler mFEHandler;
	private List<FacebookInfo> mFriendsList = new List<FacebookInfo>();
	private static bool mInfoReaded = false;
	/// <summary>
	/// Static, so a copy of this object created by a later scene sees true and destroys itself in
	/// Start.
	/// </summary>
	private static bool mStarted = false;
	
	string mPlayerFacebookName = string.Empty;
	string mPlayerFacebookId = string.Empty;

	/// <summary>
	/// Without a valid session this opens the login; with a session it requests the profile only
	/// while the flag is still false.
	/// </summary>
	public void LoginToFacebook()
	{
		if (!FacebookAndroid.isSessionValid()) {
			mInfoReaded = true;
			FacebookAndroid.login();
		}
		else if (!mInfoReaded)
		{
			Facebook.instance.graphRequest("me", OnUserDataRec);
		}
	}
	
	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			DontDestroyOnLoad(this.gameObject);
			
			// The handler is added when missing, so RegisterAction always has a component to
			// attach to.
			if (!GetComponent<PlayerDataListReceivedHandler>())
			{	
				this.gameObject.AddComponent(typeof(PlayerDataListReceivedHandler));
			}
			GetComponent<PlayerDataListReceivedHandler>().RegisterAction(new Action<List<PlayerData>>(onPlayerDataListReceived));
			
			WishlistReceivedHandler WRHandler = GetComponent<WishlistReceivedHandler>();
			if (!WRHandler)
			{	
				WRHandler = this.gameObject.AddComponent(typeof(WishlistReceivedHandler)) as WishlistReceivedHandler;
			}
			WRHandler.RegisterAction(new Action<WishlistData>(onWishlistReceived));
			
			// FacebookEventsHandler is not added here, so it must already be on this GameObject
			// before Start runs.
			mFEHandler = GetComponent<FacebookEventsHandler>();
			mFEHandler.RegisterFacebookLoginHandler(new FacebookLoginAction(OnFacebookLogin));                    
			mFEHandler.RegisterFacebookReceivedFriendsHandler(new FacebookReceivedFriendsAction(facebookReceivedFriends));
			mFEHandler.RegisterFacebookReceivedUserNameHandler(new FacebookReceivedUserNameAction(OnUserNameReceived));
			mFEHandler.RegisterFacebookReceivedCustomRequestHandler(new FacebookReceivedCustomRequestAction(OnIdReceived));
		
			FacebookManager.loginSucceededEvent += OnFacebookLogin;
			FacebookManager.loginFailedEvent += OnFacebookLoginFailed;
			// Every completed graph request raised by this event is read as a Hashtable whose
			// "data" entry is an ArrayList, and that array is forwarded as a friend list.
			FacebookManager.graphRequestCompletedEvent += delegate(object result) { FacebookEventsHandler.FacebookReceivedFriends((ArrayList)((Hashtable)result)["data"]); };
			
			FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
		
			if (FacebookAndroid.isSessionValid())
			{
				mInfoReaded = true;
				Facebook.instance.graphRequest("me", OnUserDataRec);
			}
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}
	}
	
	private void OnFacebookLogin()
	{
		// A login outside the main room scenes (normal or HD) does not request the profile.
		if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
		{
			Facebook.instance.graphRequest("me", OnUserDataRec);
		}
	}
	
	private void OnFacebookLoginFailed(string error)
	{
		mInfoReaded = false;
	}
	
	/// <summary>
	/// An error returns before any field changes. Otherwise the name is built from first and last
	/// name with placeholders for missing parts; for example, only first_name "Ann" gives "Ann
	/// LAST_NAME". The "username" value is passed on as the id, and TryGetValue leaves it null when
	/// that key is absent.
	/// </summary>
	private void OnUserDataRec(string error, object result)
	{	
		if (error == null)
		{
			if (result.GetType() == typeof(ArrayList))
			{
				ParseArray((ArrayList)result);
			}
			else if (result.GetType() == typeof(Hashtable))
			{
				ParseHash((Hashtable)result);
			}
		}
		else
		{
			return;
		}
		
		string name = "USERNAME";
		string fName = "FIRST_NAME";
		string lName = "LAST_NAME";
		
		if (query_result.ContainsKey("first_name")) fName = query_result["first_name"];
		if (query_result.ContainsKey("last_name")) lName = query_result["last_name"];
		name = fName + " " + lName;
		
		OnUserNameReceived(name);
		
		string id = string.Empty;
		query_result.TryGetValue("username", out id);
		
		HandleSocialNetworkingManagerfacebookReceivedId(name, id);
	}
	
	/// <summary>
	/// Holds flattened leaf values keyed by name. The first value seen for a key is kept, and this
	/// file only adds to it, so values from an earlier response take precedence over later ones.
	/// </summary>
	private Dictionary<string, string> query_result = new Dictionary<string, string>();
	private void ParseArray(ArrayList result)
	{
		foreach (Hashtable entry in result)
		{
			ParseHash(entry);
		}
	}
	
	/// <summary>
	/// Walks nested tables and arrays depth-first and stores every other value as a string. An
	/// exception ends the walk of this table but keeps the keys already stored.
	/// </summary>
	private void ParseHash(Hashtable result)
	{	
		try
		{
			foreach (DictionaryEntry entry in result)
			{
			    if (entry.Value is Hashtable)
				{
					ParseHash((Hashtable)entry.Value);
			    }
				else if (entry.Value is ArrayList)
				{
					ParseArray((ArrayList)entry.Value);
			    }
				else
				{
					if (!query_result.ContainsKey(entry.Key.ToString()))
						query_result.Add(entry.Key.ToString(), Convert.ToString(entry.Value));
				}
			}
		}
		catch (Exception)
		{
		}
	}
	
	/// <summary>
	/// Each Hashtable entry gives an id (key matched case-insensitively) and a name (exact key),
	/// and either is empty when absent. Distinct collapses entries with the same id, because
	/// FacebookInfo equality compares only ids.
	/// </summary>
	private void facebookReceivedFriends(ArrayList pResultArrayList)
	{
		mFriendsList = new List<FacebookInfo>();
		
		foreach (object obj in pResultArrayList)
		{	
			if (obj is Hashtable)
			{
				Hashtable hashTable = obj as Hashtable;
	
				if (hashTable != null)
				{
					string idKeyValue = string.Empty;
					string nameKeyValue = string.Empty;
					
					foreach(DictionaryEntry dictEntry in hashTable)
					{
						if (dictEntry.Key.ToString().ToLower() == "id")
						{
							idKeyValue = dictEntry.Value.ToString().Trim();
						}
						
						if (dictEntry.Key.ToString() == "name")
						{
							nameKeyValue = dictEntry.Value.ToString().Trim();
						}
					}
					
					FacebookInfo newFBInfo = new FacebookInfo(idKeyValue, nameKeyValue);
					mFriendsList.Add(newFBInfo);
                    
                    mFriendsList = mFriendsList.Distinct().ToList<FacebookInfo>();
                    
					List<string> fb_idList = mFriendsList.Select(fi => fi.getFbId()).ToList();
                    Singleton<DbHandler>.GetSingleton().readPlayers(fb_idList);
				}
			}
        }
	}

	/// <summary>
	/// Gets the facebook info for specified fb_id 
	/// </summary>
	private FacebookInfo getFacebookInfo(string fb_id)
	{
		// Linear scan; the first friend with a matching id is returned, and null means no match.
		foreach (FacebookInfo fi in mFriendsList)
		{
			if (fi.getFbId() == fb_id)
			{
				return fi;
			}
		}
		return null;
	}

	/// <summary>
	/// Every friend is added before any name or avatar is set by fb id. Players whose fb id is not
	/// in the Facebook friend list get no name and no avatar download.
	/// </summary>
	private void onPlayerDataListReceived(List<PlayerData> dataList)
	{
		foreach (PlayerData playerData in dataList)
		{
			PlayerFriendsAPI.addFriend(playerData);
		}

		foreach (PlayerData playerData in dataList)
		{
			StartCoroutine(cor_ReadWishlist(playerData));
		}

		foreach(PlayerData playerData in dataList)
		{
			FacebookInfo fi = getFacebookInfo(playerData.getFbId());
			if (fi != null)
			{
				PlayerFriendsAPI.setFriendNameForFbId(playerData.getFbId(), fi.getName());
				StartCoroutine(cor_ReadAvatarForFriend(fi));
			}
		}
	}

	private void onWishlistReceived(WishlistData data)
	{
		PlayerFriendsAPI.setFriendWishlist(data.getDbId(), data.getWishes());
	}

	IEnumerator cor_ReadAvatarForFriend(FacebookInfo fi)
	{
		// On success the downloaded image replaces this texture's contents; on a download error
		// nothing is stored for the friend.
		Texture2D avatar = new Texture2D(200, 200);
		string imageUrl = GS.GetFaceBookPhotoUrl(fi.getFbId());
		WWW www = new WWW(imageUrl);
		yield return www;
		if (www.error == null)
		{
			www.LoadImageIntoTexture(avatar);
			PlayerFriendsAPI.setFriendAvatarForFbId(fi.getFbId(), avatar);
		}
	}

	IEnumerator cor_ReadWishlist(PlayerData playerData)
	{
		// The request is made at once and the coroutine ends; the wishlist itself is not read
		// here.
		Singleton<DbHandler>.GetSingleton().getWishList(playerData.getDbId());
		yield break;
	}
	
	void OnUserNameReceived(string username)
	{
		mPlayerFacebookName = username;
		GS.Player.setName(username);
	}
	
	/// <summary>
	/// Uses the first key that equals "id" after trimming and lowercasing. When no such key exists,
	/// the earlier mPlayerFacebookId stays and, if it is non-empty, is sent again with the current
	/// name.
	/// </summary>
	void OnIdReceived(System.Object data)
	{	
		Hashtable hashTable = data as Hashtable;
		
		if (hashTable != null)
		{
			foreach(DictionaryEntry dictEntry in hashTable)
			{
				if (dictEntry.Key.ToString().ToLower().Trim() == "id")
				{
					mPlayerFacebookId = dictEntry.Value.ToString().Trim();
					break;
				}
			}
		}
		
		if (!string.IsNullOrEmpty(mPlayerFacebookId))
		{
			HandleSocialNetworkingManagerfacebookReceivedId(mPlayerFacebookName, mPlayerFacebookId);
		}
	}
	
	private void HandleSocialNetworkingManagerfacebookReceivedId(string name, string id)
	{
		mInfoReaded = true; // // Set flag.
		
		StartCoroutine(cor_ReadFBUserInfoForPlayer(name, id));
	}

	/// <summary>
	/// The avatar size comes from the resource config. The friends request is sent only after a
	/// successful download while a player exists, so a failed download means no friend list.
	/// </summary>
	IEnumerator cor_ReadFBUserInfoForPlayer(string pName, string pId)
	{
		// read avatar		
		Texture2D avatar = new Texture2D(GS.resourceParser.AvatarSizeVar.Widht, GS.resourceParser.AvatarSizeVar.Height);
		
		string urlAvatar = GS.GetFaceBookPhotoUrl(pId);
		
		WWW www = new WWW(urlAvatar);
		yield return www;
		
		if (www.error == null)
		{	
			www.LoadImageIntoTexture(avatar);
			
			if (GS.Player != null)
			{
				GS.Player.setFbId(pId);
				
				GS.Player.setAvatarTex(avatar);
				
				// read friends
				FacebookAndroid.graphRequest("me/friends", "GET", null);
			}
		}
	}
	
	/// <summary>
	/// With a valid session this shows the feed dialog with a fixed link, name, caption and
	/// description; otherwise it starts the login instead of posting.
	/// </summary>
	public void PostMessageOrLogin(string pMessage)
	{
		if (FacebookAndroid.isSessionValid())
		{
            Dictionary<string, string> postParams = new Dictionary<string, string>();
            postParams.Add("link", "http://invite.example/game");
            postParams.Add("name", "Forgotten Mysteries");
            postParams.Add("caption", "Invitation!");
            postParams.Add("description", "Check out the game I'm playing right now! Join me, so we could play together!");
            FacebookAndroid.showDialog("feed", postParams);
        }
		else
		{
			Singleton<FacebookHandler>.GetSingleton(false).LoginToFacebook();
		}
	}
	
	public void PostImageOrLogin(string pImagePath, string pText)
	{
	}
	
	
}
