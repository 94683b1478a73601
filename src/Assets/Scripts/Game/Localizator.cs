/*
 * Loads localized strings from an XML resource chosen by game language into a static key-to-text
 * table, which getText and getDictionaryCopy read.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class Localizator {

    static Dictionary<string, string> d_texts = new Dictionary<string, string>(); 

	public Localizator () { }

	public static void readLangFile(GameLanguage gameLang)
	{
		string uri = string.Empty;

		if(gameLang == GameLanguage.English)
		{
			uri = "loc/loc_en";
		}
		else if(gameLang == GameLanguage.Russian)
		{
			uri = "loc/loc_ru";
		}

		TextAsset xmlFile = (TextAsset)Resources.Load(uri, typeof(TextAsset));

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		// Parsing happens before the Clear below, so a file that fails to parse leaves the
		// previous texts in place.
		doc.LoadXml(xmlFile.text);
		d_texts.Clear();

		foreach(XmlNode node in doc.ChildNodes)
		{
			if(node.Name == "texts")
			{
				foreach(XmlNode child in node.ChildNodes)
				{
					// Each child element's name is the key and its trimmed text is the value. When
					// two children share a name, the first one wins.
					if(!d_texts.ContainsKey(child.Name))
					{
						d_texts.Add(child.Name, child.InnerText.Trim());
					}
				}
			}
		}
	}

	public static string getText(string key)
	{
		if(d_texts.ContainsKey(key))
		{
			return d_texts[key];
		}
		else
		{
			return string.Empty;
		}
	}

    public static Dictionary<string, string> getDictionaryCopy()
    {
        Dictionary<string, string> copy = new Dictionary<string, string>();
        foreach (KeyValuePair<string, string> kv in d_texts)
        {
            copy.Add(kv.Key, kv.Value);
        }

        return copy;
    }
}
