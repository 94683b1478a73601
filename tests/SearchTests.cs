/*
 * Plays room searches through GameRun. Find taps every SearchObject whose name starts with a
 * prefix and waits four seconds after each tap. Search opens a room from the map, waits for it to
 * load, finds everything and waits five seconds for the return to the map. Tests read the result
 * window's values from GS.currentEnterWindowInfo and check that OkButton pays them, or that a quit
 * pays nothing. The tutorial test is one fixed chain of taps and waits, where each step relies on
 * the window the one before opened.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The search (J2, J4): enter a room, find its objects, take the reward; tools, pause and quit in the room (J5); and the tutorial (J25) played to its end.
public class SearchTests
{
	/// <summary>
	/// An empty prefix matches every name, so Find(run, "") taps every search object found at that
	/// moment.
	/// </summary>
	static void Find(GameRun run, string prefix)
	{
		foreach (SearchObject o in GS.FindObjs<SearchObject>())
			if (o.name.StartsWith(prefix)) { run.Player.Tap(o.name); Engine.Run(4); }
	}

	static void Search(GameRun run, string room)
	{
		run.Player.Tap(room);
		run.Player.Tap("ResearchButton");
		Engine.Run(4);
		Find(run, "");
		Engine.Run(5);
	}

	[Fact]
	public void APlayerFindsEveryObjectAndTakesTheReward()
	{
		using (GameRun run = new GameRun())
		{
			run.Start(6);
			// FirstTime 0 marks the tutorial as done. Saving and starting again makes the next
			// start read that state, and AcceptButton closes the window that start shows.
			GS.Player.FirstTime = 0;
			GS.Player.SetEnergy(20);
			LocalSaver.save();
			run.Start(6);
			run.Player.Tap("AcceptButton");
			Search(run, "Room1");
			Assert.Equal("MainRoom", Application.loadedLevelName);
			Assert.Contains("SuccessFail: Success", run.Screen());
			// On a first search the recorded time must equal the room's best time for the mode
			// shown in the enter window.
			Assert.Equal(GS.currentRoomResult.roomSearchTime, PlayerRoomsAPI.getMinTime("r1", GS.currentEnterWindowInfo.RoomTimeMode));
			// The expected totals are taken from the result window before OkButton, since only
			// OkButton pays them.
			int silver = Game.getMonetaryManager().TotalSilver + GS.currentEnterWindowInfo.ResultMoneyValue;
			int exp = GS.Player.GetExp() + GS.currentEnterWindowInfo.ResultExpValue;
			run.Player.Tap("OkButton");
			Assert.Equal(silver, Game.getMonetaryManager().TotalSilver);
			Assert.Equal(exp, GS.Player.GetExp());
		}
	}

	[Fact]
	public void AnOwnedMarmotPausesTheTimerQuitNoGoesOnAndQuitYesFailsTheRoom()
	{
		using (GameRun run = new GameRun())
		{
			// Inventory entries are id=count, so the player holds two of T0008.
			run.StartAs("player_energy", 20, "player_inventory", "T0008=2");
			run.Player.Tap("Room1");
			run.Player.Tap("ResearchButton");
			Engine.Run(4);
			// Reads the timer text from its own screen line; comparing it across a wait shows
			// whether the timer is running.
			Func<string> shownTime = () => Regex.Match(run.Screen(), "(?m)^Timer: (\\S+)").Groups[1].Value;
			run.Player.Tap(GS.FindObj<MarmotToolObject>().name);
			// Using the tool takes one of the two, leaving 1.
			Assert.Equal(1, GS.Player.GetItemsCount("T0008"));
			Assert.Contains("Count: 1", run.Screen());
			string time = shownTime();
			Engine.Run(5);
			Assert.Equal(time, shownTime());
			Engine.Run(6);
			run.Player.Tap("QuitRoomButton");
			run.Player.Tap("NoButton");
			time = shownTime();
			Engine.Run(3);
			Assert.NotEqual(time, shownTime());
			// Totals taken before quitting: a failed room must leave both unchanged.
			int silver = Game.getMonetaryManager().TotalSilver;
			int exp = GS.Player.GetExp();
			run.Player.Tap("QuitRoomButton");
			run.Player.Tap("YesButton");
			Engine.Run(5);
			Assert.Equal("MainRoom", Application.loadedLevelName);
			Assert.Contains("SuccessFail: Fail", run.Screen());
			run.Player.Tap("OkButton");
			Assert.Equal(silver, Game.getMonetaryManager().TotalSilver);
			Assert.Equal(exp, GS.Player.GetExp());
		}
	}

	[Fact]
	public void TheTutorialCanBePlayedToItsEnd()
	{
		using (GameRun run = new GameRun())
		{
			run.Start(6);
			// Tutorial windows close with lowercase okButton and result windows with OkButton; the
			// names differ only in case.
			run.Player.Tap("okButton");
			run.Player.Tap("okButton");
			run.Player.Tap("Room1");
			run.Player.Tap("ResearchButton");
			Engine.Run(4);
			run.Player.Tap("FingerWindow(Clone)");
			run.Player.Tap("okButton");
			// Prefixed finds tap only the objects a tutorial step points to (bears, then bottles
			// after the magnifier); the later Find(run, "") taps whatever is left.
			Find(run, "bear");
			run.Player.Tap("okButton");
			run.Player.Tap(GS.FindObj<MagnifierToolObject>().name);
			Engine.Run(2);
			Find(run, "bottle");
			run.Player.Tap("okButton");
			Find(run, "");
			Engine.Run(5);
			run.Player.Tap("OkButton");
			run.Player.Tap("okButton");
			Engine.Run(6);
			run.Player.Tap(GameRun.QuestIcon("G00-4"));
			run.Player.Tap("OkButton");
			Search(run, "Room2");
			run.Player.Tap("OkButton");
			Engine.Run(6);
			run.Player.Tap(GameRun.QuestIcon("G00-4"));
			run.Player.Tap("GetRewardButton");
			run.Player.Tap("okButton");
			Assert.Equal(0, GS.Player.FirstTime);
			// The default of 1 makes a missing saved key fail, so this proves the end of the
			// tutorial was saved, not only set in memory.
			Assert.Equal(0, PlayerPrefs.GetInt("player_first_time", 1));
		}
	}
}
