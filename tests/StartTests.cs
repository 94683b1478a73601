/*
 * Checks how a start reaches MainRoom and which player it loads. In the server test, a PlayerPrefs
 * file naming device id p1 and a server record for p1 are written before Start, so that record is
 * loaded. The shown silver and gold are the real and false amounts added up. The local-save test
 * changes money, energy, a room, an item and a collection, saves, restarts and expects each back
 * under the same db id. A run made with GameRun(false) shows the connection message, then reaches
 * MainRoom after StartServer and a close.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The start (J1): Loader, MainRoom, the player read from the game server or from the local save.
public class StartTests
{
	[Fact]
	public void ReachesMainRoomWithThePlayerFromTheServer()
	{
		using (GameRun run = new GameRun())
		{
			// Written before Start so the device id matches the server record below.
			File.WriteAllText(run.Prefs, "<PlayerPrefs><string key=\"FC_UDID\">p1</string></PlayerPrefs>");
			run.Db("action", "write_player", "db_id", "p1", "fb_id", "", "level", "3", "exp", "90", "silver", "0", "gold", "0", "time", "0",
				"real_silver", "100", "false_silver", "400", "real_gold", "2", "false_gold", "5");
			run.Start(6);
			Assert.Equal("MainRoom", Application.loadedLevelName);
			Assert.Equal(3, GS.Player.GetLevel());
			string screen = run.Screen();
			Assert.Contains("Level: 3", screen);
			// Real plus false silver: 100 + 400 = 500; gold likewise 2 + 5 = 7.
			Assert.Contains("Silver: 500", screen);
			Assert.Contains("Gold: 7", screen);
		}
	}

	[Fact]
	public void SecondStartReadsThePlayerFromTheLocalSave()
	{
		using (GameRun run = new GameRun())
		{
			run.Start(6);
			Assert.Equal(1, GS.Player.GetLevel());
			Game.getMonetaryManager().AddSilver(300, false, false);
			GS.Player.SetEnergy(12);
			GS.Player.getRoomManager().addRoom("r3");
			GS.Player.AddInventoryItem("C00001");
			GS.Player.AddCollection("COL1");
			LocalSaver.save();
			string id = GS.Player.getDbId();
			run.Start(6);
			// The same db id shows the player was read from the save, not created anew.
			Assert.Equal(id, GS.Player.getDbId());
			Assert.Equal(300, Game.getMonetaryManager().TotalSilver);
			Assert.Equal(12, GS.Player.GetEnergy());
			Assert.NotNull(PlayerRoomsAPI.getRoom("r3"));
			Assert.Equal(1, GS.Player.GetItemsCount("C00001"));
			Assert.Equal(1, GS.Player.GetCollection("COL1").Count);
		}
	}

	[Fact]
	public void APlayerPastTheTutorialIsOfferedTheDailyBonusAfterADay()
	{
		using (GameRun run = new GameRun())
		{
			run.Start(6);
			GS.Player.FirstTime = 0;
			LocalSaver.save();
			// One day back in epoch seconds, after the save, so the next start sees a day away.
			PlayerPrefs.SetString("player_last_access", (Utility.GetCurrentEpoch() - 86400).ToString());
			PlayerPrefs.Save();
			run.Start(6);
			Assert.Contains("[AcceptButton]", run.Screen());
		}
	}

	[Fact]
	public void WithoutConnectionTheGameAsksToTryAgain()
	{
		// The run begins with no server; StartServer below brings it up.
		using (GameRun run = new GameRun(false))
		{
			run.Start(2);
			Assert.Contains("You need connection to internet", run.Screen());
			run.StartServer();
			// Closing the message makes the game try again, now with the server up.
			run.Player.Tap("CloseButton");
			Engine.Run(6);
			Assert.Equal("MainRoom", Application.loadedLevelName);
		}
	}
}
