using UnityEngine;
using System.Collections;

/// <summary>
/// Данный класс отвечает за то, чтобы приостановить игру, поставить на паузу.
/// Таймер также необходимо остановить.
/// </summary>
public class PauseButton : Singleton<PauseButton>{
	private UIButton btnPause; // button "pause"
	/// <summary>
	/// Temporary field to save the state of search room timer. If user paused the game, each time we need to start 
	/// timer from position before we started pause.
	/// </summary>
	private bool oldTimerState;
	private bool oldMatch3TimerState;
	private GameObject pauseWindowPrefab;
	
	/// <summary>
	/// Indicates whether the game has been stopped.
	/// </summary>
	[HideInInspector]
	public bool paused = false;
	
	/// <summary>
	/// The position of the pause window.
	/// </summary>
	private Vector3 PAUSE_WINDOW_POSITION = new Vector3(0, 0, -120);
	
	void Start(){
		btnPause = GetComponent<UIButton>();
		btnPause.SetValueChangedDelegate(Pause);
	}
	
	/// <summary>
	/// Pause the specified obj.
	/// </summary>
	/// <param name="obj">Object.</param>
	public void Pause(IUIObject obj){
		if (!TutorialController.TutorialEnabled())
		{
			// paused blocks repeated taps from opening a second window. Only Resume clears it.
			if(!paused){
				paused = true;
				StartCoroutine(ShowPauseWindow());
			}
		}
	}
	
	/// <summary>
	/// Shows the pause window.
	/// </summary>
	IEnumerator ShowPauseWindow(){
		// The window appears 0.2 s after the tap. paused is already set, so taps during the delay
		// are ignored.
		yield return new WaitForSeconds(0.2f);
		
		if (!Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
		{
			// In non-main-room scenes a window is shown only while a search-room timer exists.
			// Without one, nothing appears and paused stays set until Resume.
			if(Singleton<SearchRoomTimer>.GetSingleton(false)){
				if(!pauseWindowPrefab){
					// The prefab is loaded on first use and then reused.
					pauseWindowPrefab = Resources.Load("PauseWindow", typeof(GameObject)) as GameObject;
				}
				GameObject pauseWindow = Instantiate(pauseWindowPrefab, PAUSE_WINDOW_POSITION, Quaternion.identity) as GameObject;
				U.AddToStack(pauseWindow);
			}
		}
		else 
		{
			if(!pauseWindowPrefab){
				pauseWindowPrefab = Resources.Load("PauseWindow", typeof(GameObject)) as GameObject;
			}
			// Main-room windows are not pushed with U.AddToStack. PauseWindow likewise calls
			// U.RemoveFromStack only in search mode.
			GameObject pauseWindow = Instantiate(pauseWindowPrefab, PAUSE_WINDOW_POSITION, Quaternion.identity) as GameObject;
		}
	}
	
	/// <summary>
	/// Resume this instance, when u fired the PauseWindow.
	/// </summary>
	public void Resume(){
		paused = false;
	}
}
