/*
 * Opens an email-entry window when the player's level changes to 2 or higher, unless an email was
 * already sent. The sent flag is kept in PlayerPrefs. OK checks the text against a pattern and
 * sends it in a GET request. On success it stores the flag, switches the window to a submitted
 * state and adds 5 gold. Elements are hidden by moving them to z 3000 rather than by deactivating
 * them. Their original positions are recorded so they can be moved back. Cancel, or the submitted
 * button, destroys the window and the overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections;

public class EmailCollector : Singleton<EmailCollector> {
	
	private const string PREFAB_NAME = "!email-collect-window";
	
	private const string OVERLAY_NAME = "DarkTexture";

	[SerializeField]
	private PlayerLevelChangedHandler level_up_handler;

	private Transform win;
	private Transform overlay;
	
	private UITextField textfield;
	
	private SpriteText lbl_error;
	private UIButton btn_ok;
	private UIButton btn_ok_submitted;
	private UIButton btn_cancel;
	private SpriteText lbl_submitted;
	private SpriteText lbl_desc;
	
	private bool email_sended;
	
	private Vector3 lbl_error_pos_hide = Vector3.one;
	private Vector3 lbl_error_pos_show = Vector3.one;
	
	private Vector3 btn_submitted_show = Vector3.one;
	private Vector3 btn_submitted_hide = Vector3.one;
	
	private Vector3 lbl_submitted_hide = Vector3.one;
	private Vector3 lbl_submitted_show = Vector3.one;
	
	private Vector3 lbl_desc_hide = Vector3.one;
	private Vector3 lbl_desc_show = Vector3.one;

	public void Start() {
		level_up_handler.RegisterAction(OnPlayerLevelChanged);
		// A missing key reads as 0, so a fresh install counts as not sent.
		email_sended = PlayerPrefs.GetInt("PLAYER_EMAIL_ALREADY_SENDED") == 1 ? true : false;
	}

	private void OnPlayerLevelChanged(int old_lvl, int new_lvl) {
		// A destroyed Transform tests false under Unity's object comparison, so after Cancel a
		// later level change can open the window again.
		if (email_sended || win)
			return;

		if (new_lvl < 2)
			return;
		
		GameObject prefab = Resources.Load(PREFAB_NAME) as GameObject;
		win = (Instantiate(prefab) as GameObject).transform;
		win.name = PREFAB_NAME;
		
		prefab = Resources.Load(OVERLAY_NAME) as GameObject;
		overlay = (Instantiate(prefab) as GameObject).transform;
		overlay.localPosition = new Vector3(0, 0, -21);
		
		win.localPosition = new Vector3(0, 0, -23);
		
		
		btn_ok = win.FindChild("btn-ok").GetComponent<UIButton>();
		btn_ok_submitted = win.FindChild("btn-ok-submitted").GetComponent<UIButton>();
		btn_cancel = win.FindChild("btn-cancel").GetComponent<UIButton>();
		
		btn_ok.SetValueChangedDelegate(OnBtnOk);
		// The button shown after submission reuses the cancel handler, so pressing it closes the
		// window.
		btn_ok_submitted.SetValueChangedDelegate(OnBtnCancel);
		btn_cancel.SetValueChangedDelegate(OnBtnCancel);
		
		textfield = win.FindChild("input-text").GetComponent<UITextField>();
		lbl_error = win.FindChild("error-label").GetComponent<SpriteText>();
		// Each element's shown position is taken from the prefab layout, and its hidden position
		// is the same point pushed to z 3000.
		lbl_error_pos_show = lbl_error.transform.localPosition;
		lbl_error_pos_hide = lbl_error_pos_show;
		lbl_error_pos_hide.z = 3000;
		lbl_error.transform.localPosition = lbl_error_pos_hide;
		
		btn_submitted_show = btn_ok_submitted.transform.localPosition;
		btn_submitted_hide = btn_submitted_show;
		btn_submitted_hide.z = 3000;
		btn_ok_submitted.transform.localPosition = btn_submitted_hide;
		
		lbl_submitted = win.FindChild("label-submitted").GetComponent<SpriteText>();
		lbl_submitted_show = lbl_submitted.transform.localPosition;
		lbl_submitted_hide = lbl_submitted_show;
		lbl_submitted_hide.z = 3000;
		lbl_submitted.transform.localPosition = lbl_submitted_hide;
		
		// The description's hidden position is computed here but applied only after a successful
		// send.
		lbl_desc = win.FindChild("text").GetComponent<SpriteText>();
		lbl_desc_show = lbl_desc.transform.localPosition;
		lbl_desc_hide = lbl_desc_show;
		lbl_desc_hide.z = 3000;
		
		// Focusing the input field hides any earlier error label.
		textfield.SetFocusDelegate(FocusDelegate);
	}
	
	private void FocusDelegate(UITextField field) {
		lbl_error.transform.localPosition = lbl_error_pos_hide;
	}

	private void OnBtnOk(IUIObject btn) {
		bool res = Regex.IsMatch(textfield.Text,@"^[-\w.]+@([A-z0-9][-A-z0-9]+\.)+[A-z]{2,4}$");
		
		if (res) {
			lbl_error.transform.localPosition = lbl_error_pos_hide;
			lbl_error.Text = string.Empty;
			StartCoroutine(OnEmailSend());
		}
		else {
			lbl_error.transform.localPosition = lbl_error_pos_show;
			// On a failed check the error label is shown and the field is cleared.
			textfield.Text = string.Empty;
		}
	}
	
	private void OnBtnCancel(IUIObject btn) {
		Destroy(win.gameObject);
		Destroy(overlay.gameObject);
	}
	
	private IEnumerator OnEmailSend() {
		// The device id, the entered text and the device type go as query parameters of a single
		// GET.
		string url = "http://stats-server.example/stats/save_info.php?cmd=save_email&user_id=" + GS.UDID
			+ "&email=" + textfield.Text
			+ "&platform=" + FCBinding.GetDeviceType();		

		WWW request = new WWW(url);
		
		yield return request;
		
		// On a request error the window stays as it is, so the user can press OK again.
		if (request.error != null) {
			Debug.Log(request.error);
		}
		else {
			PlayerPrefs.SetInt("PLAYER_EMAIL_ALREADY_SENDED", 1); 
			email_sended = true;
			
			// Success hides the error label, OK and Cancel, and shows the submitted button and
			// label at their recorded positions.
			lbl_error.transform.localPosition = new Vector3(0, 0, 3000);
			btn_ok.transform.localPosition = new Vector3(0, 0, 3000);
			btn_cancel.transform.localPosition = new Vector3(0, 0, 3000);
			
			
			btn_ok_submitted.transform.localPosition = btn_submitted_show;
			lbl_submitted.transform.localPosition = lbl_submitted_show;
			
			lbl_desc.transform.localPosition = lbl_desc_hide;
			
			Game.getMonetaryManager().AddGold(5, false);
		}
	}

	public void Open() {
		// Passing levels 3 and 4 gets past the level check. Opening is still skipped if an email
		// was sent or a window is already open.
		OnPlayerLevelChanged(3, 4);

	}

}
