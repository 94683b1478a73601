/*
 * Shows a text and makes the OK button run the optional okAction, then destroy the box. A missing
 * msgText or okButton is skipped.
 */
using System;
using UnityEngine;

public class MsgBox : MonoBehaviour
{
	public UIButton okButton;

	public SpriteText msgText;

	private Action okAction;

	public void Setup(string text, Action okAction)
	{
		if (msgText)
		{
			msgText.Text = text;
		}
		if (okButton)
		{
			okButton.SetValueChangedDelegate(delegate(IUIObject btn)
			{
				if (okAction != null)
				{
					okAction();
				}
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
	}
}
