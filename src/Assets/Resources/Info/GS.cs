/*
 * A game state object that survives scene loads: it starts the connection flow, loads the player
 * from the local save or through the database handler, then runs the steps that follow a login.
 * Start registers callbacks on handler components of the same object. ConnectToServer launches a
 * coroutine that waits for the main room, parses resources and reads the player. OnPlayerReceived
 * stores the player in a static field that the static accessors share, then a delayed coroutine
 * hides the loading screen and starts either the tutorial or the daily bonus, which leads on to
 * gift dialogs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Text;

public class GS : Singleton<GS>
{	
	/// <summary>
	/// Seconds of elapsed time per energy point; both the offline catch-up here and EnergyTimer
	/// divide by it, so 480 seconds away gives 2 energy.
	/// </summary>
	public const int TIMER_SECONDS = 240;
	/// <summary>
	/// PlayerPrefs key holding the round-trip ("o") timestamp written when this component is
	/// disabled and read back when it is enabled.
	/// </summary>
	public const string ENERGY_TIMER_KEY = "ENERGY_TIMER_KEY";
	
	/// <summary>
	/// Optional callback run once after the next successful player load and then cleared; the
	/// public ConnectToServer resets it to null.
	/// </summary>
	private System.Action mActionWhenConnected = null;
	private bool mPlayerStarted = false;
	private GameObject mReconnectDialogPrefab = null;
	
	public const string COLLECTION_ITEM_LIST_ITEM_PATH = "CollectionItems/EntryWindowItems/";
	/// <summary>
	/// Static, so it is shared by every instance: the first Start sets it, and any later copy
	/// destroys itself.
	/// </summary>
	static bool mStarted = false;
	public static System.Random rndGen = new System.Random();
	/// <summary>
	/// The loaded player; null until OnPlayerReceived succeeds or after SetNullUserInfo. UserInfo
	/// and Player both return it.
	/// </summary>
	private static UserInfo _userInfo = null;
	
	public static EnterWindowInfo currentEnterWindowInfo = null;
	public static RoomResultInfo currentRoomResult = null;
	
	public static ResourceParser resourceParser = new ResourceParser();
	
	public static string UDID
	{
		get
		{
			return LocalSaver.GetPlayerId();
		}
	}
	
	public static bool existPlayer()
	{
		return _userInfo != null;
	}
	
	public bool PlayerStarted()
	{
		return mPlayerStarted;
	}
	
	/// <summary>
	/// Room id set by LastLevelWriter when a scene other than the main room wakes; empty when no
	/// room is recorded.
	/// </summary>
	static string lastRoom = string.Empty;
	
	public static void SetLastRoom(string roomId)
	{
		lastRoom = roomId;
	}
	
	public static string GetLastRoom()
	{
		return lastRoom;
	}
	
	public static bool wasLastRoom = false;
	
	/// <summary>
	/// Clears the per-room values, including the last room id, so the next room starts without
	/// leftover entry or result data.
	/// </summary>
	public static void ResetRoomsVariables()
	{
		wasLastRoom = false;
		currentEnterWindowInfo = null;
		currentRoomResult = null;
		SetLastRoom(string.Empty);
	}
	
	public static UserInfo UserInfo
	{
		get { return _userInfo; }
	}
	
	public static UserInfo Player
	{
		get { return _userInfo; }
	}
	
	public static bool userInitialized = false;
	public static bool gameCenterReportingAllowed = false;
	
	/// <summary>
	/// Asks the native binding for an update status on every focus change, whether focus is gained
	/// or lost.
	/// </summary>
	public void OnApplicationFocus( bool focus )
	{
		FCBinding.GetUpdateStatus();
	}
	
	public void UpdateStatus(object obj)
	{
		
	}
	
	void Awake()
	{
	}
	
	/// <summary>
	/// Level-up handler registered in OnEnable. It grants the configured gold, refills energy to
	/// the new maximum, plays the sound and sends statistics when those singletons exist, saves
	/// locally, and only then shows the level-up window.
	/// </summary>
	private void OnPlayerLevelChanged(int pOldLevel, int pNewLevel)
	{
		Game.getMonetaryManager().AddGold(GS.resourceParser.NumberGoldForLevel, false);
		GS.Player.SetEnergy(GS.Player.GetMaxEnergy());
		if (SoundController.Instance) SoundController.Instance.LevelUp();
		if (Singleton<StatisticController>.Instance) Singleton<StatisticController>.Instance.LevelUpRequest();
		
		LocalSaver.save();
			
		Utility.ShowLevelUpWindow();
	}
	
	public void OnEnable()
	{
		// Requires a PlayerLevelChangedHandler on this object; the registration runs on every
		// enable.
		GetComponent<PlayerLevelChangedHandler>().RegisterAction(new PlayerLevelChangedAction(OnPlayerLevelChanged));

		// Both checks read the same static field; offline energy is credited only once a player
		// exists.
		if (Player != null && existPlayer())
		{
			UpdatePlayerEnergy();
		}
	}
	
	private void OnDisable()
	{
		// Records the moment of disabling so that UpdatePlayerEnergy can credit the time spent
		// away.
		PlayerPrefs.SetString(ENERGY_TIMER_KEY, DateTime.Now.ToString("o"));
	}

	/// <summary>
	/// Credits one energy per TIMER_SECONDS since the stored timestamp and drops the fraction: 1000
	/// s / 240 = 4.17 gives 4 energy. The timestamp is then reset to now, so the leftover 40 s are
	/// not carried over. Nothing happens if the key was never written.
	/// </summary>
	private void UpdatePlayerEnergy()
	{
		if (PlayerPrefs.HasKey(ENERGY_TIMER_KEY))
		{
			DateTime oldDateTime = DateTime.Parse(PlayerPrefs.GetString(ENERGY_TIMER_KEY));
			TimeSpan span = DateTime.Now - oldDateTime;
    		float seconds = (float) span.TotalSeconds;
			float newEn = seconds / TIMER_SECONDS;
			Player.AddEnergy((int)newEn);
			PlayerPrefs.SetString(ENERGY_TIMER_KEY, DateTime.Now.ToString("o"));
		}
	}

	/// <summary>
	/// On return to the main room after a room (wasLastRoom set), refreshes active bonuses if their
	/// controller is in the scene.
	/// </summary>
	void OnLevelWasLoaded(int lvl)
	{
		if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
		{
			if (wasLastRoom)
			{
				ActiveBonusesController abc = FindObj<ActiveBonusesController>();
				if (abc)
				{
					abc.UpdateBonuses();
				}
			}
		}
	}

	void Start()
	{
		if (!mStarted)
		{
			// Invariant culture makes number and date formatting on the main thread independent of
			// the device locale.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

			mStarted = true;
			DontDestroyOnLoad(gameObject);
			
			FCBinding.GetUDID();
			
			var dbGameInfoReadedHandler = GetComponent<DbGameInfoReadedHandler>();
			dbGameInfoReadedHandler.RegisterAction(OnDbGameInfoReaded);
			
			// Adds each handler when it is missing, so the RegisterAction call that follows always
			// has a component to attach to.
			if (!GetComponent<PlayerDataReceivedHandler>())
			{
				gameObject.AddComponent<PlayerDataReceivedHandler>();
			}
			GetComponent<PlayerDataReceivedHandler>().RegisterAction(onPlayerDataReceived);
			
			if (!GetComponent<GiftDataListReceivedHandler>())
			{
				gameObject.AddComponent<GiftDataListReceivedHandler>();
			}
			GetComponent<GiftDataListReceivedHandler>().RegisterAction(onGiftsReceived);			
			
	    	if(!LoadingScreenController.ExistScreen())
			{
				LoadingScreenController.Show();	
			}
			
			ConnectToServer();
		}
		else
		{
			// A second copy, such as one created when a scene reloads, removes itself and leaves
			// the first persistent object in charge.
			Destroy(gameObject);
		}
	}
	
	private void OnDbGameInfoReaded()
	{
		
	}
	
	/// <summary>
	/// Starts the connection with no follow-up action. Both overloads also start writeTime, so each
	/// call adds its own loop alongside any already running.
	/// </summary>
	public void ConnectToServer()
	{
		mActionWhenConnected = null;
		StartCoroutine(writeTime());	
		StartCoroutine(cor_ConnectToServer());
	}
	
	private void ConnectToServer(System.Action pActionWhenConnected)
	{
		mActionWhenConnected = pActionWhenConnected;
		StartCoroutine(writeTime());	
		StartCoroutine(cor_ConnectToServer());
	}
	
	public void Restart()
	{	
		Singleton<DBGameInfoController>.GetSingleton().RequestGameInfo();
	}
	
	/// <summary>
	/// Waits in 0.1 s steps until the main room scene is loaded, parses resources, then loads the
	/// player. With a local save the player is read and passed straight to OnPlayerReceived;
	/// otherwise the database handler is asked, and the result arrives later through
	/// onPlayerDataReceived.
	/// </summary>
	private IEnumerator cor_ConnectToServer()
	{
		string playerId = LocalSaver.GetPlayerId();
		
    	if(!LoadingScreenController.ExistScreen())
		{
			LoadingScreenController.Show();	
		}
		
		while(!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		resourceParser.LoadAll();
	
		LoadingScreenController.SetProgress(20);
		
		if(LocalSaver.GetSingleton().isExistLocalSave())
		{
			UserInfo userInfo = LocalSaver.GetSingleton().readPlayer();
			OnPlayerReceived(userInfo, null);
		}
		else
		{
			DbHandler.GetSingleton().readPlayer(playerId);
		}
	}
	
	public void onPlayerDataReceived(PlayerData playerData)
	{
		UserInfo userInfo = new UserInfo(playerData);
		OnPlayerReceived(userInfo, null);
	}
	
	/// <summary>
	/// A non-null error shows the reconnect dialog and returns, leaving the stored player
	/// unchanged.
	/// </summary>
	public void OnPlayerReceived(UserInfo info, string error)
	{
		if (error != null) //null for success
		{
			CreateReconnectDialog();
			return;
		}
		
		_userInfo = info;
		
		_userInfo.SetThisAsPlayer();
		_userInfo.ClearNulledInventoryItems();
		
		// The first successful load marks that a local save exists and writes it, so the next
		// start takes the local-save branch in cor_ConnectToServer.
		if(!LocalSaver.GetSingleton().isExistLocalSave())
		{
			LocalSaver.GetSingleton().setLocalSaveExist();
			LocalSaver.save();
		}
		
		// Notifies every PlayerReceivedHandler in the scene; this is how EnergyTimer starts its
		// countdown.
		SendPlayerReceivedMessage();	
		
        mPlayerStarted = true;
		
		DBGameInfoController.GetSingleton().RequestGameInfo();
		
		LoadingScreenController.SetProgress(100);
		
		if(HUDv2.GetSingleton(false))
			HUDv2.GetSingleton(false).UpdateViews();
		
		if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD") && RoomsController.Instance)
		{
			RoomsController.Instance.UpdateRoomsStates();
			RoomsController.Instance.GameStarted();
		}
		
		ActiveBonusesController abc = FindObj<ActiveBonusesController>();
		if (abc) FindObj<ActiveBonusesController>().UpdateBonuses();
		
		if (UserInfo != null)
		{
			userInitialized = true;
			gameCenterReportingAllowed = true;
			InitializeGameCenter();
		}
		
		// LockRoom components are set up only once userInitialized is true, which the block above
		// sets whenever a player is stored.
		if (userInitialized)
		{
			var locks = FindObjs<LockRoom>();
			foreach (var elem in locks)
			{
				elem.Setup();
			}
		}
		
		Singleton<QuestControllerv2>.GetSingleton(true).GenerateNewQuest();
		
		if (Singleton<StatisticController>.Instance) Singleton<StatisticController>.Instance.StartGameRequest();
		
		StartCoroutine(hideLoadingScreen());
		
		// Runs and clears the follow-up given to the private ConnectToServer overload, so it fires
		// at most once per connection.
		if (mActionWhenConnected != null)
		{
			mActionWhenConnected();
			mActionWhenConnected = null;
		}
		
		// A PlayerSession value of 1, which is also the default when the key is unset, together
		// with a level-1 player sends a level-up statistics request.
		if (PlayerPrefs.GetInt("PlayerSession", 1) == 1 && 
			Singleton<StatisticController>.Instance &&
			GS.Player.GetLevel() == 1)
		{
			Singleton<StatisticController>.Instance.LevelUpRequest();
		}
	}
	
	private void SendPlayerReceivedMessage()
	{
		PlayerReceivedHandler[] handlers = FindObjs<PlayerReceivedHandler>();
		for (int i = 0; i < handlers.Length; ++i)
		{
			handlers[i].OnPlayerReceived();
		}
	}
	
	/// <summary>
	/// Hides the loading screen after a fixed 2 s delay, then branches on FirstTime: zero leads to
	/// the daily bonus check, any other value sets the first tutorial stage and resets quests.
	/// Sound and music are enabled on both branches.
	/// </summary>
	IEnumerator hideLoadingScreen()
	{
		yield return new WaitForSeconds(2.0f);		
		LoadingScreenController.Hide();
		
		Utility.DisableActiveDialog();
		
		if(Player.FirstTime == 0)	//если нулевое, то туториала нет 
		{
			NeedAddBonus();
		}
		else
		{
			Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.SHOW_TUTORIAL1_WINDOW);
			PlayerQuestAPI.resetQuests();
			FindObj<GUIController>().SetToggles();
		}
		
		SoundController.soundEnabled = true;
		MusicController.musicEnabled = true;
		
		MusicController.Instance.UpdateMusic();
		
		Singleton<QuestControllerv2>.GetSingleton(true).GenerateNewQuest();
		
		Singleton<BankStockController>.GetSingleton(false).ReadInfoAsync(true);
	}
	
	/// <summary>
	/// Compares today's day number with that of the last access. On the same day the panel is
	/// skipped and gifts are requested at once. Exactly one day apart advances the streak, wrapping
	/// after 5 (5 becomes 6 and is reset to 1). A longer gap restarts at 1. Because of Math.Abs, a
	/// last access in the future is treated like one in the past. Both shown cases save, then show
	/// the panel, whose close callback requests gifts.
	/// </summary>
	private void NeedAddBonus()
	{
		int commonDaysNumber = Utility.GetDaysFromEpoch(Utility.GetCurrentEpoch());
		int lastPlayDaysNumber = Utility.GetDaysFromEpoch(UserInfo.LastAccess);
		
		int delta=Math.Abs(commonDaysNumber - lastPlayDaysNumber);
		
		if(delta == 0)
		{
			WhenDailyBonusHided();
		}
		else if(delta == 1)
		{
			int numberDays = UserInfo.NumberDays;
			numberDays++;
			if(numberDays == 6)
			{
				UserInfo.NumberDays = 1;
				LocalSaver.save();
			}
			else
			{
				UserInfo.NumberDays = numberDays;
				LocalSaver.save();
			}
			
			DailyBonusPanel.Show(UserInfo.NumberDays, new System.Action(WhenDailyBonusHided));
		}
		else if(delta > 1)
		{
			UserInfo.NumberDays = 1;
			LocalSaver.save();
			DailyBonusPanel.Show(UserInfo.NumberDays, new System.Action(WhenDailyBonusHided));
		}
	}
	
	private void WhenDailyBonusHided()
	{
		DbHandler.GetSingleton().getGifts(Player.getDbId());
	}
	
	/// <summary>
	/// Keeps only gifts whose receiver matches the current player's database id and turns each into
	/// a GiftInfo holding its item and count.
	/// </summary>
	private void onGiftsReceived(List<GiftData> gifts)
	{
		List<UserInfo.GiftInfo> giftInfo = new List<UserInfo.GiftInfo>();
		foreach(GiftData gift in gifts)
		{
			if(gift.getReceiver()  == GS.Player.getDbId())
			{
				giftInfo.Add(new UserInfo.GiftInfo()
				             {
					prefabId = gift.getItem(),
					count = gift.getCount()
				});
			}
		}
		giftsReceivedHandler(giftInfo);
	}
	
	private void giftsReceivedHandler(List<UserInfo.GiftInfo> gifts)
	{
		StartCoroutine(handleGifts(gifts));
	}
	
	/// <summary>
	/// Before each gift dialog, waits in 1 s steps while any active or modal dialog exists. After
	/// the last dialog the player's gift list is replaced with an empty list.
	/// </summary>
	private IEnumerator handleGifts(List<UserInfo.GiftInfo> gifts)
	{
		GameObject messageDlg = PrefabsHolder.GetNotifyGiftDialogPrefab();
		for (int i = 0; i < gifts.Count; i++)
		{
			while (Utility.ExistActiveDialog || Utility.ExistModalDialog)
			{
				yield return new WaitForSeconds(1.0f);
			}

			var dialogObject = Instantiate(messageDlg, new Vector3(0, 0, -25), Quaternion.identity) as GameObject;
			NotifyGiftDialog dlg = dialogObject.GetComponent<NotifyGiftDialog>();
			dlg.Setup(gifts[i]);
		}
		Player.SetGifts(new List<UserInfo.GiftInfo>());
	}
	
	private IEnumerator HandleUserGiftsCor()
	{
		List<UserInfo.GiftInfo> gifts = UserInfo.Gifts;
		GameObject giftMsgPrefab = PrefabsHolder.GetNotifyGiftDialogPrefab();
		for (int i = 0; i < gifts.Count; i++)
		{
			while (Utility.ExistActiveDialog || Utility.ExistModalDialog)
			{
				yield return new WaitForSeconds(1);	
			}
				
			GameObject go = Instantiate(giftMsgPrefab, new Vector3(0, 0, -20), Quaternion.identity) as GameObject;
			NotifyGiftDialog giftDialog = go.GetComponent<NotifyGiftDialog>();
			giftDialog.Setup(gifts[i]);
		}

		UserInfo.SetGifts(new List<UserInfo.GiftInfo>()); // очистить подарки
	}
	
	public static string GetFaceBookPhotoUrl(string userId)
	{
		return "http://graph.facebook.com/" + userId + "/picture";
	}
	
	/// <summary>
	/// Casts through object so that T can be any component type; Unity returns null when no object
	/// is found.
	/// </summary>
	public static T FindObj<T>()
	{
		return (T)(object)FindObjectOfType(typeof(T));
	}
	
	public static T[] FindObjs<T>()
	{
		return (T[])(object)FindObjectsOfType(typeof(T));
	}

	public void SetFullEnergy(System.Object str)
	{
		if (_userInfo != null)
		{
			Player.SetEnergy(Player.GetMaxEnergy());
		}
	}

	/// <summary>
	/// Starts local-user authentication through Unity's Social API; the callback ignores the
	/// result.
	/// </summary>
	public static void InitializeGameCenter()
	{
		Social.localUser.Authenticate((bool status) => {
		});
	}

	public static void SetNullUserInfo()
	{
		_userInfo = null;	
	}
	
	/// <summary>
	/// Every 10 s, while a player and the local saver both exist, writes the last-access time. The
	/// loop never exits by itself.
	/// </summary>
	IEnumerator writeTime()
	{
		while(true)
		{	
			if(_userInfo != null && LocalSaver.GetSingleton())
			{
				LocalSaver.GetSingleton().writeLastAccess();
			}
			
			yield return new WaitForSeconds(10);
		}
	}
	
	/// <summary>
	/// Loads the reconnect prefab from Resources once and caches it, then instantiates a new dialog
	/// on every call.
	/// </summary>
	private void CreateReconnectDialog()
	{
		if (!mReconnectDialogPrefab) 
		{
			mReconnectDialogPrefab = Resources.Load("ReconnectDialog", typeof(GameObject)) as GameObject;
		}
		
		GameObject dlg = Instantiate(mReconnectDialogPrefab) as GameObject;
	}
}
