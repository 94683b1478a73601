/*
 * Drives the game through GameRun the way a player would. Each test starts a run from given saved
 * values, taps named screen objects and advances time with Engine.Run. It then checks the money
 * totals, the saved PlayerPrefs strings and the text from run.Screen(). The room test does a
 * refused purchase, a silver purchase that survives a restart and a gold purchase, in that order,
 * so each step depends on the money the one before left. The icon test samples every quest icon's
 * x over 240 frames and keeps the largest.
 */
using UnityEngine;
using Xunit;

// Unlocking rooms (J3) and quests (J8).
public class RoomsAndQuestsTests
{
	// GameSettings.xml: the Kitchen (r3, level 2) costs 300 silver, the Laboratory (r4, level 3) 600 silver, the Bathroom (r5, level 4) 7 gold.
	[Fact]
	public void ARoomAtThePlayersLevelIsBoughtWithSilverAndTheNextOneUpWithGold()
	{
		using (GameRun run = new GameRun())
		{
			// The pairs set saved player values: level 3 with 350 silver and 7 gold, enough for
			// the Kitchen's 300 silver but not the Laboratory's 600.
			run.StartAs("player_level", 3, "player_exp", 80, "player_false_silver", 350, "player_false_gold", 7);
			run.Player.Tap("CloseButton");
			run.Player.Tap("Room4");
			// Room4 costs 600 silver and only 350 are held, so the game offers the bank instead of
			// opening the room.
			Assert.Contains("Message: You don't have money. Want you add money in bank?", run.Screen());
			run.Player.Tap("YesButton");
			Assert.Contains("Title: Bank", run.Screen());
			run.Player.Tap("CloseButton");
			run.Player.Tap("Room3");
			Assert.Contains("RoomDescription: Open the room for 300 silver", run.Screen());
			run.Player.Tap("ResearchButton");
			// 350 - 300 = 50 silver left after opening the Kitchen.
			Assert.Equal(50, Game.getMonetaryManager().TotalSilver);
			Assert.NotNull(PlayerRoomsAPI.getRoom("r3"));
			// The room is checked in the saved text as well as in memory, and the restart below
			// must read it back.
			Assert.Contains("r3=", PlayerPrefs.GetString("player_rooms"));
			run.Start(6);
			Assert.NotNull(PlayerRoomsAPI.getRoom("r3"));
			run.Player.Tap("CloseButton");
			run.Player.Tap("Room5");
			// Room5 is a level above the player's 3, so it is offered for gold; the 7 held pay
			// exactly, leaving 0.
			Assert.Contains("RoomDescription: Open the room now for 7 gold", run.Screen());
			run.Player.Tap("OpenButton(Clone)");
			Assert.Equal(0, Game.getMonetaryManager().TotalGold);
			Assert.NotNull(PlayerRoomsAPI.getRoom("r5"));
		}
	}

	// The quest icons fly in to their places on the left (x = -220) and never pass them on the way.
	[Fact]
	public void QuestIconsFlyInWithoutPassingTheirPlaces()
	{
		using (GameRun run = new GameRun())
		{
			run.StartAs();
			run.Start(0);
			// Starting at float.MinValue makes the first sample always replace it; if no icon were
			// found it would stay there and the check would fail.
			float right = float.MinValue;
			// Each pass advances one Engine.FrameTime. Any overshoot shows as a maximum above
			// -220, and icons that all stop short leave it below, so only an exact landing passes.
			for (int i = 0; i < 240; i++)
			{
				Engine.Run(Engine.FrameTime);
				foreach (QuestIconv2 icon in GS.FindObjs<QuestIconv2>()) right = Mathf.Max(right, icon.transform.localPosition.x);
			}
			Assert.Equal(-220f, right);
		}
	}

	// quests.xml: Sheila's night search (G0002) pays 100 silver and 15 experience.
	[Fact]
	public void AQuestFinishedForFifteenGoldPaysItsRewardAndIsSavedRewarded()
	{
		using (GameRun run = new GameRun())
		{
			// Quest entries are saved as id=state=flag; the 15 gold held is exactly the finish
			// price asked below.
			run.StartAs("player_false_gold", 15, "player_quests", "G0002=Started=0");
			run.Player.Tap(GameRun.QuestIcon("G0002"));
			run.Player.Tap("ToFinishButton");
			Assert.Contains("Message: Do you want to complete this quest for 15 gold?", run.Screen());
			run.Player.Tap("YesButton");
			Engine.Run(1);
			Assert.Equal(0, Game.getMonetaryManager().TotalGold);
			// Paying only completes the quest; the reward still waits for the icon to be tapped
			// again.
			Assert.True(PlayerQuestAPI.isQuestCompletedButNotRewarded("G0002"));
			run.Player.Tap(GameRun.QuestIcon("G0002"));
			string screen = run.Screen();
			Assert.Contains("ResultMoney: 100", screen);
			Assert.Contains("ResultExp: 15", screen);
			run.Player.Tap("GetRewardButton");
			Engine.Run(2);
			Assert.Equal(100, Game.getMonetaryManager().TotalSilver);
			Assert.Equal(15, GS.Player.GetExp());
			// The flag turns from 0 to 1 once the reward is taken: 100 silver and 0 + 15
			// experience.
			Assert.Contains("G0002=Completed=1", PlayerPrefs.GetString("player_quests"));
		}
	}
}
