/*
 * Sets the sibling UIPanelTab's text to Localizator's string for localizationId when localize
 * runs.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/Localized Panel Tab")]
[RequireComponent(typeof(UIPanelTab))]
public class LocalizedPanelTab : LocalizedElement {

	public override void localize () {
		GetComponent<UIPanelTab>().Text = Localizator.getText(localizationId);
	}
}
