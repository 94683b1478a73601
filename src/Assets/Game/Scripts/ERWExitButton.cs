/*
 * Unless the tutorial is on at enable time, the first press while a rooms controller exists clears
 * the active dialog and exits the enter window.
 */
using UnityEngine;

public class ERWExitButton : MonoBehaviour {
	bool clicked = false;
	
	public void OnEnable()
    {
		if(!TutorialController.TutorialEnabled()){
			GetComponent<UIButton>().SetValueChangedDelegate(delegate(IUIObject obj) {
				if(RoomsController.Instance){
					if(!clicked){
						Utility.DisableActiveDialog();
						clicked = true;
						Utility.DisableActiveDialog();
						RoomsController.Instance.ExitEnterWindow();
					}
				}
			});
		}
	}
}
