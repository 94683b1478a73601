/*
 * On a level-up, shows a review popup when the player's level is 5, 8, 11 and so on, unless the
 * stored value is above 0. OK opens the configured URL, stores 1 and adds the serialized gold
 * amount. Close stores 0. Either button then destroys the popup and overlay at the end of the
 * frame.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Framework;

public class PopupAddComment : Singleton<PopupAddComment> {


	public enum BtnType {
		NULL,
		CLOSE,
		OK,
		COUNT
	}

	private int last_comment_call_val;

	[SerializeField]
	private string url = "http://www.amazon.com/review/create-review";

	[SerializeField]
	private int gold = 5;

	private PlayerLevelChangedHandler lvlup_handler;

	public void Start() {
		last_comment_call_val = PlayerPrefs.GetInt("last_comment_call_value");
		if (last_comment_call_val == 0)
			PlayerPrefs.SetInt("last_comment_call_value", 0);

		lvlup_handler = GetComponent<PlayerLevelChangedHandler>();
		lvlup_handler.RegisterAction(OnPlayerLevelUpAction);

	}

	public void OnPlayerLevelUpAction(int old_lvl, int new_lvl) {

		// The check uses the player's current level, not new_lvl. Level 8 gives 8 - 5 = 3 and 3 %
		// 3 = 0, so it shows; level 9 gives 4, so it does not.
		if (GS.Player.GetLevel() - 5 < 0 )
			return;

		if ((GS.Player.GetLevel() - 5) % 3 != 0)
			return;
		
		// Once OK has stored 1, no later level-up opens the popup.
		if (PlayerPrefs.GetInt("last_comment_call_value") > 0)
			return;

		win = (Resources.Load("popup-add-comment-window") as GameObject).transform;
		win = (Instantiate(win.gameObject)as GameObject).transform;
		win.name = "popup-add-comment-window";
		overlay = (Resources.Load("DarkTexture") as GameObject).transform;
		overlay = (Instantiate(overlay.gameObject)as GameObject).transform;
		overlay.name = "DarkTexture";
		overlay.localPosition = new Vector3(0, 0, -49);
	}

	Transform win;
	Transform overlay;

	public void OnBtnPressed(BtnType btn_type) {
		switch (btn_type) {
		case BtnType.CLOSE :
			PlayerPrefs.SetInt("last_comment_call_value", 0);
		break;
		
		case BtnType.OK :
			Application.OpenURL(url);
			PlayerPrefs.SetInt("last_comment_call_value", 1);
			GS.Player.getMonetaryManager().setRealGold(
					GS.Player.getMonetaryManager().getRealGold() 
					+ gold, true);

		break;

		}
		// Saved at once so the choice survives a crash before the next automatic save.
		PlayerPrefs.Save();

		StartCoroutine(_CorOnDestroy());
	}


	private IEnumerator _CorOnDestroy() {
		yield return new WaitForEndOfFrame(); 
		// Found by the names set when the popup was built; each call removes one object with that
		// name.
		Destroy(GameObject.Find("popup-add-comment-window"));
		Destroy(GameObject.Find("DarkTexture"));
	}
}
