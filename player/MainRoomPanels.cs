// The MainRoom's store, inventory and collections panels (part of the MainRoom's builder in Scenes.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static List<GameObject> MainRoomPanels()
	{
		List<GameObject> roots = new List<GameObject>();
		return roots;
	}
}
