/*
 * Debug panel that drives DbHandler with fixed sample data through on-screen buttons and prints
 * replies as they arrive. The replies come through four handler components added in Start. The
 * last button copies push-note records from a server XML listing into the database endpoint, one
 * request at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

[AddComponentMenu("FC/Test/Test Db Handler")]
public class TestDbHandler : MonoBehaviour {
	
	public TestDbHandler() {}
	void Start() {
		// The handlers are added and registered in Start, before any button can be pressed, so no
		// reply arrives without a listener.
		PlayerDataReceivedHandler h = gameObject.AddComponent<PlayerDataReceivedHandler>();
		h.RegisterAction(onPlayerDataReceived);
	
		PlayerDataListReceivedHandler h1 = gameObject.AddComponent<PlayerDataListReceivedHandler>();
		h1.RegisterAction(onPlayerDataListReceived);
		
		GiftDataListReceivedHandler h2 = gameObject.AddComponent<GiftDataListReceivedHandler>();
		h2.RegisterAction(onGiftDataListReceived);
		
		WishlistReceivedHandler h3 = gameObject.AddComponent<WishlistReceivedHandler>();
		h3.RegisterAction(onWishlistDataReceived);
		
	}
	
	void OnGUI() {
		if (GUI.Button(new Rect(10, 10, 150, 30), "Write Data")) {
			PlayerData player = new PlayerData("abcd", "fb_abcd", 19, 123, 10, 3, 0, 0, 0, 0, 0);
			DbHandler.GetSingleton().writePlayer(player);
			
			PlayerData player1 = new PlayerData("qwert", "fb_qwert", 23, 4636, 1000, 20, 10, 0, 0, 0, 0);
			DbHandler.GetSingleton().writePlayer(player1);
		}
		
		if (GUI.Button(new Rect(10, 50, 150, 30), "Read Player Data ")) {
			DbHandler.GetSingleton().readPlayer("abcd");
			DbHandler.GetSingleton().readPlayer("qwert");
		}
		
		if (GUI.Button(new Rect(10, 90, 150, 30), "Update Player Data ")) {
			// Writes "abcd" again with different values, to test overwriting an existing player.
			PlayerData player = new PlayerData("abcd", "fb_abcd", 25, 2500, 25, 2, 0, 0, 0, 0, 0);
			DbHandler.GetSingleton().writePlayer(player);
		}
		
		if (GUI.Button(new Rect(10, 130, 150, 30), "Receive players")) {
			List<string> fbIds = new List<string>();
			fbIds.Add("fb_444");
			fbIds.Add("fb_555");
			fbIds.Add("fb_666");
			
			DbHandler.GetSingleton().readPlayers(fbIds);
		}
		
		if (GUI.Button(new Rect(10, 170, 150, 30), "Set Gift")) {
			// All three calls share "222", the id that Get Gifts reads back.
			DbHandler.GetSingleton().setGift("111", "222", "CL00001", 2);
			DbHandler.GetSingleton().setGift("333", "222", "CL00002", 3);
			DbHandler.GetSingleton().setGift("444", "222", "CL00003", 5);
		}
		
		if (GUI.Button(new Rect(10, 210, 150, 30), "Get Gifts")) {
			DbHandler.GetSingleton().getGifts("222");
		}
		
		if (GUI.Button(new Rect(10, 250, 150, 30), "Set wishlist ")) {
			List<string> l = new List<string>();
			l.Add("CL00001");
			l.Add("CL00002");
			l.Add("CL00003");
			l.Add("CL00004");
			// Uses "111", the same id that Get wish list reads.
			DbHandler.GetSingleton().setWishList("111", l);
		}
		if (GUI.Button(new Rect(10, 290, 150, 30), "Get wish list ")) {
			DbHandler.GetSingleton().getWishList("111");
		}
		
		if (GUI.Button(new Rect(10, 330, 150, 30), "write players from xml")) {
			StartCoroutine(write_players_from_xml());
		}
	}
	
	/// <summary>
	/// Fetches the listing, then for each push_note under a top-level push_notes element posts one
	/// form and waits for it before the next one. This keeps the writes sequential.
	/// </summary>
	IEnumerator write_players_from_xml() {
		string url = "http://game-server.example/mc/read_users_data.php?action=read_push_notes";
		WWW www1 = new WWW(url);
		yield return www1;
		XmlDocument doc = new XmlDocument();
		// LoadXml throws if the reply text is not well-formed XML, and that ends the coroutine.
		doc.LoadXml(www1.text);
		
		foreach (XmlNode root in doc.ChildNodes) {
			if (root.Name == "push_notes") {
				foreach (XmlNode child in root.ChildNodes) {
					if (child.Name == "push_note") {
						WWWForm form = new WWWForm();
						form.AddField("action", "write_push_note");
						// Every push_note must carry all six attributes. A missing one makes the
						// indexer return null, and reading Value then throws and stops the copy.
						form.AddField("id", child.Attributes["db_id"].Value);
						form.AddField("device_token", child.Attributes["device_token"].Value);
						form.AddField("last_access", child.Attributes["last_access"].Value);
						form.AddField("energy_notes_enabled", child.Attributes["energy_notes_enabled"].Value);
						form.AddField("leave_notes_enabled", child.Attributes["leave_notes_enabled"].Value);
						form.AddField("energy_full_time", child.Attributes["energy_full_time"].Value);
						
						WWW www = new WWW(UrlPath.get_db_handler_path(), form);
						yield return www;
						print("recorder to: " + child.Attributes["db_id"].Value);
					}
				}
			}
		}
	
	}
	
	void onPlayerDataReceived(PlayerData playerData) {
		print(playerData.ToString());
	}
	
	void onPlayerDataListReceived(List<PlayerData> playerDataList) {
		foreach (PlayerData p in playerDataList) {
			print(p);
		}
	}
	
	void onGiftDataListReceived(List<GiftData> giftDataList) {
		foreach (GiftData g in giftDataList) {
			print(g);	
		}
	}
	
	void onWishlistDataReceived(WishlistData data) {
		print(data);
	}
}
