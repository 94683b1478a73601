using UnityEngine;

/// <summary>
/// Специальный класс для выхода из комнаты, который показывает пользователю диалог того, что он может закончить
/// поиск в любую секунду
/// </summary>
public class QuitRoomButton : MonoBehaviour {
	private UIButton btn;
	private bool searchTimerState;
	
	/// <summary>
	/// Indicate UniversalDialog show or not. If YES - it not gonna be show two dialogs :), so check it all the time
	/// </summary>
	private bool clicked = false;
	
	private readonly Vector3 DARK_TEXTURE_POSITION = new Vector3(0, 0, -101);
	
	void OnEnable(){
		btn = GetComponent<UIButton>();
		btn.SetValueChangedDelegate(ExitFromRoom);
	}
	
	/// <summary>
	/// We tap on quit room. We use this just for show dialog. Search controller is ok.
	/// </summary>
	/// <param name="b"></param>
	void ExitFromRoom(IUIObject b){
		// clicked and the modal flag together stop a second dialog from opening. clicked is
		// cleared only when the player cancels.
		if (!TutorialController.TutorialEnabled()){
			// Проверка добавлена для того что бы не было нажатий на кнопку после того как показался диалог 
			// взятия призовой карты
			if ((Utility.gm == GameMode.Search) && !clicked && !Utility.ExistModalDialog)
			{
                // The modal flag and dark overlay are set before branching. Every path must call
                // DisableModalDialog and destroy the overlay.
                Utility.SetModalDialog();
                clicked = true;
                GameObject darkTexture = Utility.CreateDarkTexture(DARK_TEXTURE_POSITION);
                if (GS.currentEnterWindowInfo != null)
                {
                    if (!GS.currentEnterWindowInfo.IsMatch3)
                    {
                        // The timer is paused while the dialog is open and resumed only on cancel.
                        Singleton<SearchRoomTimer>.GetSingleton(false).DisableTimer();
                        // Confirm exits the search as failed. Cancel returns to the room. Both
                        // callbacks call U.RemoveFromStack to balance the U.AddToStack below.
                        GameObject universalModal = Utility.ShowUniversalDialog(Localizator.getText("ExitFromSearchTitle"),
                            Localizator.getText("ExitFromSearchBody"), null, delegate
                            {
                                Utility.DisableModalDialog();
                                Destroy(darkTexture);
                                Singleton<SearchController>.GetSingleton(false).ExitSearchWithFail();
                                U.RemoveFromStack();
                            }, delegate
                            {
                                Utility.DisableModalDialog();
                                Destroy(darkTexture);
                                clicked = false;
                                Singleton<SearchRoomTimer>.GetSingleton(false).EnableTimer();
                                U.RemoveFromStack();
                            }
                            );
                        U.AddToStack(universalModal);
                    }
                    else
                    {
                        // Match-3 rooms, and rooms without window info, are left at once as
                        // failed, without asking.
                        Utility.DisableModalDialog();
                        Destroy(darkTexture);
                        Singleton<SearchController>.GetSingleton(false).ExitSearchWithFail();
                    }
                }
				else 
				{
                    Utility.DisableModalDialog();
                    Destroy(darkTexture);
                    Singleton<SearchController>.GetSingleton(false).ExitSearchWithFail();
				}
			}
		}
	}
}
