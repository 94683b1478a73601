/*
 * Keeps a single loading-screen object through static calls. Show instantiates the "LoadingScreen"
 * prefab only if none exists. SetProgress and Increment pass values to its LoadingScreen
 * component, and Hide destroys it. Each call does nothing when the screen's state makes it
 * pointless.
 */
using UnityEngine;

public class LoadingScreenController : MonoBehaviour
{
	private static LoadingScreenController _inst;
	private static GameObject goInst;
	private static bool started = false;
    public static LoadingScreenController Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<LoadingScreenController>();
            }
            return _inst;
        }
    }
	
	private void Start()
	{
		// The static flag survives scene loads, so only the first instance persists and later
		// copies destroy themselves.
		if (!started)
		{
			started = true;
			DontDestroyOnLoad(gameObject);
		}
		else 
		{
			Destroy(gameObject);
		}
	}
	
	public static void Show()
	{
		if (!goInst)
		{
			GameObject prefab = Resources.Load("LoadingScreen", typeof(GameObject)) as GameObject;
			goInst = Instantiate(prefab, new Vector3(0, 0, -490), Quaternion.identity) as GameObject;
		}
	}	
	
	public static void Hide()
	{
		if (goInst)
		{
			Destroy(goInst);
			goInst = null;
		}
	}
	
	public static bool LoadingScreenExist()
	{
		if (goInst)
		{
			return true;
		}
		
		return false;
	}
	
	public static void SetProgress(int per)
	{
		if (goInst)
		{
			LoadingScreen ls = goInst.GetComponent<LoadingScreen>();
			if (ls)
			{
				ls.SetProgress(per);
			}
		}
	}
		
	public static void Increment()
	{
		if (goInst)
		{
			LoadingScreen ls = goInst.GetComponent<LoadingScreen>();
			if (ls)
			{
				ls.Increment();
			}
		}		
	}	
	
	public static bool ExistScreen()
	{
		// Unity's overloaded equality treats a destroyed object as null, so this agrees with
		// LoadingScreenExist.
		return goInst != null;
	}
}
