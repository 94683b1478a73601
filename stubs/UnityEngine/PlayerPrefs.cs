// Stand-in for UnityEngine.PlayerPrefs: kept in the XML file named by the setting PLAYERPREFS_FILE (default PlayerPrefs.xml), written on Save().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath
		{
			get { string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"); return string.IsNullOrEmpty(f) ? "PlayerPrefs.xml" : f; }
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(FilePath);
					foreach (XmlElement e in doc.DocumentElement.ChildNodes)
					{
						string v = e.InnerText, key = e.GetAttribute("key");
						if (e.Name == "int") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else prefs[key] = v;
					}
				}
				return prefs;
			}
		}

		// Forgets what is in memory, so the next read comes from the file (a new start of the game).
		public static void Reload() { prefs = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			if (prefs == null) return;
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("PlayerPrefs");
			doc.AppendChild(root);
			foreach (KeyValuePair<string, object> p in prefs)
			{
				XmlElement e = doc.CreateElement(p.Value is int ? "int" : "string");
				e.SetAttribute("key", p.Key);
				e.InnerText = System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				root.AppendChild(e);
			}
			doc.Save(FilePath);
		}
	}
}
