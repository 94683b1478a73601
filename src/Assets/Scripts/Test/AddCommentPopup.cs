/*
 * Forwards taps on a serialized button to the PopupAddComment singleton, with this component's
 * configured button type.
 */
using UnityEngine;
using Framework;

public class PopupAddCommentBtn : MonoBehaviour {
	[SerializeField]
	private UIButton btn;

	[SerializeField]
	private PopupAddComment.BtnType btn_type;
	
	public void Start() {
		btn.AddValueChangedDelegate(OnBtnTap);
	}

	private void OnBtnTap(IUIObject obj) {
	
		PopupAddComment.GetSingleton().OnBtnPressed(btn_type);
	}
	
}
