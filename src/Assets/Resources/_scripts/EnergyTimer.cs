/*
 * Shows a countdown to the next energy point and grants energy when it runs out. Once the player
 * is received, it first credits energy for the time since the last access. A coroutine then ticks
 * once per bonus-scaled second, adds one energy for each full cycle and writes the remaining time
 * as m:ss.
 */
using System.Collections;
using UnityEngine;

public class EnergyTimer : MonoBehaviour {
	[HideInInspector]
	private int timerSeconds = GS.TIMER_SECONDS;
	private bool started = false;
	private int currentTimer;
	private SpriteText timerText;
	private static EnergyTimer _inst;
	
	public int GetTimerSeconds() { return timerSeconds; }
	
	void OnEnable() 
	{
		if (started)
		{
			StopCoroutine("Process");
			StartCoroutine(Process());
		}
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	void Start () 
	{
		GetComponent<PlayerReceivedHandler>().RegisterAction(new PlayerReceivedAction(()=>
		{
			StartTimer();
		}));
	}
	
	public void StartTimer()
	{
		if (started)
			return;
		
		if(GS.UserInfo != null)			
		{
			if(GS.UserInfo.LastAccess == 0)
			{
				currentTimer = timerSeconds;
				timerText = GetComponent<SpriteText>();
				StartCoroutine(Process());
			}
			else
			{
				// Offline catch-up: with 1000 s passed at 240 s per point, 4 energy are added and
				// the countdown starts at 240 - 1000 % 240 = 200.
				int passedTime = (int)(GS.UserInfo.CurTime - GS.UserInfo.LastAccess);
				
				int countOfEnergy = passedTime / timerSeconds;
				
				GS.Player.AddEnergy(countOfEnergy);
				
				currentTimer = timerSeconds - passedTime % timerSeconds;
				
				timerText = GetComponent<SpriteText>();
				
				StartCoroutine(Process());
			}
			
			started = true;
		}
	}
	
	/// <summary>
	/// Процесс таймера, который добавляет энергию игроку.
	/// </summary>
	/// <returns>
	/// The process.
	/// </returns>
	private IEnumerator Process()
	{
		while(true)
		{	
			float baseWaitTime = 1.0f;
			// The energy bonus multiplier scales the wait between ticks, so a multiplier of 0.5
			// makes each tick last half a second.
			UpdateTimerSpeedWithBonuses(ref baseWaitTime);
			yield return new WaitForSeconds(baseWaitTime);

			currentTimer--;
						
			// The reset happens only below zero, so each cycle shows 0:00 for one tick before
			// restarting.
			if(currentTimer < 0)
			{
				currentTimer = timerSeconds;
				GS.Player.AddEnergy(1);
			}
			
			// The countdown never exceeds 240 s, so minutes fit in one digit and always get a
			// single leading zero.
			int minutes  = currentTimer / 60;	
			string minStr = "0" + minutes.ToString();
					
			int secunds = currentTimer % 60;
			string secStr = string.Empty;
			if(secunds.ToString().Length == 1)
				secStr = "0" + secunds.ToString();
			else
				secStr = secunds.ToString();
			
			timerText.Text = minStr + ":" + secStr;
		}
	}
	
	public void UpdateTimerSpeedWithBonuses(ref float baseValue)
	{
		if (GS.existPlayer())
		{
			baseValue *= GamePlay.getBonusEnergyTimerMultiplier();
		}
	}
	
	public static EnergyTimer Instance
	{
		get
		{
			if (!_inst)
				_inst = GS.FindObj<EnergyTimer>();
			return _inst;
		}
	}
}
