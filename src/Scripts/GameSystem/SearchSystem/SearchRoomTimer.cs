/*
 * Counts down a search round and shows the time left as two two-digit fields joined by a colon.
 * StartTimer must run first, since it fetches the SpriteText that the effect methods recolor.
 * Update advances only while the timer is started and U.WindowStackIsEmpty holds; each frame it
 * either counts down, scaled by a multiplier, or counts a pause. A multiplier or pause starts only
 * from Normal, turns the text red, and returns to Normal with the original color when its interval
 * ends. Reaching zero stops the timer and calls OnSearchTimerCompleted on each
 * SearchTimerCompletedHandler found.
 */
using UnityEngine;

[AddComponentMenu("MysteryManor/SearchSystem/Search Timer")]
public class SearchRoomTimer : Singleton<SearchRoomTimer> 
{
	//текущий размер интервала таймера
	private float mTimerInterval = 0.0f;
	//запущен ли таймер
	private bool mTimerStarted = false;

	/// <summary>
	/// Copy of U.WindowStackIsEmpty, refreshed at the start of each Update. While it is false
	/// nothing advances, not even effect or pause intervals.
	/// </summary>
	private bool mWindowStackEmpty = true;

	//таймер для постоянного увеличения времени
	private float mConstTimer = 0.0f;
	//множитель для изменения скорости работы таймер
	private float mTimerMultiplier = 1.0f;

	//разрешена ли смена множителя
	private bool mChangeKoefEnabled = false;
	//таймер для отсчета сколько времени идет смена множителя
	private float mChangeKoefTimer = 0.0f;

	/// <summary>
	/// Seconds left, counted down from mTimerInterval and read by Timer, GetRemainSeconds and
	/// SearchTime.
	/// </summary>
	private float mBaseTimer = 0.0f;

	//интервал отсчета смены множителя
	private float mKoefChangeInterval = 0.0f;

	private bool mPausedTimerEnabled = false;
	//таймер для временной остановки таймера
	private float mPauseTimer = 0.0f;
	//интервал остановки таймера
	private float mPauseIntreval = 0.0f;

	private TimerEffect mCurrentTimerEffect = TimerEffect.Normal;

	private SpriteText mSpriteText;
	private Color mBaseColor;

	public enum TimerEffect
	{
		ChangeTimeKoef = 0,
		PauseTimer = 1,
		Normal = 2,
		Disabled = 3
	}

	private bool mProjectorEffectEnabled = false;
	private float mProjectorTimer = 0.0f;
	private float mProjectorEffectTime = 0.0f;

	public TimerEffect CurrentEffect
	{
		get
		{
			return mCurrentTimerEffect;
		}
	}

	public float Interval
	{
		get
		{
			return mTimerInterval;
		}
	}

	/// <summary>
	/// Projector time advances only during the unpaused countdown and is scaled by the multiplier;
	/// calling this again restarts it. LightSpot gets SetLargeSize now and SetNormalSize when the
	/// time is up.
	/// </summary>
	public void SetProjectorEffect(float time)
	{
		mProjectorEffectEnabled = true;
		mProjectorTimer = 0.0f;
		mProjectorEffectTime = time;

		if (LightSpot.GetSingleton(false))
		{
			LightSpot.GetSingleton(false).SetLargeSize();
		}
	}
	/// <summary>
	/// Запустить таймер на указанное время
	/// </summary>
	public void StartTimer(float pTimerInterval)
	{
		mTimerInterval = pTimerInterval;

		mChangeKoefTimer = 0.0f;

		mBaseTimer = mTimerInterval;

		mTimerStarted = true;

		// The SpriteText is fetched here, so SetMultiplier and SetPause need StartTimer to have
		// run. The color read here is the one restored after each effect.
		mSpriteText = GetComponent<SpriteText>();
		mBaseColor = mSpriteText.Color;

		UpdateText(Mathf.CeilToInt(mTimerInterval));

		mCurrentTimerEffect = TimerEffect.Normal;
	}

	/// <summary>
	/// For example, multValue 2 with pInterval 5 removes 10 timer seconds over 5 real seconds,
	/// after which the multiplier goes back to 1.
	/// </summary>
	public void SetMultiplier(float multValue, float pInterval)
	{
		if (mCurrentTimerEffect == TimerEffect.Normal)
		{
			mTimerMultiplier = multValue;
			mChangeKoefTimer = 0.0f;
			mKoefChangeInterval = pInterval;
			mChangeKoefEnabled = true;
			mCurrentTimerEffect = TimerEffect.ChangeTimeKoef;
			mSpriteText.SetColor(Color.red);
		}
	}

