using System.Linq;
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
}
