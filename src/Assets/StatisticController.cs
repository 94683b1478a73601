/*
 * Reports game events (game start, purchases, payments, level ups and room results) to a
 * statistics server as HTTP GET requests. Each public method starts a coroutine, which asks a
 * private builder for the query URL; the builder refreshes the shared fields from player, money
 * and PlayerPrefs state and returns an empty string when the data it needs is missing, in which
 * case nothing is sent. The coroutine waits on WWW and only logs the error or response. Awake
 * keeps the first instance alive across scenes and destroys later ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StatisticController : Singleton<StatisticController>
{
	// Request to the server.
	private int platform = 1, game_money, real_money;
	private int user_level, user_session;
	private string user_id = string.Empty;
	private static bool statStarted = false;
	
	void Awake()
	{
		// statStarted is static, so a duplicate created when a scene loads again finds it true and
		// is destroyed, leaving one object to run the coroutines.
		if (!statStarted)
		{
			DontDestroyOnLoad(gameObject);
			statStarted = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}

			
	private string GetStartStatisticsString()
	{
		if (GS.UserInfo != null)
		{
			platform = FCBinding.GetDeviceType();
			user_id = GS.UDID;
			game_money = Game.getMonetaryManager().TotalSilver;
			real_money = Game.getMonetaryManager().TotalGold;
			user_level = GS.UserInfo.GetLevel();
			// PlayerSession defaults to 1 when the key was never saved.
			user_session = PlayerPrefs.GetInt("PlayerSession",1);
			DateTime current_date = DateTime.Now;
			int year = current_date.Year;
			int month = current_date.Month;
			int day = current_date.Day;
			// Zero-pad month and day so last_login reads year-MM-DD: month 3 becomes "03", while
			// 11 stays "11".
			string month_str = month <10?"0"+month :string.Empty+month ;
			string day_str = day<10?"0"+day : string.Empty+day;
			
			string last_login = year+"-"+month_str+"-"+day_str;
			string requestStr = "http://stats.example/stats/save_info.php?cmd=start_game&platform=" + platform + 
					   "&user_id=" + user_id + "&game_money=" + game_money + "&real_money=" + real_money +
					   "&user_level=" + user_level + "&user_session=" + user_session +
					   "&last_login=" + last_login;
			
			
			return requestStr;				   
		}
		else
		{
			// Without user info the empty string makes _startGameRequest send nothing.
			return string.Empty;
		}
		
	}

	
	// Makes a request to the server - purchase info.
	private string GetPurchasesRequest(string productId, int gamePrice, int realPrice, int[] is_fake)
	{
		if (GS.UserInfo != null)
		{									   
			user_id = GS.UDID;
			user_level = GS.UserInfo.GetLevel();
			user_session = PlayerPrefs.GetInt("PlayerSession",1);
			platform = FCBinding.GetDeviceType();
			
					
			// is_fake must hold at least five values: indexes 0 to 3 go to
			// spend_notfake_real_money, spend_fake_real_money, spend_notfake_game_money and
			// spend_fake_game_money, and index 4 to is_fake; a shorter array throws
			// IndexOutOfRangeException, and a null productId throws on ToString.
			string requestStr = "http://stats.example/stats/save_info.php?cmd=purchases&product_id=" + productId.ToString() + "&game_money=" + gamePrice.ToString() + "&real_money=" + realPrice.ToString() + 
					   "&user_id=" + user_id.ToString() + "&user_level=" + user_level.ToString() + "&user_session=" + user_session.ToString() +
					   "&platform=" + platform.ToString() + "&spend_notfake_real_money=" + is_fake[0].ToString() + "&spend_fake_real_money=" + is_fake[1].ToString() +
					   "&spend_notfake_game_money=" + is_fake[2].ToString() + "&spend_fake_game_money=" + is_fake[3].ToString() + "&is_fake=" + is_fake[4].ToString();
			
			Debug.Log(requestStr);
			return requestStr;				   
		}
		else
		{
			return string.Empty;
		}
	}
	
	
	// Makes a request to the server - payment info.
	private string GetPaymentsRequest(int amount, string product_id, int price, bool is_gold)
	{
		if (GS.UserInfo != null)
		{
			platform = FCBinding.GetDeviceType();
			user_id = GS.UDID;			
			int _is_gold = 0;
			// is_real is 1 for gold and 0 otherwise; this builder sends no level, session or money
			// totals.
			if (is_gold) _is_gold = 1;
			
			string requestStr = "http://stats.example/stats/save_info.php?cmd=payments&amount=" + amount + "&product_id=" + product_id + "&price=" + price + 
					   "&platform=" + platform + "&is_real=" + _is_gold + "&user_id=" + user_id;
			
			Debug.Log(requestStr);
			return requestStr;				   
		}
		else
		{
			return string.Empty;
		}
	}
	
	private string GetLevelUpRequest()
	{
		if (GS.Player != null)
		{
			platform = FCBinding.GetDeviceType();
			user_id = GS.UDID;
			user_level = GS.Player.GetLevel();
			user_session = PlayerPrefs.GetInt("PlayerSession",1);
			game_money = Game.getMonetaryManager().TotalSilver;
			real_money = Game.getMonetaryManager().TotalGold;
			
			string requestStr = "http://stats.example/stats/save_info.php?cmd=new_level&user_id=" + user_id + "&user_level=" + user_level + "&user_session=" +
					   user_session.ToString() + "&game_money=" + game_money.ToString() + "&real_money=" + real_money.ToString() + 
					   "&platform=" + platform.ToString();
			
			Debug.Log(requestStr);
			return requestStr;
		}
		else 
		{
			return string.Empty;
		}
	
	}
	
	private IEnumerator _levelUpRequest()
	{
		string requestString = GetLevelUpRequest();
		if (!string.IsNullOrEmpty(requestString))
		{
			WWW www = new WWW(requestString);
			
			yield return www;
			
			if (www.error != null)
			{
				Debug.Log(www.error);
			}
		}
		
	}
	
	public void LevelUpRequest()
	{
		// The coroutine runs on this object, so it stops if this GameObject is destroyed or
		// deactivated before the reply arrives.
		StartCoroutine(_levelUpRequest());
	}
	
	
	private string GetEndGameRequest(RoomResultInfo roomResultInfo)
	{
		// Both the user info and the result are required; a null result yields an empty string and
		// no request.
		if ((GS.UserInfo != null) && (roomResultInfo != null))
		{
			// The cast truncates toward zero, so 12.9 remaining seconds are sent as 12.
			int time_left = (int)roomResultInfo.remainSeconds;
			string loc_id = roomResultInfo.roomName;
			int is_complete = 0;
			user_id = GS.UDID;
			// is_complete is 1 only for RoomResultState.Success; every other state sends 0.
			if (roomResultInfo.resultState == RoomResultState.Success) is_complete = 1;
			
			string requestString = "http://stats.example/stats/save_info.php?cmd=end_game&loc_id=" + loc_id + "&over_time=" + time_left + "&is_complete=" + 
					   is_complete.ToString() + "&user_id=" + user_id + "&platform=" + FCBinding.GetDeviceType(); 
			
			return requestString;
				
		}
		else
		{
			return string.Empty;
		}
	}
	
	
	
	private IEnumerator _startGameRequest()
	{
		string url = GetStartStatisticsString();
		
		if (!string.IsNullOrEmpty(url))
		{
			WWW www = new WWW(url);
			
			yield return www;
			
			if (www.error != null)
			{
				print("Error: " + www.error);
			}
		}
	}
	
	
	public void StartGameRequest()
	{
		StartCoroutine(_startGameRequest());
	}
	
	
	private IEnumerator _purchaseRequest(string productId, int gamePrice, int realPrice, int[] is_fake)
	{
		string url = GetPurchasesRequest(productId, gamePrice, realPrice, is_fake);
		if (!string.IsNullOrEmpty(url))
		{
			WWW www = new WWW(url);
			
			yield return www;
			
			if (www.error != null)
			{
				print("Error: " + www.error);
			}
			else
			{
				// Only purchase, payment and end-game requests log the response body on success.
				print("Request completed: " + www.text);
			}
		}
	}
	
	
	public void PurchaseRequest(string productId, int gamePrice, int realPrice, int[] is_fake)
	{
		StartCoroutine(_purchaseRequest(productId, gamePrice, realPrice, is_fake));
	}
	
	private IEnumerator _paymentsRequest(int amount, string product_id, int price, bool is_gold)
	{
		string url = GetPaymentsRequest(amount, product_id, price, is_gold);
		if (!string.IsNullOrEmpty(url))
		{
			WWW www = new WWW(url);
			
			yield return www;
			
			if (www.error != null)
			{
				print("Error: " + www.error);
			}
			else
			{
				print("Request completed: " + www.text);
			}
		}
	}
	
	
	public void PaymentsRequest(int amount, string product_id, int price, bool is_gold)
	{
		StartCoroutine(_paymentsRequest(amount, product_id, price, is_gold));
	}
	
	
	private IEnumerator _endGameRequest(RoomResultInfo roomResultInfo)
	{
		string url = GetEndGameRequest(roomResultInfo);
		if (!string.IsNullOrEmpty(url))
		{
			WWW www = new WWW(url);
			
			yield return www;
			
			if (www.error != null)
			{
				print("Error: " + www.error);
			}
			else
			{
				print("Request completed: " + www.text);
			}
		}
	}
	
	
	public void EndGameRequest(RoomResultInfo roomResultInfo)
	{
		StartCoroutine(_endGameRequest(roomResultInfo));
	}

}
