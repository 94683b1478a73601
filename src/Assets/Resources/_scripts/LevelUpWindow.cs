/*
 * Level-up popup that fills its texts with the new level, the gain in maximum energy and the gold
 * granted, and wires the close and share buttons. Closing at level 3, 6 or 10 also asks for an app
 * rating.
 */
using UnityEngine;

public class LevelUpWindow : MonoBehaviour
{			
	public SpriteText congratulationText;
	public SpriteText numberAddedEnergyText;
	public SpriteText numberAddedGoldText;
	public UIButton btnClose;
	public UIButton btnTellFriends;
	
	public void OnEnable()
	{
		btnClose.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			CloseWindow();			
		});
		
		btnTellFriends.SetValueChangedDelegate(
			delegate(IUIObject btn2)
			{
				// Posts a localized message with the current level, then closes the window the
				// same way the close button does.
				FacebookHandler.GetSingleton().PostMessageOrLogin(Localizator.getText("static_i_got_level") + " " + GS.UserInfo.GetLevel().ToString() + " " + Localizator.getText("static_in_mystery_castle") + "http://game-link.example/play");
				
				CloseWindow();
			}
		);
		
		if (congratulationText)
		{
			congratulationText.Text = string.Format(Localizator.getText("static_you_have_reached_level") + " {0}!", GS.UserInfo.GetLevel());
		}
		
		if (numberAddedEnergyText)
		{
			// The gain is the maximum energy at the new level minus the maximum at the level
			// before it.
			numberAddedEnergyText.Text = (UserInfo.GetMaxEnergy(GS.Player.GetLevel()) 
				- UserInfo.GetMaxEnergy(GS.Player.GetLevel() - 1)).ToString();
		}
		
		if (numberAddedGoldText)
		{
			numberAddedGoldText.Text = GS.resourceParser.NumberGoldForLevel.ToString();
		}
	}

	public void CloseWindow()
	{		
		if (GS.UserInfo.GetLevel() == 3)
		{
			FCBinding.RateApp();
		}
		if (GS.UserInfo.GetLevel() == 6)
		{
			FCBinding.RateApp();
		}
		if (GS.UserInfo.GetLevel() == 10)
		{
			FCBinding.RateApp();
		}
		Destroy(gameObject);
	}
}
