/*
 * Plays one-shot game sound effects through a single AudioSource that persists across scene loads.
 * The first instance to run Start marks itself with a static flag, survives loading and takes the
 * AudioSource on its GameObject, while any later copy destroys itself. Other code reaches it
 * through Instance and calls one method per game event, and each method plays its clip only while
 * the static soundEnabled flag is true.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	
	private static SoundController _inst;
	
	public 	AudioClip 	buyEnergyClip;
	public 	AudioClip 	buttonSound1;
	public 	AudioClip 	slidingClip1;
	public 	AudioClip 	effect1Clip;
	public 	AudioClip	clickSound;
	
	// Clips for game sounds
	public 	AudioClip	S002openCloseWindowSound;
	public 	AudioClip	S003foundSearchObject;
	public 	AudioClip	S004levelUp;
	public 	AudioClip	S005takeEnergy;
	public 	AudioClip	S006takeMoney;
	public 	AudioClip	S007takeExp;
	public 	AudioClip	S008roomSuccess;
	public 	AudioClip	S009roomFail;
	public 	AudioClip	S013buyItem;
	public 	AudioClip	S014useBonus;
	public 	AudioClip	S015useTool;
	public 	AudioClip	S016explodeNeighboors;
	public 	AudioClip	S017electricalCross;
	public 	AudioClip	S018explodeAllOnField;
	public 	AudioClip	S019moveObjectsOnField;
	public 	AudioClip	S020removeChainOfObjects;
	
	/// <summary>
	/// Assigned only in Start of the surviving instance; every play method calls PlayOneShot on it,
	/// so they all depend on Start having run first.
	/// </summary>
	AudioSource 	currentSource;
	
	public static SoundController Instance {
		get { 
			// Unity's overloaded bool test treats a destroyed object as missing, so a cached
			// reference to a destroyed copy triggers the GS.FindObj lookup again and the result is
			// cached.
			if (!_inst)
			{
				_inst = GS.FindObj<SoundController>();
			}
			return _inst;
		}
	
	}
	
	/// <summary>
	/// Starts false, so every method here stays silent until other code sets it to true; being
	/// static, it is shared by all instances.
	/// </summary>
	public static bool soundEnabled = false;
	/// <summary>
	/// Static, so it outlives scene loads: the first object to run Start sees false and keeps
	/// itself, and copies from later scene loads see true and destroy themselves.
	/// </summary>
	private static bool started = false;
	
	void Start()
	{
		if (!started)
		{
			started = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			// Return before reading the AudioSource so the copy being destroyed never sets
			// currentSource.
			return;
		}
		
		currentSource = GetComponent<AudioSource>();
		
	}
	
	public void ExplodeNeighboors()
	{
		// The methods for the S-prefixed clips also test the clip, so an unassigned clip is
		// skipped rather than passed to PlayOneShot.
		if((soundEnabled) && (S016explodeNeighboors))
		{
			currentSource.PlayOneShot(S016explodeNeighboors);
		}
	}
	
	public void ElectricalCross()
	{
		if((soundEnabled) && (S017electricalCross))
		{
			currentSource.PlayOneShot(S017electricalCross);
		}
	}
	
	public void ExplodeAllOnField()
	{
		if((soundEnabled) && (S018explodeAllOnField))
		{
			currentSource.PlayOneShot(S018explodeAllOnField);
		}
	}
	
	public void DropObjectsOnField()
	{
		if((soundEnabled) && (S019moveObjectsOnField))
		{
			currentSource.PlayOneShot(S019moveObjectsOnField);
		}
	}
	
	public void RemoveChain()
	{
		if((soundEnabled) && (S020removeChainOfObjects))
		{
			print("Use remove chain sound");
			currentSource.PlayOneShot(S020removeChainOfObjects);
		}
	}
	
	public void PlayBuyEnergyClip()
	{
		if (soundEnabled)
		{
			// Here and in the next four methods only the flag is checked; the clip field is passed
			// to PlayOneShot as it stands.
			currentSource.PlayOneShot(buyEnergyClip);
		}
	}
	
	public void PlayButtonSound1()
	{
		if (soundEnabled)
		{
			currentSource.PlayOneShot(buttonSound1);
		}
	}
	
	public void PlaySlidingSound1()
	{
		if (soundEnabled)
		{
			currentSource.PlayOneShot(slidingClip1);
		}
	}
	
	public void PlayEffect1Sound()
	{
		if (soundEnabled)
		{
			currentSource.PlayOneShot(effect1Clip);
		}
	}
		
	public void PlayClickSound()
	{
		// Logs on every call, even with sound disabled, because the print comes before the flag
		// check.
		print("click sound playing");
		if (soundEnabled)
		{
			currentSource.PlayOneShot(clickSound);
		} 
	}
	
	public void OpenCloseWindow()
	{
		
		if ((soundEnabled) && (S002openCloseWindowSound))
		{
			currentSource.PlayOneShot(S002openCloseWindowSound);
		}
	}
	public void FoundSearchObject()
	{
		
		if ((soundEnabled) && (S003foundSearchObject))
		{
			currentSource.PlayOneShot(S003foundSearchObject);
		}
	}
	public void LevelUp()
	{
		
		if ((soundEnabled) && (S004levelUp))
		{
			currentSource.PlayOneShot(S004levelUp);
		}
	}
	public void TakeEnergy()
	{
		
		if ((soundEnabled) && (S005takeEnergy))
		{
			currentSource.PlayOneShot(S005takeEnergy);
		}
	}
	public void TakeMoney()
	{
		
		if ((soundEnabled) && (S006takeMoney))
		{
			currentSource.PlayOneShot(S006takeMoney);
		}
	}
	
	public void TakeExp()
	{
		
		if ((soundEnabled) && (S007takeExp))
		{
			currentSource.PlayOneShot(S007takeExp);
		}
	}
	
	public void RoomSuccess()
	{
		
		if ((soundEnabled) && (S008roomSuccess))
		{
			currentSource.PlayOneShot(S008roomSuccess);
		}
	}
	
	public void RoomFail()
	{
		
		if ((soundEnabled) && (S009roomFail))
		{
			currentSource.PlayOneShot(S009roomFail);
		}
	}
	
	public void BuyItem()
	{
		
		if ((soundEnabled) && (S013buyItem))
		{
			print("buy item playing");
			currentSource.PlayOneShot(S013buyItem);
		}
	}
	
	public void UseBonus()
	{
		
		if ((soundEnabled) && (S014useBonus))
		{
			print("use bonus sound");
			currentSource.PlayOneShot(S014useBonus);
		}
	}
	
	public void UseTool()
	{
		
		if ((soundEnabled) && (S015useTool))
		{
			print("use tool sound");
			currentSource.PlayOneShot(S015useTool);
		}
	}

}
