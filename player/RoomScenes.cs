// The search rooms (part of the scene builder in Scenes.cs): the scenes that EnterRoomWindow.LoadRoom and EnterPortalRoomPanel
// load. Each holds its room's controller, the search controller with one group ("Group0", which the tutorial asks for) of the
// room's objects in ObjectData/search_objects, the list of objects to find, the timer, the tools, pause and quit. The room is
// seen through the camera tagged "PinchCamera", set as PinchController resets it (DisablePinch); the main camera matches it
// until a pinch zooms it, so the player places a touch on a search object through the pinch camera.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] searchRooms = { "Livingroom", "Butler's room", "Kitchen", "Laboratory", "Bathroom", "Library", "Hunter's room" };

	static bool SearchRoom(string name)
	{
		string scene = name.EndsWith("HD") ? name.Substring(0, name.Length - 2) : name;
		bool night = scene.EndsWith("_Night");
		if (night) scene = scene.Substring(0, scene.Length - "_Night".Length);
		int room = scene == "PortalRoom" && !night ? 8 : Array.IndexOf(searchRooms, scene) + 1;
		if (room == 0) return false;

		GameObject cam = Camera();
		Set(cam, "Camera", "orthographicSize", 383f);
		GameObject pinch = Pos(Obj("PinchCamera", null, "Camera"), 0, 0, -500);
		pinch.tag = "PinchCamera";
		Set(pinch, "Camera", "orthographicSize", 383f);
		pinch.SetActive(true);
		List<GameObject> roots = new List<GameObject>();

		GameObject info = Obj("SearchRoomInfo", null, "SearchRoomInfo", "SetLastRoomIdAndMode", "LastLevelWriter");
		Set(info, "SearchRoomInfo", "id", "r" + room);
		roots.Add(info);

		GameObject hierarchy = Obj("Hierarchy", null);
		string[] ids = XDocument.Parse(((TextAsset)Resources.Load("ObjectData/search_objects", typeof(TextAsset))).text).Root
			.Elements("object").Select(e => (string)e.Attribute("id")).Where(id => id.EndsWith("_r" + room)).ToArray();
		roots.Add(hierarchy);
		GameObject search = Obj("SearchController", null, "SearchController", "SearchTimerCompletedHandler");
		Set(search, "SearchController", "searchGroups", new[] { SearchGroup("Group0", hierarchy.transform, ids) });
		roots.Add(search);

		GameObject list = Pos(Obj("SearchList", null, "SpriteBase", "StrikeLineCompletedHandler", "FlyParticlesCompletedHandler", "NumberFoundedItemsChangedHandler", "SearchList"), -480, 0, -10);
		Set(list, "SpriteBase", "height", 500f);
		Set(list, "SearchList", "numberFoundedItemsText", Pos(Text("Found", list.transform, ""), 0, 290, -0.2f));
		Set(list, "SearchList", "numberFoundedItemsProgress", Pos(Obj("FoundProgress", list.transform, "UIProgressBar"), 0, 270, -0.2f));
		roots.Add(list);
		roots.Add(Pos(Text("Timer", null, "", "SearchRoomTimer"), 0, 350, -10));

		GameObject tools = Pos(Obj("ToolsSearchPanel", null, "ToolsSearchPanel"), 0, -340, -10);
		Set(tools, "ToolsSearchPanel", "exitButton", Pos(Button("HideToolsButton", tools.transform, "Hide"), 330, 0, -1));
		string[][] toolIds = { new[] { "Dynamite", "T0005" }, new[] { "Magnifier", "T0001" }, new[] { "Flash", "T0002" }, new[] { "Marmot", "T0008" }, new[] { "SecretServant", "T0009" } };
		for (int i = 0; i < toolIds.Length; i++) // the secret servant answers a touch on it (TapReceiver), the others a button press
		{
			string type = toolIds[i][0] + "ToolObject";
			GameObject tool = i < 4 ? Button(toolIds[i][0], tools.transform, toolIds[i][0]) : Obj(toolIds[i][0], tools.transform, "BoxCollider", "TapReceiver");
			Pos(tool, -300 + i * 140, 0, -1);
			Set(tool, "BoxCollider", "size", new Vector3(100, 60, 1));
			Add(tool, "PlayerToolsItemsCountChangedHandler");
			Add(tool, type);
			Set(tool, type, "toolId", toolIds[i][1]);
			Set(tool, type, "toolCountText", Pos(Text("Count", tool.transform, ""), 30, -20, -0.2f));
		}
		roots.Add(tools);
		roots.Add(Pos(Button("PauseButton", null, "Pause", "PauseButton"), 520, 350, -10));
		roots.Add(Pos(Button("QuitRoomButton", null, "Quit", "QuitRoomButton"), 520, 290, -10));
		if (night) roots.Add(Pos(Obj("LightSpot", null, "Projector", "LightSpot"), 0, 0, -50));

		roots.Add(Obj("PinchController", null, "PinchController"));
		roots.Add(Obj("TapController", null, "TapController"));
		roots.Add(Obj("EffectsController", null, "EffectsController"));
		roots.Add(Obj("UIManager", null, "UIManager"));
		roots.Add(Obj("ChartboostWrap", null, "ChartboostWrap"));

		string controller = "R" + room + "Controller";
		GameObject level = Obj("Level", null, controller);
		string[] fields = { "mainCamera", "pinchCamera", "tapController", "effectController", "lastLevelWriter", "hierarchy", "pinchController", "searchList", "searchRoomInfo", "setLastRoomAndMode", "toolsPanel", "uiManager" };
		GameObject[] values = { cam, pinch, roots.Last(r => r.name == "TapController"), roots.Last(r => r.name == "EffectsController"), info, hierarchy,
			roots.Last(r => r.name == "PinchController"), list, info, info, tools, roots.Last(r => r.name == "UIManager") };
		for (int i = 0; i < fields.Length; i++) Set(level, controller, fields[i], values[i]);
		roots.Insert(0, level);
		Activate(roots.ToArray());
		return true;
	}

	// A group of search objects, inactive until the search controller activates it, each object named after its id.
	static GameObject SearchGroup(string name, Transform parent, string[] ids)
	{
		GameObject group = Obj(name, parent, "SearchGroup");
		group.SetActive(false);
		for (int i = 0; i < ids.Length; i++)
		{
			GameObject so = Pos(Obj(ids[i], group.transform, "BoxCollider", "Renderer", "SearchObject"), -300 + i % 4 * 200, 150 - i % 2 * 250 - i / 4 * 100, 0);
			Set(so, "BoxCollider", "size", new Vector3(80, 80, 10));
			Set(so, "SearchObject", "id", ids[i]);
		}
		return group;
	}
}
