/*
 * Keeps the persistent main HUD showing the player's gold, silver, energy, experience, level, name
 * and avatar. Awake keeps only the first instance across scenes and then registers one callback
 * per change handler; each callback writes into a widget on that handler's own GameObject. The HUD
 * is shown and refreshed when the main room scene loads and hidden on any other scene. UpdateViews
 * replays the current values through the same callbacks.
 */
using UnityEngine;

public class HUDv2 : Singleton<HUDv2>
{
	public PlayerAvatarChangedHandler playerAvatar;
	public PlayerNameChangedHandler playerNameText;
	public PlayerLevelChangedHandler playerLevelText;
	public PlayerExpChangedHandler playerExpProgress;
    public PlayerGoldChangedHandler goldCountText;
    public PlayerSilverChangedHandler playerSilverCount;
    public PlayerEnergyChangedHandler playerEnergyText;
	public PlayerEnergyChangedHandler playerEnergyProgress;
    public GameObject mainHudBackground;
	public UIButton bankButton;

	/// <summary>
	/// Starts true, so loading the main room while the HUD is already visible does not call
	/// UpdateViews.
	/// </summary>
	private bool mVisible = true;
    private static bool mStarted = false;
	
	void OnGUI()
	{
	}
	
	void OnLevelWasLoaded(int level)
    {
        if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
        {
            if (!mVisible)
            {
                mVisible = true;
                mainHudBackground.SetActiveRecursively(true);
                UpdateViews();
            }
        }
        else
        {
            mVisible = false;
            mainHudBackground.SetActiveRecursively(false);
        }
    }

    void Awake()
    {

		// Static across instances; a later copy returns before registering, so the callbacks are
		// registered only once.
		if (!mStarted)
		{
			mStarted = true;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
			return;
		}
		
		goldCountText.RegisterAction(new PlayerGoldChangedAction(OnGoldCountChanged));
		playerAvatar.RegisterAction(new PlayerAvatarChangedAction(OnAvatarChanged));
		playerEnergyProgress.RegisterAction(new PlayerEnergyChangedAction(OnPlayerEnergyChangedProgress));
		playerEnergyText.RegisterAction(new PlayerEnergyChangedAction(OnPlayerEnergyChangedText));
		playerExpProgress.RegisterAction(new PlayerExpChangedAction(OnPlayerExpChanged));
		playerLevelText.RegisterAction(new PlayerLevelChangedAction(OnPlayerLevelChanged));
		playerNameText.RegisterAction(new PlayerNameChangedAction(OnPlayerNameChanged));
		playerSilverCount.RegisterAction(new PlayerSilverChangedAction(OnPlayerSilverChanged));

		bankButton.SetValueChangedDelegate(delegate(IUIObject btn) {
            // The bank opens only when the tutorial is not enabled.
            if (!TutorialController.TutorialEnabled())
            {
                Singleton<BankController>.GetSingleton(false).ShowBank();    
            }
		});

    }

	private void OnGoldCountChanged(int pOldGold, int pNewGold, int pGoldAdded)
	{
		goldCountText.GetComponent<TextNumberUpdater>().UpdateFromTo(pOldGold, pNewGold, 0.5f);
	}
	
	private void OnAvatarChanged(Texture2D pAvatarTexture)
	{
		// A new material is built on every call, with the avatar as its main texture.
		Material mat = new Material(Shader.Find("Sprite/Vertex Colored"));
		mat.SetTexture	("_MainTex", pAvatarTexture);
		playerAvatar.GetComponent<Sprite>().Setup(70,70,new Vector2(0,0),new Vector2(pAvatarTexture.width, pAvatarTexture.height), mat);
	}
	
    private void OnPlayerEnergyChangedProgress(int pOldEnergy, int pNewEnergy, int pEnergyAdded)
    {
		// Gives the fraction of maximum energy, clamped to 0..1; for example, 30 of 50 gives 0.6.
		// The event arguments are not used, and the values are read from GS.Player.
		float energy = (float)GS.Player.GetEnergy() / (float)GS.Player.GetMaxEnergy();
		energy = Mathf.Clamp01(energy);
    	playerEnergyProgress.GetComponent<UIProgressBar>().Value = energy;
    }

	private void OnPlayerEnergyChangedText(int pOldEnergy, int pNewEnergy, int pEnergyAdded)
	{
		string text = GS.Player.GetEnergy().ToString() + "/" + GS.Player.GetMaxEnergy().ToString();
    	playerEnergyText.GetComponent<SpriteText>().Text = text;
	}

	private void OnPlayerExpChanged(int pOldExp, int pNewExp, int pExpAdded)
	{
		// Gives progress inside the current level: exp minus this level's threshold, divided by
		// the gap to the next threshold. With thresholds 100 and 300 and 250 exp, this is 150 /
		// 200 = 0.75, which is then clamped to 0..1.
		float rate = (GS.Player.GetExp() - GS.resourceParser.GetExpForLevel(GS.Player.GetLevel())) / (float)(GS.resourceParser.GetExpForLevel(GS.Player.GetLevel() + 1) - GS.resourceParser.GetExpForLevel(GS.Player.GetLevel()));
		rate = Mathf.Clamp01(rate);
		playerExpProgress.GetComponent<UIProgressBar>().Value = rate;
	}
	
	private void OnPlayerLevelChanged(int pOldLevel, int pNewLevel)
	{
		playerLevelText.GetComponent<SpriteText>().Text = pNewLevel.ToString();
	}
	
	private void OnPlayerNameChanged(string pOldName, string pNewName)
	{
		playerNameText.GetComponent<SpriteText>().Text = pNewName;
	}

	private void OnPlayerSilverChanged(int pOldSilver, int pNewSilver, int pSilverAdded)
	{
		playerSilverCount.GetComponent<TextNumberUpdater>().UpdateFromTo(pOldSilver, pNewSilver, 0.5f);
	}
	
	private void OnGameModeChanged(GameMode pOldGameMode, GameMode pNewGameMode)
	{
		// The same mode does nothing. The game menu hides the background, and any other mode shows
		// it and refreshes every view.
		if (pOldGameMode != pNewGameMode)
		{
			if (pNewGameMode == GameMode.GameMenu)
			{
				this.mainHudBackground.SetActiveRecursively(false);
			}
			else
			{
				this.mainHudBackground.SetActiveRecursively(true);
				UpdateViews();
			}
		}
	}

	public void UpdateViews()
	{

		// Passing equal old and new values with nothing added makes each widget show the current
		// value, so the counters animate from that value to itself.
		OnGoldCountChanged(Game.getMonetaryManager().TotalGold, Game.getMonetaryManager().TotalGold, 0);
		OnAvatarChanged(GS.Player.getAvatarTex());
		OnPlayerEnergyChangedProgress(GS.Player.GetEnergy(), GS.Player.GetEnergy(), 0);
		OnPlayerEnergyChangedText(GS.Player.GetEnergy(), GS.Player.GetEnergy(), 0);
		OnPlayerExpChanged(GS.Player.GetExp(), GS.Player.GetExp(), 0);
		OnPlayerLevelChanged(GS.Player.GetLevel(), GS.Player.GetLevel());
		OnPlayerNameChanged(GS.Player.getName(), GS.Player.getName());
		OnPlayerSilverChanged(Game.getMonetaryManager().TotalSilver, Game.getMonetaryManager().TotalSilver, 0);
	}
	
	public Vector3 GetSilverViewPosition()
	{
		return playerSilverCount.transform.position;
	}
	
	public Vector3 GetExpViewPosition()
	{
		return playerExpProgress.transform.position;
	}
}
