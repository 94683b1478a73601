/*
 * Sends player, gift and wishlist requests to the game server as form posts and routes the answers
 * to scene objects. Each public method builds a form through createForm with an action name and
 * its fields, then starts cor_Post. The write methods pass no callback, so their replies are never
 * read. For reads, cor_Post parses the reply as XML and hands its root to an on...Answer method.
 * That method builds data objects from the child elements and calls every handler component of the
 * matching type that FindObjectsOfType finds. A failed request is only logged and reaches no
 * handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class DbHandler : Singleton<DbHandler>
{
	public void readPlayer(string dbId)
	{
		WWWForm form = createForm("read_player");
		form.AddField("db_id", dbId);
		StartCoroutine(cor_Post(form, onPlayerAnswer));
	}

	/// <summary>
	/// The ids travel as one comma-joined field: ["a","b"] is sent as "a,b", and an empty list
	/// sends an empty string.
	/// </summary>
	public void readPlayers(List<string> fbIds)
	{
		WWWForm form = createForm("read_players");
		form.AddField("fb_ids", string.Join(",", fbIds.ToArray()));
		StartCoroutine(cor_Post(form, onPlayersAnswer));
	}

	/// <summary>
	/// time is sent as the decimal text of the long; the other values use the int overload of
	/// AddField.
	/// </summary>
	public void writePlayer(PlayerData playerData)
	{
		WWWForm form = createForm("write_player");
		form.AddField("db_id", playerData.getDbId());
		form.AddField("fb_id", playerData.getFbId());
		form.AddField("level", playerData.getLevel());
		form.AddField("exp", playerData.getExp());
		form.AddField("silver", playerData.getSilver());
		form.AddField("gold", playerData.getGold());
		form.AddField("time", playerData.getTime().ToString());
		form.AddField("real_silver", playerData.getRealSilver());
		form.AddField("false_silver", playerData.getFalseSilver());
		form.AddField("real_gold", playerData.getRealGold());
		form.AddField("false_gold", playerData.getFalseGold());
		StartCoroutine(cor_Post(form, null));
	}

	public void getGifts(string receiverDbId)
	{
		WWWForm form = createForm("get_gifts");
		form.AddField("receiver", receiverDbId);
		StartCoroutine(cor_Post(form, onGiftsAnswer));
	}

	public void setGift(string senderDbId, string receiverDbId, string itemId, int count)
	{
		WWWForm form = createForm("set_gift");
		form.AddField("sender", senderDbId);
		form.AddField("receiver", receiverDbId);
		form.AddField("item", itemId);
		form.AddField("count", count);
		StartCoroutine(cor_Post(form, null));
	}

	public void getWishList(string dbId)
	{
		WWWForm form = createForm("get_wishlist");
		form.AddField("db_id", dbId);
		StartCoroutine(cor_Post(form, onWishlistAnswer));
	}

	public void setWishList(string dbId, List<string> wishes)
	{
		WWWForm form = createForm("set_wishlist");
		form.AddField("db_id", dbId);
		// The wishes are sent joined with '|': ["w1","w2"] becomes "w1|w2".
		form.AddField("wishes", string.Join("|", wishes.ToArray()));
		StartCoroutine(cor_Post(form, null));
	}

	private WWWForm createForm(string action)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", action);
		return form;
	}

	/// <summary>
	/// Runs one POST and waits for it; on a network error it logs and stops before any parsing. A
	/// null onAnswer skips parsing entirely, so the reply is only loaded as XML when a callback is
	/// given.
	/// </summary>
	private IEnumerator cor_Post(WWWForm form, Action<XmlElement> onAnswer)
	{
		WWW www = new WWW(UrlPath.get_db_handler_path(), form);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("DbHandler: " + www.error);
			yield break;
		}
		if (onAnswer != null)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(www.text);
			onAnswer(doc.DocumentElement);
		}
	}

	/// <summary>
	/// Collects only child elements named player, in document order. Each one needs all eleven
	/// attributes; a missing attribute or a non-numeric value throws and ends the coroutine.
	/// </summary>
	private List<PlayerData> parsePlayers(XmlElement root)
	{
		List<PlayerData> players = new List<PlayerData>();
		foreach (XmlNode node in root.ChildNodes)
		{
			if (node.Name == "player")
			{
				players.Add(new PlayerData(node.Attributes["db_id"].Value, node.Attributes["fb_id"].Value,
					intAttr(node, "level"), intAttr(node, "exp"), intAttr(node, "silver"), intAttr(node, "gold"),
					long.Parse(node.Attributes["time"].Value), intAttr(node, "real_silver"), intAttr(node, "false_silver"),
					intAttr(node, "real_gold"), intAttr(node, "false_gold")));
			}
		}
		return players;
	}

	private int intAttr(XmlNode node, string name)
	{
		return int.Parse(node.Attributes[name].Value);
	}

	/// <summary>
	/// Only the first player element is passed on and any others are dropped. An answer with no
	/// player element is logged instead of reaching handlers.
	/// </summary>
	private void onPlayerAnswer(XmlElement root)
	{
		List<PlayerData> players = parsePlayers(root);
		if (players.Count == 0)
		{
			Debug.LogError("DbHandler: no player in answer: " + root.OuterXml);
			return;
		}
		foreach (PlayerDataReceivedHandler h in FindObjectsOfType<PlayerDataReceivedHandler>())
		{
			h.OnPlayerDataReceived(players[0]);
		}
	}

	/// <summary>
	/// Unlike onPlayerAnswer, an empty list is still delivered to every handler.
	/// </summary>
	private void onPlayersAnswer(XmlElement root)
	{
		List<PlayerData> players = parsePlayers(root);
		foreach (PlayerDataListReceivedHandler h in FindObjectsOfType<PlayerDataListReceivedHandler>())
		{
			h.OnPlayerDataListReceived(players);
		}
	}

	private void onGiftsAnswer(XmlElement root)
	{
		List<GiftData> gifts = new List<GiftData>();
		foreach (XmlNode node in root.ChildNodes)
		{
			if (node.Name == "gift")
			{
				gifts.Add(new GiftData(node.Attributes["sender"].Value, node.Attributes["receiver"].Value,
					node.Attributes["item"].Value, intAttr(node, "count")));
			}
		}
		foreach (GiftDataListReceivedHandler h in FindObjectsOfType<GiftDataListReceivedHandler>())
		{
			h.OnGiftDataListReceived(gifts);
		}
	}

	private void onWishlistAnswer(XmlElement root)
	{
		List<string> wishes = new List<string>();
		foreach (XmlNode node in root.ChildNodes)
		{
			if (node.Name == "wish")
			{
				wishes.Add(node.Attributes["id"].Value);
			}
		}
		// The db_id comes from an attribute on the answer's root element, not from the request.
		// The wish ids keep their answer order.
		WishlistData data = new WishlistData(root.Attributes["db_id"].Value, wishes);
		foreach (WishlistReceivedHandler h in FindObjectsOfType<WishlistReceivedHandler>())
		{
			h.OnWishlistReceived(data);
		}
	}
}
