using UnityEngine;
using Xunit;

// The player's level (J7) and energy (J6).
public class PlayerTests
{
	// Experience past the level's threshold raises the level, pays the level's gold, refills energy and shows the window.
	[Fact]
	public void ExperiencePastTheThresholdLevelsUp()
	{
		using (GameRun run = new GameRun())
		{
			run.Start(6);
			int gold = Game.getMonetaryManager().TotalGold;
			// Adds exactly what is missing to reach the level 2 threshold, so reaching it is
			// enough.
			GS.Player.AddExp(GS.resourceParser.GetExpForLevel(2) - GS.Player.GetExp(), false);
			Engine.Run(1);
			Assert.Equal(2, GS.Player.GetLevel());
			Assert.Equal(gold + GS.resourceParser.NumberGoldForLevel, Game.getMonetaryManager().TotalGold);
			Assert.Equal(GS.Player.GetMaxEnergy(), GS.Player.GetEnergy());
			Assert.Contains("Level: 2", run.Screen());
			Assert.Contains("[CloseButton]", run.Screen());
		}
	}

	// Energy earned while playing is kept over a restart, and time away (ten energies and 200 s) is credited once.
	[Fact]
	public void EnergyComesBackOneEveryFourMinutes()
	{
		using (GameRun run = new GameRun())
		{
			run.Start(6);
			GS.Player.SetEnergy(5);
			// Ten seconds past one timer period, so one energy comes back.
			Engine.Run(GS.TIMER_SECONDS + 10);
			Assert.Equal(6, GS.Player.GetEnergy());
			Assert.Contains("Energy: 6/", run.Screen());
			// Both the last access and the energy timer go back 2600 s. At four minutes a step,
			// 2400 s gives ten energies (6 + 10 = 16), and 200 s carry toward the next one.
			PlayerPrefs.SetString("player_last_access", (Utility.GetCurrentEpoch() - 2600).ToString());
			PlayerPrefs.SetString(GS.ENERGY_TIMER_KEY, System.DateTime.Now.AddSeconds(-2600).ToString("o"));
			PlayerPrefs.Save();
			run.Start(6);
			Assert.Equal(16, GS.Player.GetEnergy());
		}
	}
}