	/// <summary>
	/// The pause interval is counted with plain Time.deltaTime, and the countdown and projector
	/// time stand still until it ends.
	/// </summary>
	public void SetPause(float pPauseInterval)
	{
		if (mCurrentTimerEffect == TimerEffect.Normal)
		{
			mCurrentTimerEffect = TimerEffect.PauseTimer;
			mPauseIntreval = pPauseInterval;
			mPauseTimer = 0.0f;
			mPausedTimerEnabled = true;
			mSpriteText.SetColor(Color.red);
		}
	}

	public bool TimerEnabled()
	{
		return mTimerStarted && !(mCurrentTimerEffect == TimerEffect.Disabled);
	}

	public void DisableTimer()
	{
		mTimerStarted = false;

		mCurrentTimerEffect = TimerEffect.Disabled;
	}

	public void EnableTimer()
	{
		mTimerStarted = true;

		mCurrentTimerEffect = TimerEffect.Normal;
	}

	private void Update()
	{
		if ( U.WindowStackIsEmpty && !mWindowStackEmpty)
		{
			mWindowStackEmpty = true;
		}
		else if (!U.WindowStackIsEmpty && mWindowStackEmpty)
		{
			mWindowStackEmpty = false;
		}

		
		if (mWindowStackEmpty && mTimerStarted)
		{
			mConstTimer += Time.deltaTime;

			if (mChangeKoefEnabled)
			{
				mChangeKoefTimer += Time.deltaTime;

				if (mChangeKoefTimer >= mKoefChangeInterval)
				{
					mTimerMultiplier = 1;
					mChangeKoefEnabled = false;
					mCurrentTimerEffect = TimerEffect.Normal;

					mSpriteText.SetColor(mBaseColor);
				}
			}

			if (!mPausedTimerEnabled)
			{
				var lastFl = Mathf.CeilToInt(mBaseTimer);
				mBaseTimer -= Time.deltaTime * mTimerMultiplier;
				// The text is redrawn when the rounded-up second changes by one. For example,
				// 10.02 to 9.98 goes from 11 to 10 and shows 10.
				var curntFl = Mathf.CeilToInt(mBaseTimer);

				if (System.Math.Abs(lastFl - curntFl) == 1)
				{
					UpdateText(curntFl);
				}

				if (mProjectorEffectEnabled)
				{
					mProjectorTimer += Time.deltaTime * mTimerMultiplier;

					if (mProjectorTimer >= mProjectorEffectTime)
					{
						if (LightSpot.GetSingleton(false))
						{
							LightSpot.GetSingleton(false).SetNormalSize();
						}
						mProjectorEffectEnabled = false;
					}
				}
				
				// This is checked only in the countdown branch, so completion can't fire during a
				// pause. mTimerStarted is cleared first, so the handlers run once.
				if (mBaseTimer <= 0.0f)
				{
					mTimerStarted = false;
					
					OnTimerCompleted();
				}
			}
			else
			{
				mPauseTimer += Time.deltaTime;

				if (mPauseTimer >= mPauseIntreval)
				{
					mPausedTimerEnabled = false;
					mCurrentTimerEffect = TimerEffect.Normal;

					mSpriteText.SetColor(mBaseColor);
				}
			}
		}
	}

	private void OnTimerCompleted()
	{
		var objArray = U.FindObjectsOfType<SearchTimerCompletedHandler>();
		
		for (int i = 0; i < objArray.Length; i++)
		{
			objArray[i].OnSearchTimerCompleted();
		}
	}

	private void UpdateText(int seconds)
	{
		// Fields 1 and 2 of the U.SEC2HMS result are shown; field 0 isn't used.
		var date = U.SEC2HMS(seconds);

		var min = U.FormatIntegerIntoTwoDigit(date[1]);
		var sec = U.FormatIntegerIntoTwoDigit(date[2]);
		
		var str = min + ":" + sec;
		
		mSpriteText.Text = str;
	}

	public float Timer
	{
		get
		{
			return mBaseTimer;
		}
	}

	public float SearchTime
	{
		get
		{
			// For example, an interval of 120 with 45 left gives 75; time removed under a
			// multiplier counts in full.
			return mTimerInterval - mBaseTimer;
		}
	}

	public float GetRemainSeconds()
	{
		return Timer;
	}
}
