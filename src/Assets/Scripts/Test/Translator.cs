/*
 * Sends each value of a copy of the Localizator dictionary to a translation endpoint, one request
 * at a time. It collects the trimmed replies under the same keys. It then writes them to
 * loc_ru.xml as a texts element with one child per key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

[AddComponentMenu("FC/Test/Translator")]
public class Translator : Singleton<Translator>{
	private Rect rect = new Rect(10, 10, 150, 50);
	
	/// <summary>
	/// Posts one fixed test string and prints the reply.
	/// </summary>
	IEnumerator translate() {
		
		WWWForm form = new WWWForm();
		form.AddField("text", "Hello world! Test String!");
		
		WWW www = new WWW("http://game-server.example/mc/translator.php", form);
		yield return www;
		
		print(www.text);
	}
	
	void OnGUI() {
		if (GUI.Button(rect, "Translate")) {
			StartCoroutine(translateDict(Localizator.getDictionaryCopy()));
		}
	}
	
	IEnumerator translateDict(Dictionary<string, string> dict) {
		Dictionary<string, string> result = new Dictionary<string, string>();
		
		foreach (KeyValuePair<string, string> de in dict) {
			WWWForm form = new WWWForm();
			form.AddField("text", de.Value);
			
			WWW www = new WWW("http://game-server.example/mc/translator.php", form);
			yield return www;
			
			// The result keeps the source keys, which are unique, so Add never meets a duplicate.
			result.Add(de.Key, www.text.Trim());
			print("translated: " + www.text);
		}
		
		print("translation completed.");
		
		writeDictionaryXml(result);
	}
	
	void writeDictionaryXml(Dictionary<string, string> dict) {
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		
		// A relative file name, so it is created in the process's working directory.
		XmlWriter xmlWriter = XmlWriter.Create("loc_ru.xml", settings);
		
		xmlWriter.WriteStartElement("texts");
		
		foreach (KeyValuePair<string, string> kvp in dict)
			xmlWriter.WriteElementString(kvp.Key, kvp.Value);
		
		xmlWriter.WriteEndElement();
		
		xmlWriter.Close();
		
	}
}
