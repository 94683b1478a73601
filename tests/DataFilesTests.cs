using System.Globalization;
using System.Linq;
using System.Reflection;
using Xunit;

// The data files the game loads at start, read by the game's own parsers.
public class DataFilesTests
{
	[Fact]
	public void TheGameFindsWhatItLooksUp()
	{
		Localizator.readLangFile(GameLanguage.English);
		ResourceParser parser = new ResourceParser();
		parser.LoadAll();
		Assert.Equal("The living room of the castle.", parser.GetRoomXmlDescription("r1").getDescriptionLoc());
		Framework.Quest portal = parser.getQuest("G0300");
		Assert.NotEmpty(portal.getCompleteConditions());
		Assert.True(parser.getQuest("G00-4").getSilverRewardCount() > 0 || parser.getQuest("G00-4").getExpRewardCount() > 0);
		Assert.Equal(4, parser.GetObjectsForCollection(parser.Collections[0].Id).Count);
		Assert.Equal("W0001", parser.GetNPC("N0001").npcKillWeaponId);
		Assert.NotNull(parser.GetObjectInfoForPrefabId("W0001"));
		Assert.Equal("Teddy bear", Localizator.getText("bear_r1"));
	}

	// Probabilities read the same where the device writes decimals with a comma.
	[Fact]
	public void ProbabilitiesReadTheSameUnderACommaLocale()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			ResourceParser parser = new ResourceParser();
			parser.LoadAll();
			Assert.Equal(0.5f, parser.GetObjectInfoForPrefabId("CL00001").Probability);
			Assert.Equal(0.2f, parser.GetNPC("N0001").npcRewardList[0].prob);
			Assert.All(parser.Weapons, w => Assert.True(w.weapProb < 1));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	// Every owner a quest can have, from the quest file or drawn for a generic quest, has its quest and reward views.
	[Fact]
	public void EveryQuestOwnerHasItsViews()
	{
		ResourceParser parser = new ResourceParser();
		parser.LoadAll();
		MethodInfo draw = typeof(Framework.GenericQuestData).GetMethod("getRandomOwner", BindingFlags.NonPublic | BindingFlags.Instance);
		Framework.GenericQuestData data = parser.getGenericQuestData()[0];
		var quests = parser.getQuests().Concat(Enumerable.Range(0, 100).Select(i =>
			new Framework.Quest("Q" + i, "", "", "", "", "", Framework.QuestType.generic, (string)draw.Invoke(data, null), 100, null, null, null)));
		foreach (Framework.Quest quest in quests)
		{
			Assert.NotNull(quest.getInfoPanelPrefab());
			Assert.NotNull(quest.getRewardPanelPrefab());
		}
	}
}
