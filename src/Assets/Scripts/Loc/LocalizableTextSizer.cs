/*
 * Sets the SpriteText character size from the fontAttribs entry matching the current game
 * language, falling back to 20 when none matches, and reapplies it each time the component is
 * enabled.
 */
using UnityEngine;
using System;

[AddComponentMenu("FC/Loc/Text Sizer")]
[RequireComponent(typeof(SpriteText))]
public class LocalizableTextSizer : MonoBehaviour {

	public LocFontAttrib[] fontAttribs;
	// Use this for initialization
	void Start () {
		OnEnable();
	}

	void OnEnable() {
		LocFontAttrib attrib = getAttribForLang(GameState.getGameLanguage());
		if(name == "Butler's Room") {
			print("Game lang: " + GameState.getGameLanguage());
			print("size: " + attrib.size);
		}
		GetComponent<SpriteText>().SetCharacterSize(attrib.size);
	}


	/// <summary>
	/// The first match wins; later entries for the same language are ignored.
	/// </summary>
	LocFontAttrib getAttribForLang(GameLanguage lang) {
		for(int i=0; i<fontAttribs.Length; i++) {
			if(fontAttribs[i].gameLanguage == lang) {
				return fontAttribs[i];
			}
		}
		return new LocFontAttrib() {
			size = 20f
		};
	}
}

[Serializable]
public class LocFontAttrib {
	public GameLanguage gameLanguage;
	public float size;
}
