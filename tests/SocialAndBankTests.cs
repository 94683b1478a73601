/*
 * Tests the wish list, bank, Facebook login, friends panel, invite buttons, settings and ads
 * through GameRun. PastTheTutorial prepares a returning player: it saves a finished tutorial and
 * an energy amount, writes a level and a last access one day back, restarts and takes the daily
 * bonus. Printed captures console output while an action runs, so store, browser, dialog, ad and
 * request messages can be checked. LogInToFacebook writes a user JSON file, points
 * FACEBOOK_USER_FILE at it and confirms the connect dialog. Tests that use it clear that variable
 * in finally. run.Db sends key/value pairs to the server and returns its reply.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The wish list (J10), the bank (J12), Facebook (J15), the invite panel (J16), the settings (J22), ads and statistics (J24).
public class SocialAndBankTests
{
	// A player past the tutorial, back a day later: the daily bonus is taken.
	static void PastTheTutorial(GameRun run, int level, int energy)
	{
		// The first start creates the save. FirstTime and energy are set in memory and saved
		// before the level and access time are written to PlayerPrefs directly, so the next start
		// reads these values.
		run.Start(6);
		GS.Player.FirstTime = 0;
		GS.Player.SetEnergy(energy);
		LocalSaver.save();
		PlayerPrefs.SetInt("player_level", level);
		// 86400 s is one day before now, in epoch seconds.
		PlayerPrefs.SetString("player_last_access", (Utility.GetCurrentEpoch() - 86400).ToString());
		PlayerPrefs.Save();
		run.Start(6);
		run.Player.Tap("AcceptButton");
		Engine.Run(2);
	}

	// What the game and its stand-ins print while the action runs.
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// The old writer is put back in finally, so a failing action still leaves the console as
		// it was.
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	static void LogInToFacebook(GameRun run, string friends = "{\"id\":\"200\",\"name\":\"Bob Brown\"}")
	{
		// A new GUID per call gives each login its own file.
		string user = Path.Combine(Path.GetTempPath(), "fb-" + Guid.NewGuid() + ".json");
		// The user is id 100; the friends text is spliced into the array as given, and by default
		// holds one friend, id 200.
		File.WriteAllText(user, "{\"id\":\"100\",\"name\":\"Ann Smith\",\"friends\":[" + friends + "]}");
		Environment.SetEnvironmentVariable("FACEBOOK_USER_FILE", user);
		run.Player.Tap("Friends");
		run.Player.Tap("YesButton");
		Engine.Run(2);
	}

	[Fact]
	public void AWishIsKeptOnTheServerAndCanBeRemoved()
	{
		using (GameRun run = new GameRun())
		{
			PastTheTutorial(run, 1, 0);
			// The request is kept pipe-joined and split into key/value arguments on each Db call.
			string wishes = "action|get_wishlist|db_id|" + GS.Player.getDbId();
			run.Player.Tap("CollectionsButton");
			run.Player.Tap("AddWish1");
			run.Player.Tap("AddWish2");
			Engine.Run(1);
			Assert.Equal(new[] { "CL00001", "CL00002" }, GS.Player.WishList);
			// The server holds both wishes in the order they were added.
			Assert.Contains("<wish id=\"CL00001\" /><wish id=\"CL00002\" />", run.Db(wishes.Split('|')));
			run.Player.Tap("RemoveWish1");
			Engine.Run(1);
			Assert.Equal(new[] { "CL00002" }, GS.Player.WishList);
			Assert.DoesNotContain("CL00001", run.Db(wishes.Split('|')));
			run.Player.Tap("ShareButton");
			// Sharing without a Facebook connection asks to connect instead.
			Assert.Contains("Connect To Facebook", run.Screen());
			// After a restart the wish list must match what the server keeps after the removal.
			run.Start(6);
			Assert.Equal(new[] { "CL00002" }, GS.Player.WishList);
		}
	}

	[Fact]
	public void ABankPurchaseIsCreditedOnlyWhenTheStoreReportsItPaid()
	{
		// The device type is set for this test only and cleared in finally whatever the outcome.
		Environment.SetEnvironmentVariable("FC_DEVICE_TYPE", "5");
		try
		{
			using (GameRun run = new GameRun())
			{
				PastTheTutorial(run, 1, 0);
				int gold = Game.getMonetaryManager().TotalGold;
				run.Player.Tap("BankButton");
				Assert.Contains("Count1: 35", run.Screen());
				// The tap alone reports "not paid" and must leave gold, the saved real gold and
				// the shown count unchanged.
				Assert.Contains("not paid", Printed(() => { run.Player.Tap("Buy1"); Engine.Run(2); }));
				Assert.Equal(gold, Game.getMonetaryManager().TotalGold);
				Assert.Equal(0, PlayerPrefs.GetInt("player_real_gold"));
				Assert.Contains("GoldCount: " + gold, run.Screen());
				// Reporting the purchase successful is what credits the 35 gold, and all of it
				// counts as real gold.
				AmazonIAPManager.purchaseSuccessful("m1stery");
				Assert.Equal(gold + 35, Game.getMonetaryManager().TotalGold);
				Assert.Equal(35, Game.getMonetaryManager().getRealGold());
				run.Player.Tap("CloseButton");
				Engine.Run(2);
				Assert.Null(GS.FindObj<SearchRoomTimer>());	// the bank closed on the map leaves no room timer behind
			}
		}
		finally { Environment.SetEnvironmentVariable("FC_DEVICE_TYPE", null); }
	}

	[Fact]
	public void AFacebookLoginNamesThePlayerAndGiftsGoBothWays()
	{
		try
		{
			using (GameRun run = new GameRun())
			{
				// The prefs file is written before the first start so the player's id is p1, the
				// receiver of the gift placed on the server next.
				File.WriteAllText(run.Prefs, "<PlayerPrefs><string key=\"FC_UDID\">p1</string></PlayerPrefs>");
				run.Db("action", "set_gift", "sender", "friend", "receiver", "p1", "item", "CL00003", "count", "1");
				PastTheTutorial(run, 1, 0);
				Assert.Contains("You have received Signet ring from a friend", run.Screen());
				run.Player.Tap("OkButton");
				Engine.Run(3);
				Assert.Equal(1, GS.Player.GetItemsCount("CL00003"));
				// Player p2 carries fb_id 200, the default friend LogInToFacebook supplies, so a
				// gift sent to that friend lands on p2.
				run.Db("action", "write_player", "db_id", "p2", "fb_id", "200", "level", "7", "exp", "0", "silver", "0", "gold", "0", "time", "0",
					"real_silver", "0", "false_silver", "0", "real_gold", "0", "false_gold", "0");
				run.Player.Tap("Friends");
				run.Player.Tap("YesButton");	// no Facebook user yet: the login fails and the game stays unconnected
				// After the failed login, Friends asks to connect again, and No declines.
				run.Player.Tap("Friends");
				Assert.Contains("Do you want connect to Facebook", run.Screen());
				run.Player.Tap("NoButton");
				LogInToFacebook(run);
				Assert.Equal("100", GS.Player.getFbId());
				Assert.Contains("Name: Ann Smith", run.Screen());
				run.Player.Tap("CollectionsButton");
				// CL00003 is the one item received earlier; sending it drops the count from 1 to 0
				// and puts a gift for p2 on the server.
				run.Player.Tap("Gift3");
				Assert.Contains("Bob Brown", run.Screen());
				run.Player.Tap("Friend1");
				Engine.Run(1);
				Assert.Equal(0, GS.Player.GetItemsCount("CL00003"));
				Assert.Contains("item=\"CL00003\"", run.Db("action", "get_gifts", "receiver", "p2"));
			}
		}
		finally { Environment.SetEnvironmentVariable("FACEBOOK_USER_FILE", null); }
	}

	// Eleven friends: the three best on top, the other eight on the list's one page, which the next button keeps.
	[Fact]
	public void ElevenFriendsFillOnePageOfTheFriendsPanel()
	{
		try
		{
			using (GameRun run = new GameRun())
			{
				PastTheTutorial(run, 1, 0);
				string friends = "";
				// Player i gets experience i at level 1, so friends 9 to 11 rank best and friends
				// 1 to 8 remain for the list; commas go only between JSON entries.
				for (int i = 1; i <= 11; i++)
				{
					run.Db("action", "write_player", "db_id", "p" + i, "fb_id", "F" + i, "level", "1", "exp", i.ToString(), "silver", "0", "gold", "0", "time", "0",
						"real_silver", "0", "false_silver", "0", "real_gold", "0", "false_gold", "0");
					friends += (i > 1 ? "," : "") + "{\"id\":\"F" + i + "\",\"name\":\"Friend " + i + "\"}";
				}
				LogInToFacebook(run, friends);
				run.Player.Tap("Friends");
				run.Player.Tap("NextButton");
				Assert.Contains("Name4: Friend 8", run.Screen());
			}
		}
		finally { Environment.SetEnvironmentVariable("FACEBOOK_USER_FILE", null); }
	}

	[Fact]
	public void TheInvitePanelOpensTwitterAndMailAndPostsToFacebook()
	{
		try
		{
			using (GameRun run = new GameRun())
			{
				PastTheTutorial(run, 1, 0);
				LogInToFacebook(run);
				run.Player.Tap("Friends");
				// The browser, mail and feed actions print "would ..." lines, which are checked
				// from the captured text.
				string printed = Printed(() =>
				{
					run.Player.Tap("TwitterButton");
					run.Player.Tap("MailButton");
					run.Player.Tap("AchievementsButton");
					run.Player.Tap("FacebookButton");
					Engine.Run(2);
				});
				Assert.Contains("would open https://twitter.com/#!/sample_studio", printed);
				Assert.Contains("would open mailto:", printed);
				Assert.Contains("would show the 'feed' dialog", printed);
				// After the post, the Facebook button is no longer on screen.
				Assert.DoesNotContain("[FacebookButton]", run.Screen());
			}
		}
		finally { Environment.SetEnvironmentVariable("FACEBOOK_USER_FILE", null); }
	}

	[Fact]
	public void SettingsTurnSoundAndMusicOffAndOn()
	{
		using (GameRun run = new GameRun())
		{
			PastTheTutorial(run, 1, 0);
			run.Player.Tap("SettingsButton");
			run.Player.Tap("SoundToggle");
			run.Player.Tap("MusicToggle");
			Assert.Contains("[SoundToggle]: Sound (Released)", run.Screen());
			// One tap turns each setting off and a second tap turns it on again.
			Assert.False(SoundController.soundEnabled);
			Assert.False(MusicController.musicEnabled);
			run.Player.Tap("SoundToggle");
			run.Player.Tap("MusicToggle");
			Assert.True(SoundController.soundEnabled);
			Assert.True(MusicController.musicEnabled);
			run.Player.Tap("CloseButton");
			Engine.Run(1);
			Assert.DoesNotContain("[SoundToggle]", run.Screen());
		}
	}

	[Fact]
	public void AnAdShowsOnTheFourthRoomLoadAndTheStatisticsReachTheServer()
	{
		using (GameRun run = new GameRun())
		{
			// Level 3 with 60 energy for the four room entries below.
			PastTheTutorial(run, 3, 60);
			run.Player.Tap("CloseButton");
			string printed = Printed(() =>
			{
				for (int i = 0; i < 4; i++)
				{
					run.Player.Tap("Room1");
					run.Player.Tap("ResearchButton");
					Engine.Run(4);
					run.Player.Tap("QuitRoomButton");
					run.Player.Tap("YesButton");
					Engine.Run(6);
					run.Player.Tap("OkButton");
				}
			});
			// Split count minus one is the number of occurrences: exactly one interstitial in four
			// room loads, and four successful requests.
			Assert.Equal(1, printed.Split("shows interstitial").Length - 1);
			Assert.Equal(4, printed.Split("Request completed: OK").Length - 1);
		}
	}
}
