/*
 * Fetches the bank product list from the game server and keeps it for lookups by id.
 * RequestGameInfo starts a coroutine that posts a read_game_info form and parses the XML answer
 * into BankProduct objects. It then replaces the stored list and calls OnDbGameInfoReaded on each
 * active DbGameInfoReadedHandler found in the scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class DBGameInfoController : Singleton<DBGameInfoController>
{
	/// <summary>
	/// Empty until the first successful request, so GetBankProduct returns null for every id before
	/// then.
	/// </summary>
	private List<BankProduct> mBankProducts = new List<BankProduct>();

	public void RequestGameInfo()
	{
		StartCoroutine(cor_RequestGameInfo());
	}

	public BankProduct GetBankProduct(string productId)
	{
		foreach (BankProduct product in mBankProducts)
		{
			if (product.ProductId == productId)
			{
				return product;
			}
		}
		return null;
	}

	private IEnumerator cor_RequestGameInfo()
	{
		WWWForm form = new WWWForm();
		form.AddField("action", "read_game_info");
		WWW www = new WWW(UrlPath.get_db_handler_path(), form);
		yield return www;
		if (www.error != null)
		{
			Debug.LogError("DBGameInfoController: " + www.error);
			yield break;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(www.text);
		List<BankProduct> products = new List<BankProduct>();
		foreach (XmlNode node in doc.DocumentElement.ChildNodes)
		{
			if (node.Name == "bank_product")
			{
				products.Add(new BankProduct(node.Attributes["id"].Value,
					(InventoryObjectInfo.ConsumableMoneyType)Enum.Parse(typeof(InventoryObjectInfo.ConsumableMoneyType), node.Attributes["type"].Value),
					int.Parse(node.Attributes["count"].Value),
					float.Parse(node.Attributes["price"].Value, CultureInfo.InvariantCulture),
					bool.Parse(node.Attributes["is_stock"].Value)));
			}
		}
		// The list is assigned only after every node has parsed. A missing attribute or a bad
		// number throws and ends the coroutine, which keeps the previous list and notifies no
		// handler.
		mBankProducts = products;

		foreach (DbGameInfoReadedHandler h in FindObjectsOfType<DbGameInfoReadedHandler>())
		{
			h.OnDbGameInfoReaded();
		}
	}
}
