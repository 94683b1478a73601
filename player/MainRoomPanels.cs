// The MainRoom's store, inventory and collections panels (part of the MainRoom's builder in Scenes.cs). They are built under the
// GUIController, whose Store, Inventory and Collections buttons open them: the GUIController outlives the scene (DontDestroyOnLoad)
// and keeps its first buttons, so the controllers bound to those buttons are kept with it, and the store is there in the search
// rooms too (ToolsObjects, SecretServantToolObject). Panels that start hidden are inactive, or dismissed where the code looks into them while hidden; EZGUI's transitions bring them in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Tab names in display order; the pages, views and texts arrays given to TabbedPanel are read
	/// by the same index, and each name also names the tab object, its page and the panel field the
	/// tab goes into (for example "Bonuses" gives "BonusesTab", "BonusesPage" and "bonusesTab").
	/// </summary>
	static readonly string[] tabs = { "Energy", "Bonuses", "Tools", "Weapons", "Stuff" };

	static List<GameObject> MainRoomPanels()
	{
		// When more than one root is named GUIController, Last takes the latest one; with none,
		// Last throws.
		Transform gui = Engine.AllRoots().Last(r => r.name == "GUIController").transform;

		GameObject sic = Obj("StoreInventoryController", gui, "StoreInventoryController");
		// Transform.Find returns null for a missing child, so a renamed button makes .gameObject
		// throw here.
		Set(sic, "StoreInventoryController", "storeButton", gui.Find("StoreButton").gameObject);
		Set(sic, "StoreInventoryController", "inventoryButton", gui.Find("InventoryButton").gameObject);
		// The three arrays line up with tabs by index: index 1 (Bonuses) builds an MStoreBonusTab
		// page of MStoreBonusView views, each labelled "Name" and "Duration".
		Set(sic, "StoreInventoryController", "store", TabbedPanel("Store", sic.transform, "MStore", "switchToInventory", "Inventory",
			new[] { "MStoreEnergyTab", "MStoreBonusTab", "MStoreToolTab", "StoreWeaponsTab", "StoreStuffPanel" },
			new[] { "StoreEnergyView", "MStoreBonusView", "MStoreToolView", "StoreWeaponsView", "StoreStuffProductView" },
			new[] { new[] { "itemName" }, new[] { "itemName", "itemDuration" }, new[] { "itemName" }, new[] { "nameText" }, new[] { "nameText", "collectedText" } }));
		// Only pages whose type ends in "StuffPanel" get the views array and next/prev fields, so
		// InventoryStuffPanel does and InventoryWeaponsPanel, despite its name, gets the v00 to
		// v12 and nextButton/prevButton fields.
		Set(sic, "StoreInventoryController", "inventory", TabbedPanel("Inventory", sic.transform, "MInventory", "switchToStore", "Store",
			new[] { "InventoryEnergyTab", "InventoryBonusesTab", "InventoryItemsTab", "InventoryWeaponsPanel", "InventoryStuffPanel" },
			new[] { "InventoryEnergyView", "InventoryBonusView", "InventoryItemsView", "InventoryWeaponsView", "InventoryStuffView" },
			new[] { new[] { "itemName", "itemCount" }, new[] { "itemName", "itemCount" }, new[] { "itemName", "itemCount" }, new[] { "nameText", "countText" }, new[] { "nameText", "countText" } }));

		GameObject cpc = Obj("CollectionsPanelController", gui, "CollectionsPanelController");
		Set(cpc, "CollectionsPanelController", "collectionButton", gui.Find("CollectionsButton").gameObject);
		Set(cpc, "CollectionsPanelController", "friendsPanelPrefab", Resources.Load("FriendsPanel", typeof(GameObject)));
		// Sits at z -30, the same depth as the store and inventory windows.
		GameObject cp = Pos(Obj("CollectionsPanel", cpc.transform, "UIPanel", "CollectionsPanel", "IndexedEventHandler"), 0, 0, -30);
		// Unlike the tabbed windows, which start inactive, this panel stays active and is only
		// dismissed, and with this flag off the dismiss transition leaves its children active.
		Set(cp, "UIPanel", "deactivateAllOnDismiss", false);
		cp.SendMessage("StartTransition", "Dismiss Forward");
		Set(cpc, "CollectionsPanelController", "collectionsPanel", cp);
		Set(cpc, "CollectionsPanelController", "closeButton", Pos(Button("CloseCollectionsButton", cp.transform, "Close"), 210, 135, -1));
		for (int i = 0; i < 4; i++)
		{
			// Four item slots at x = -170, -90, -10 and 70, each with its wish and gift buttons
			// just below, stored in fields v0 to v3.
			GameObject item = Slot("Item" + (i + 1), cp.transform, "CollectableObject", -170 + i * 80);
			Set(item, "CollectableObject", "wishlistButton", Pos(Button("AddWish" + (i + 1), item.transform, "Wish"), -18, -50, -1));
			Set(item, "CollectableObject", "giftButton", Pos(Button("Gift" + (i + 1), item.transform, "Gift"), 18, -50, -1));
			Set(cp, "CollectionsPanel", "v" + i, item);
		}
		// The collection's own slot sits at x = 170, right of the last item slot, with the trade
		// button below it at y -90.
		GameObject slot = Slot("Collection", cp.transform, "CollectionSlotObject", 170);
		Set(slot, "CollectionSlotObject", "infoButton", Pos(Button("InfoButton", slot.transform, "Info"), 0, -50, -1));
		Set(cp, "CollectionsPanel", "c0", slot);
		Set(cp, "CollectionsPanel", "tradeButton", Pos(Button("TradeButton", cp.transform, "Trade"), 170, -90, -1));
		Set(cp, "CollectionsPanel", "nextButton", Pos(Button("NextCollection", cp.transform, ">"), 220, 0, -1));
		Set(cp, "CollectionsPanel", "prevButton", Pos(Button("PrevCollection", cp.transform, "<"), -220, 0, -1));
		// Both types are found by name and created by reflection, so the panel gets a
		// MovingParticlesInfo whose circleParticlesInfo field is not null; if that field is
		// renamed, GetField returns null and SetValue throws.
		object particles = Activator.CreateInstance(Engine.FindType("MovingParticlesInfo"));
		particles.GetType().GetField("circleParticlesInfo").SetValue(particles, Activator.CreateInstance(Engine.FindType("CircleParticlesInfo")));
		Set(cp, "CollectionsPanel", "movingParticlesInfo", particles);

		// The wishlist strip lies below the slots at y -125; its five wishes sit 60 apart from x
		// -160 to 80, each with a delete button up and to the right at (20, 20).
		GameObject wishlist = Pos(Obj("Wishlist", cp.transform, "WishlistArea"), 0, -125, -1);
		GameObject[] wishes = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			wishes[i] = Pos(Obj("Wish" + (i + 1), wishlist.transform, "WishlistObject"), -160 + i * 60, 0, 0);
			Set(wishes[i], "WishlistObject", "delButton", Pos(Button("RemoveWish" + (i + 1), wishes[i].transform, "X"), 20, 20, -1));
		}
		Set(wishlist, "WishlistArea", "wishesObjects", wishes);
		Set(wishlist, "WishlistArea", "shareButton", Pos(Button("ShareButton", wishlist.transform, "Share"), 170, 0, -1));
		// Every object built here hangs under the GUIController, so no new root is handed back.
		return new List<GameObject>();
	}

	// A store or inventory window: close and switch buttons, five tabs (siblings, so they form one group) and the tabs' pages.
	static GameObject TabbedPanel(string name, Transform parent, string type, string switchField, string switchText, string[] pages, string[] views, string[][] texts)
	{
		// Placed at z -30 and made inactive at once, so the window is hidden until its button
		// opens it.
		GameObject panel = Pos(Obj(name, parent, "UIPanel", type), 0, 0, -30);
		panel.SetActive(false);
		Set(panel, type, "closeButton", Pos(Button("Close" + name + "Button", panel.transform, "Close"), 210, 135, -1));
		// For the store, switchField "switchToInventory" gets a button named "ToInventoryButton"
		// labelled "Inventory", at the bottom right.
		Set(panel, type, switchField, Pos(Button("To" + switchText + "Button", panel.transform, switchText), 200, -135, -1));
		for (int t = 0; t < tabs.Length; t++)
		{
			// Tabs run along the top row at y 135, 80 apart from x -200 to 120, level with the
			// close button.
			GameObject tab = Pos(Obj(tabs[t] + "Tab", panel.transform, "UIPanelTab", "BoxCollider"), -200 + t * 80, 135, -1);
			Set(tab, "UIPanelTab", "text", tabs[t]);
			// Each page is a child of the window, not of its tab, and the tab's panel field points
			// at it.
			Set(tab, "UIPanelTab", "panel", Page(tabs[t] + "Page", panel.transform, pages[t], views[t], texts[t]));
			Set(panel, type, tabs[t].ToLower() + "Tab", tab);
		}
		return panel;
	}

	// A tab's page: six item views (two rows of three) with next and previous page buttons.
	static GameObject Page(string name, Transform parent, string type, string viewType, string[] texts)
	{
		GameObject page = Obj(name, parent, "UIPanel", type);
		// Stuff pages take their views as one array and name their page buttons next/prev, while
		// the other pages take one field per view and nextButton/prevButton.
		bool stuff = type.EndsWith("StuffPanel");
		GameObject[] views = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			// Views are named after the page without "Page" (BonusesPage gives Bonuses1 to
			// Bonuses6) and laid out in a grid: view i = 4 is column 1, row 1, at x = -120 + 120 =
			// 0, y = 60 - 135 = -75.
			GameObject v = Pos(Obj(name.Replace("Page", "") + (i + 1), page.transform, "SpriteBase", "TapReceiver", "BoxCollider", viewType), -120 + i % 3 * 120, 60 - i / 3 * 135, 0);
			Set(v, "SpriteBase", "width", 80f);
			Set(v, "SpriteBase", "height", 80f);
			Set(v, "BoxCollider", "size", new Vector3(80, 80, 1));
			for (int f = 0; f < texts.Length; f++)
			{
				// The placeholder label drops "item" and "Text" and capitalizes the rest:
				// "itemDuration" gives "Duration", "collectedText" gives "Collected"; a text named
				// only "item" or "Text" would leave it empty and label[0] would throw.
				string label = texts[f].Replace("item", "").Replace("Text", "");
				// Labels stack downward from y 50, 12 apart, so a view's second label sits at y
				// 38.
				Set(v, viewType, texts[f], Pos(Text(char.ToUpper(label[0]) + label.Substring(1), v.transform, ""), 0, 50 - f * 12, -0.2f));
			}
			if (stuff) Set(v, viewType, "localViewPosition", new Vector3(0, 0, -0.2f));
			else Set(page, type, "v" + i / 3 + i % 3, v);
			views[i] = v;
		}
		if (stuff) Set(page, type, "views", views);
		Set(page, type, stuff ? "next" : "nextButton", Pos(Button("NextPage", page.transform, ">"), 220, 0, -1));
		Set(page, type, stuff ? "prev" : "prevButton", Pos(Button("PrevPage", page.transform, "<"), -220, 0, -1));
		return page;
	}

	// A collection page's slot: the item's icon place, its count and name, and the point the charge particles pass.
	static GameObject Slot(string name, Transform parent, string type, float x)
	{
		// Slots share y 20; the caller only chooses x.
		GameObject slot = Pos(Obj(name, parent, type), x, 20, 0);
		Set(slot, type, "icon", Obj("Icon", slot.transform));
		Set(slot, type, "countText", Pos(Text("Count", slot.transform, ""), 25, 25, -1));
		Set(slot, type, "nameText", Pos(Text("Name", slot.transform, ""), 0, 45, -1));
		// The particles point is not stored in any field of the slot.
		Pos(Obj("ParticlesPoint", slot.transform, "MovingParticlesPosition"), 0, 0, -1);
		return slot;
	}
}
