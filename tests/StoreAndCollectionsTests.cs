using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Collections (J9): a full collection charged in the collections panel; the store and the inventory (J11).
public class StoreAndCollectionsTests
{
	// COL1 (Family heirlooms) has effect Effect1: 7 times 50 silver, paid when the panel closes.
	[Fact]
	public void AFullCollectionIsChargedAndPaysItsSilverWhenThePanelCloses()
	{
		using (GameRun run = new GameRun())
		{
			// One each of CL00001 to CL00004, and two of CL00003; trading takes one of each.
			run.StartAs("player_inventory", "CL00001=1|CL00002=1|CL00003=2|CL00004=1");
			run.Player.Tap("CollectionsButton");
			run.Player.Tap("TradeButton");
			Engine.Run(2);
			Assert.Equal(0, GS.Player.GetItemsCount("CL00001"));
			Assert.Equal(1, GS.Player.GetItemsCount("CL00003"));
			Assert.Equal(1, GS.Player.GetCollection("COL1").Count);
			// Nothing is paid before the panel closes; after it closes, 7 × 50 = 350.
			Assert.Equal(0, Game.getMonetaryManager().TotalSilver);
			run.Player.Tap("CloseCollectionsButton");
			// Eight seconds for the seven payments.
			Engine.Run(8);
			Assert.Equal(350, Game.getMonetaryManager().TotalSilver);
			Assert.Contains("Silver: 350", run.Screen());
		}
	}

	// A room's drops are shuffled: each of three can come first.
	[Fact]
	public void EachOfARoomsDropsCanComeFirst()
	{
		List<InventoryObjectInfo> drops = new List<InventoryObjectInfo> { new InventoryObjectInfo(), new InventoryObjectInfo(), new InventoryObjectInfo() };
		HashSet<InventoryObjectInfo> first = new HashSet<InventoryObjectInfo>();
		// If each drop is equally likely to come first, the odds that one never does in 50
		// shuffles are under 3 × (2/3)^50, about 5 in a billion.
		for (int i = 0; i < 50; i++) first.Add(Utility.RandomizeList(drops)[0]);
		Assert.Equal(3, first.Count);
	}

	// An empty inventory: the previous-page button on a tab stays on its one empty page.
	[Fact]
	public void ThePreviousPageOfAnEmptyInventoryTabIsItsOnlyPage()
	{
		using (GameRun run = new GameRun())
		{
			// An empty string means no items at all.
			run.StartAs("player_inventory", "");
			run.Player.Tap("InventoryButton");
			foreach (string tab in new[] { "EnergyTab", "BonusesTab", "ToolsTab" })
			{
				run.Player.Tap(tab);
				run.Player.Tap("PrevPage");
			}
			// No error was raised on any of the empty tabs.
			Assert.Empty(Engine.Errors);
		}
	}

	// A magnifier for 100 silver, an energy drink (30 energy) for 3 gold, then a drink used; the use is kept over a restart.
	[Fact]
	public void StorePurchasesArriveAndAnEnergyDrinkUsedStaysUsedAfterARestart()
	{
		using (GameRun run = new GameRun())
		{
			// 1000 silver less the magnifier's 100 is 900, and 20 gold less the drink's 3 is 17.
			// One drink is already owned, so there are two after buying.
			run.StartAs("player_energy", 10, "player_false_silver", 1000, "player_false_gold", 20, "player_inventory", "C00002=1");
			run.Player.Tap("StoreButton");
			run.Player.Tap("ToolsTab");
			run.Player.Tap("Tools1/UniversalSilverButtonWithText(Clone)");
			run.Player.Tap("YesButton");
			Assert.Equal(900, Game.getMonetaryManager().TotalSilver);
			Assert.Equal(1, GS.Player.GetItemsCount("T0001"));
			run.Player.Tap("EnergyTab");
			run.Player.Tap("Energy2/UniversalGoldButtonWithText(Clone)");
			run.Player.Tap("YesButton");
			Assert.Equal(17, Game.getMonetaryManager().TotalGold);
			Assert.Equal(2, GS.Player.GetItemsCount("C00002"));
			run.Player.Tap("ToInventoryButton");
			int energy = GS.Player.GetEnergy();
			run.Player.Tap("Energy1/UniversalGreenButtonWithText(Clone)");
			// One drink gives 30 energy.
			Assert.Equal(energy + 30, GS.Player.GetEnergy());
			Assert.Contains("Count: 1", run.Screen());
			// The restart shows that the used drink and its energy were saved.
			run.Start(6);
			Assert.Equal(1, GS.Player.GetItemsCount("C00002"));
			Assert.Equal(energy + 30, GS.Player.GetEnergy());
		}
	}
}
