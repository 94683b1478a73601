using System.Linq;
using UnityEngine;
using Xunit;

// Monsters (J19), the map portal and its room (J20), promotions (J13: a paid pack counts twice), the e-mail window (J17) and the review popup (J18).
public class MoreJobsTests
{
	static void TakeQuestReward(GameRun run, string questId)
	{
		run.Player.Tap(GameRun.QuestIcon(questId));
		run.Player.Tap("GetRewardButton");
		// Gives the reward time to be paid before the caller checks it.
		Engine.Run(2);
	}

	// A ghost that no other monster hides, at its middle or near it, so that a tap on it reaches it while the monsters walk.
	static readonly Vector3[] Around = { Vector3.zero, new Vector3(-5, -5, 0), new Vector3(-5, 5, 0), new Vector3(5, -5, 0), new Vector3(5, 5, 0) };

	/// <summary>
	/// There is one engine second between tries, and at most 60 tries. Returns null when no ghost
	/// was clear in that time.
	/// </summary>
	static string GhostInFront()
	{
		for (int tries = 0; tries < 60; tries++, Engine.Run(1))
			foreach (NPCCharacter n in GS.FindObjs<NPCCharacter>())
				if (n.Info.PrefabId == "N0001" && Around.All(d => Utility.MCObjName(Camera.main.WorldToScreenPoint(n.view.transform.position + d)) == n.view.name))
					return n.view.name;
		return null;
	}

	[Fact]
	public void AGhostKilledWithAnOwnedCrossCompletesTheGhostHunt()
	{
		using (GameRun run = new GameRun())
		{
			// Two ghosts are already killed, so this kill makes three. There is one cross, W0001,
			// which the kill uses up.
			run.StartAs("player_level", 2, "player_exp", 30, "player_inventory", "W0001=1", "player_quests", "G0100=Started=0", "player_killed_mobs", "N0001=2");
			int silver = Game.getMonetaryManager().TotalSilver;
			run.Player.Tap(GhostInFront());
			Assert.Contains("YouHaveOrNot: You have it", run.Screen());
			run.Player.Tap("KillButton");
			Assert.Equal(3, PlayerMobsAPI.getNumberOfKilledMobs("N0001"));
			Assert.False(GS.Player.ContainsInventoryItem("W0001"));
			Assert.Equal(silver + 30, Game.getMonetaryManager().TotalSilver);
			Assert.True(PlayerQuestAPI.isQuestCompletedButNotRewarded("G0100"));
			// The restart shows that the used cross was saved.
			run.Start(6);
			Assert.False(GS.Player.ContainsInventoryItem("W0001"));
		}
	}

	[Fact]
	public void ThePortalIsMendedOpenedAndItsRoomSearched()
	{
		using (GameRun run = new GameRun())
		{
			// 22 gold is what mending takes, as the zero after buying shows.
			run.StartAs("player_level", 3, "player_exp", 80, "player_false_gold", 22, "player_quests", "G0300=Started=0");
			run.Player.Tap("CloseButton");
			run.Player.Tap("BrokenPortal");
			run.Player.Tap("BuyAllButton");
			run.Player.Tap("OkButton");
			Assert.Equal(0, Game.getMonetaryManager().TotalGold);
			run.Player.Tap("OpenPortalButton");
			Engine.Run(2);
			Assert.Contains("The portal is open", run.Screen());
			Assert.True(PlayerQuestAPI.isQuestCompletedButNotRewarded("G0300"));
			run.Player.Tap("CloseButton");
			run.Player.Tap("OpenedPortal");
			run.Player.Tap("EnterButton");
			Engine.Run(4);
			foreach (SearchObject o in GS.FindObjs<SearchObject>()) { run.Player.Tap(o.name); Engine.Run(4); }
			Engine.Run(5);
			// Once every object is found, the game goes back to MainRoom with the portal room
			// open.
			Assert.Equal("MainRoom", Application.loadedLevelName);
			Assert.Contains("RoomName: Portal room", run.Screen());
			Assert.NotNull(PlayerRoomsAPI.getRoom("r8"));
		}
	}

	[Fact]
	public void AtLevelThreeTheStockShowsOnTheMapInADialogAndInTheBank()
	{
		using (GameRun run = new GameRun())
		{
			run.StartAs("player_level", 3, "player_exp", 80);
			string screen = run.Screen();
			Assert.Contains("Title: Double money!", screen);
			Assert.Contains("Description: Double gold and silver!", screen);
			run.Player.Tap("GetNowButton");
			Assert.Contains("Description: Double gold and silver on every purchase!", run.Screen());
			int gold = Game.getMonetaryManager().TotalGold;
			// In the bank test, m1stery credits 35 gold. During the promotion it counts twice: 35
			// × 2 = 70.
			AmazonIAPManager.purchaseSuccessful("m1stery");
			Assert.Equal(gold + 70, Game.getMonetaryManager().TotalGold);
		}
	}

	[Fact]
	public void AtLevelTwoThePlayerSendsAnEmailForFiveGold()
	{
		using (GameRun run = new GameRun())
		{
			// Experience 25 plus G0100's reward reaches level 2, which opens the e-mail window.
			run.StartAs("player_exp", 25, "player_quests", "G0100=Completed=0");
			TakeQuestReward(run, "G0100");
			Assert.Equal(2, GS.Player.GetLevel());
			int gold = Game.getMonetaryManager().TotalGold;
			run.Player.Type("input-text", "ann@example.com");
			run.Player.Tap("btn-ok");
			Engine.Run(2);
			Assert.Equal(1, PlayerPrefs.GetInt("PLAYER_EMAIL_ALREADY_SENDED"));
			Assert.Equal(gold + 5, Game.getMonetaryManager().TotalGold);
			// Read under the lock that the log reader thread writes with.
			lock (run.ServerLog) Assert.Contains("cmd=save_email&user_id=" + GS.UDID + "&email=ann@example.com", run.ServerLog.ToString());
		}
	}

	[Fact]
	public void AtLevelFiveAReviewPaysFiveGold()
	{
		using (GameRun run = new GameRun())
		{
			// Experience 249 at level 4, so G0100's reward crosses into level 5.
			run.StartAs("player_level", 4, "player_exp", 249, "player_quests", "G0100=Completed=0");
			run.Player.Tap("CloseButton");
			TakeQuestReward(run, "G0100");
			Assert.Equal(5, GS.Player.GetLevel());
			// The review pays real gold, so that count is the one compared.
			int gold = GS.Player.getMonetaryManager().getRealGold();
			run.Player.Tap("btn-ok");
			Assert.Equal(gold + 5, GS.Player.getMonetaryManager().getRealGold());
			Assert.Equal(1, PlayerPrefs.GetInt("last_comment_call_value"));
		}
	}
}
