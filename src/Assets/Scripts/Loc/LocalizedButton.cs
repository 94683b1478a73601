/*
 * Sets the UIButton's text to Localizator.getText for the inherited localizationId whenever
 * localize is called.
 */
using UnityEngine;

[AddComponentMenu("FC/Other/LocalizedButton")]
[RequireComponent(typeof(UIButton))]
public class LocalizedButton : LocalizedElement
{

	public override void localize ()
	{
		GetComponent<UIButton>().Text = Localizator.getText(localizationId);
	}
}
