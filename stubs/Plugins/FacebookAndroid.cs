// Stand-in for the Prime31 Facebook plugin (Android): signs in the user described by the JSON file FACEBOOK_USER_FILE.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class FacebookAndroid
{
	static Hashtable user;

	public static void init(string appId)
	{
		Debug.Log("FacebookAndroid: init for app " + appId);
	}

	public static bool isSessionValid()
	{
		return user != null;
	}

	public static void login()
	{
		string file = Environment.GetEnvironmentVariable("FACEBOOK_USER_FILE");
		user = string.IsNullOrEmpty(file) || !File.Exists(file) ? null : MiniJSON.jsonDecode(File.ReadAllText(file)) as Hashtable;
		if (user == null)
		{
			Debug.Log("FacebookAndroid: login failed, no Facebook user (FACEBOOK_USER_FILE)");
			FacebookManager.loginFailed("login failed");
			return;
		}
		Debug.Log("FacebookAndroid: logged in as " + user["name"]);
		FacebookManager.loginSucceeded();
	}

	public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
	{
		string error;
		object result = graphAnswer(graphPath, out error);
		if (error == null)
			FacebookManager.graphRequestCompleted(result);
		else
			FacebookManager.graphRequestFailed(error);
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		Debug.Log("FacebookAndroid: would show the '" + dialogType + "' dialog and post:");
		foreach (KeyValuePair<string, string> p in parameters)
			Debug.Log("  " + p.Key + ": " + p.Value);
		FacebookManager.dialogCompleted();
	}

	internal static object graphAnswer(string path, out string error)
	{
		Debug.Log("Facebook: graph request " + path);
		error = null;
		if (user == null)
		{
			error = "no Facebook session";
			return null;
		}
		path = path.Trim('/');
		if (path == "me")
		{
			Hashtable me = new Hashtable();
			foreach (DictionaryEntry e in user)
				if ((string)e.Key != "friends")
					me[e.Key] = e.Value;
			string name = user["name"] as string ?? "";
			int space = name.IndexOf(' ');
			if (!me.ContainsKey("first_name"))
				me["first_name"] = space < 0 ? name : name.Substring(0, space);
			if (!me.ContainsKey("last_name"))
				me["last_name"] = space < 0 ? "" : name.Substring(space + 1);
			if (!me.ContainsKey("username"))
				me["username"] = me["id"];
			return me;
		}
		if (path == "me/friends")
		{
			Hashtable friends = new Hashtable();
			friends["data"] = user["friends"] as ArrayList ?? new ArrayList();
			return friends;
		}
		error = "graph path not answered by the stand-in: " + path;
		return null;
	}
}
