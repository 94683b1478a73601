/*
 * Reads a language code from the GameSettings text resource, falling back to "en", and maps the
 * device system language to a code, which MainRoomLoader uses.
 */
using System;
using System.Xml;
using UnityEngine;

public class LangSelector
{
    public string getLang()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("GameSettings", typeof(TextAsset));
        XmlDocument xmlDocument = new XmlDocument();
        // A null resolver stops the parser from fetching any external DTD or entity while loading.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(textAsset.text);
        XmlNodeList xmlNodeList = xmlDocument.ChildNodes;
        foreach (XmlNode xmlNode in xmlNodeList)
        {
            if (xmlNode.Name == "GameSettings")
            {
                foreach (XmlNode settingNode in xmlNode.ChildNodes)
                {
                    // The first language child of a top-level GameSettings element wins, and its
                    // text is trimmed.
                    if (settingNode.Name == "language")
                    {
                        return settingNode.InnerText.Trim();
                    }
                }
            }
        }
        return "en";
    }

    public string getSystemLang()
    {
        if (Application.systemLanguage == SystemLanguage.English)
        {
            return "en";
        }
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return "en";
        }
        return "en";
    }
}
