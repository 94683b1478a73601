/*
 * Sets the modal-dialog mark on enable. Each button clears that mark, logs a line and destroys the
 * dialog, so either choice closes it.
 */
using System;
using UnityEngine;

public class NotEnoughMoneyDialog : MonoBehaviour
{
	public UIButton bankButton;

	public UIButton cancelButton;

	private void OnEnable()
	{
		Utility.SetModalDialog();
		bankButton.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			Utility.DisableModalDialog();
			print("go to bank");
			UnityEngine.Object.Destroy(base.gameObject);
		});
		cancelButton.SetValueChangedDelegate(delegate(IUIObject btn)
		{
			Utility.DisableModalDialog();
			print("cancel not enough money dialog");
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}
}
