/*
 * Settings dialog that ties two toggle buttons to the static SoundController.soundEnabled and
 * MusicController.musicEnabled flags. SetupSettingsPanel must run after instantiation to match the
 * toggles to the flags and attach the handlers. Closing clears the active-dialog mark set by
 * SettingsController and destroys the window after its dismiss transition.
 */
using UnityEngine;

/// <summary>
/// Конкретно класс для настроек
/// </summary>
public class SettingsWindow : MonoBehaviour
{
    public UIStateToggleBtn soundToggle;
    public UIStateToggleBtn musicToggle;
    public UIButton closeButton;

    /// <summary>
    /// Из текущих настроек звука и музыки выставляет состояние переключателей на UI
    /// </summary>
	public void SetupSettingsPanel()
	{
		// Handlers are detached while the toggles are set to the current values, so setting the
		// initial states cannot trigger OnSoundToggle or OnMusicToggle.
		soundToggle.SetValueChangedDelegate(null);
		musicToggle.SetValueChangedDelegate(null);
		
		if (SoundController.soundEnabled)
		{
			soundToggle.SetToggleState("Pressed");
		}
		else 
		{
			soundToggle.SetToggleState("Released");
		}
		
		if(MusicController.musicEnabled)
		{
			musicToggle.SetToggleState("Pressed");
		}
		else
		{
			musicToggle.SetToggleState("Released");
		}
		
		soundToggle.SetValueChangedDelegate(OnSoundToggle);
        musicToggle.SetValueChangedDelegate(OnMusicToggle);
 		closeButton.SetValueChangedDelegate(OnCloseButton);
	}
	
	
	private void OnSoundToggle(IUIObject toggle)
	{
		if (soundToggle.StateName == "Pressed")
		{
            SoundController.soundEnabled = true;
		}
		else
		{
            SoundController.soundEnabled = false;
		}
	}

	private void OnMusicToggle(IUIObject toggle)
	{
        if(musicToggle.StateName == "Pressed")
        {
            MusicController.musicEnabled = true;
        }
        else 
        {
            MusicController.musicEnabled = false;
        }
        // Music needs an explicit refresh to start or stop playback at once, while the sound flag
        // is only stored.
        MusicController.Instance.UpdateMusic();
    }
    
    
    private void OnCloseButton(IUIObject btn)
    {
    	Utility.DisableActiveDialog();
    	gameObject.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t){
    		Destroy(gameObject);
    	});
    	
    	gameObject.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}
}
