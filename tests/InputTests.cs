using System.Linq;
using UnityEngine;
using Xunit;

// Panning the map and zooming a room (J23): a drag moves the map within its bounds, a pinch zooms the room, a tap still finds.
public class InputTests
{
	[Fact]
	public void ADragPansTheMapAndAPinchZoomsARoomWhereATapStillFindsAnObject()
	{
		using (GameRun run = new GameRun())
		{
			run.StartAs("player_energy", 20);
			// Read before the drag, so the move is checked as an offset.
			Vector3 room = GameObject.Find("Room1").transform.position;
			Assert.True(run.Player.Command("wait"));	// no number: reported, and the player goes on
			Assert.True(run.Player.Command("drag Room1 150  -30"));
			Assert.Equal(room + new Vector3(160, -90, 0), GameObject.Find("Room1").transform.position);
			run.Player.Tap("Room1");
			run.Player.Tap("ResearchButton");
			// Lets the room load before its objects are looked up.
			Engine.Run(4);
			string clock = GS.FindObjs<SearchObject>().First(o => o.name.StartsWith("clock")).name;
			run.Player.Pinch(clock, 3);
			Assert.Equal(200f, GameObject.Find("PinchCamera").GetComponent<Camera>().orthographicSize);
			run.Player.Tap(clock);
			Engine.Run(4);
			// One find means the tap after the pinch still reaches the object.
			Assert.Equal(1, Singleton<SearchController>.GetSingleton(false).GetNumberFoundedObjects());
		}
	}
}
