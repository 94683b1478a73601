/*
 * Sets the sibling SpriteText's text to Localizator's string for localizationId when localize
 * runs.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/Localized Text")]
[RequireComponent(typeof(SpriteText))]
public class LocalizedText : LocalizedElement {

	public override void localize () {
		GetComponent<SpriteText>().Text = Localizator.getText(localizationId);
	}
}
