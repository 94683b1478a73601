using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game as the player starts it, with the server stand-in on a free loopback port and its own PlayerPrefs file.
public sealed class GameRun : IDisposable
{
	Process server;
	/// <summary>
	/// Port 0 makes the system pick a free loopback port; the listener is stopped at once, and the
	/// server binds that number later.
	/// </summary>
	public readonly int Port = FreePort();
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".xml");
	readonly StringWriter output = new StringWriter();
	public global::Player Player;
	public readonly System.Text.StringBuilder ServerLog = new System.Text.StringBuilder();	// the requests the statistics servers got

	public GameRun(bool withServer = true)
	{
		// Both variables are process-wide, which is why the assembly turns test parallelization
		// off. All of the game's HTTP goes to the server through the proxy on Port.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
		if (withServer) StartServer();
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public void StartServer()
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Server.dll")) { RedirectStandardOutput = true };
		info.Environment["PORT"] = Port.ToString();
		server = Process.Start(info);
		// Blocks until the server prints its first line, which is taken as the sign that it is
		// listening. That line is not logged.
		server.StandardOutput.ReadLine();
		// Lines are appended under the lock on ServerLog, and readers take the same lock.
		System.Threading.Tasks.Task.Run(() => { for (string line; (line = server.StandardOutput.ReadLine()) != null; ) lock (ServerLog) ServerLog.AppendLine(line); });
	}

	// Posts to the game server's database handler, as DbHandler does.
	public string Db(params string[] fields)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		// Fields come as name, value pairs. An odd count throws, and a repeated name keeps its
		// last value.
		for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
		using (HttpClient c = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + Port) }))
			return c.PostAsync(UrlPath.get_db_handler_path(), new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	public void Start(float seconds)
	{
		// Each call makes a new Player on the same prefs file and output, so a second call is a
		// restart.
		Player = new global::Player(output);
		Player.Start();
		Engine.Run(seconds);
	}

	// Starts a player past the tutorial, then starts again with these LocalSaver keys (no daily bonus: last access is now).
	public void StartAs(params object[] keys)
	{
		Start(6);
		PlayerPrefs.SetInt("player_first_time", 0);
		PlayerPrefs.SetString("player_last_access", Utility.GetCurrentEpoch().ToString());
		// Values must be int or string; any other type throws on the cast.
		for (int i = 0; i < keys.Length; i += 2)
		{
			if (keys[i + 1] is int) PlayerPrefs.SetInt((string)keys[i], (int)keys[i + 1]);
			else PlayerPrefs.SetString((string)keys[i], (string)keys[i + 1]);
		}
		PlayerPrefs.Save();
		// This second start reads the keys written above.
		Start(6);
	}

	// The name of the map's icon for that quest, to tap it.
	public static string QuestIcon(string questId)
	{
		return GS.FindObjs<QuestIconv2>().First(i => i.IsQuest(questId)).name;
	}

	public string Screen()
	{
		// Cleared first, so only the screen printed now is returned.
		output.GetStringBuilder().Clear();
		Player.Screen();
		return output.ToString();
	}

	public void Dispose()
	{
		// WaitForExit makes sure the port is free before the next run.
		if (server != null) { server.Kill(); server.WaitForExit(); }
		File.Delete(Prefs);
	}
}
