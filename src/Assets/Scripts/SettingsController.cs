/*
 * Opens the settings window when its button is pressed and no dialog is active or modal. It marks
 * a dialog as active and instantiates the cached prefab. SettingsWindow then sets it up before the
 * bring-in transition plays.
 */
using UnityEngine;

/// <summary>
/// Класс-контроллер для настроек. Умеет создавать диалог настроек.
/// </summary>
public class SettingsController : MonoBehaviour
{
	public UIButton settingsButton;
	private GameObject settingsPanelPrefab;

    // Use this for initialization
    void Start()
    {
    	settingsButton.SetValueChangedDelegate(OnSettingsButton);
		LoadSettingsPanelPrefab();
    }
    
    private void OnSettingsButton(IUIObject btn)
    {
		if(!Utility.ExistActiveDialog && !Utility.ExistModalDialog)
		{
			// Repeats the load in case the prefab was missing at Start. Once the prefab is cached,
			// the call does nothing.
			LoadSettingsPanelPrefab();
			ShowSettingsPanel();
		}
    }
    
    private void LoadSettingsPanelPrefab()
    {
		if(!settingsPanelPrefab)
		{
			settingsPanelPrefab = PrefabsHolder.GetSettingsWindowPrefab();
		}
    }
    
    /// <summary>
    /// Показывает диалог с настройками
    /// </summary>
    private void ShowSettingsPanel()
    {
    	Utility.SetActiveDialog();
    	GameObject settingsPanel = Instantiate(settingsPanelPrefab, new Vector3(10000, 10000, 100), Quaternion.identity) as GameObject;
		settingsPanel.GetComponent<SettingsWindow>().SetupSettingsPanel();
		settingsPanel.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }
}
