/*
 * Plays background music by scene through one persistent instance. Scenes named "MainRoom" or
 * "MainRoomHD" get the main-room clip and every other scene gets the search-room clip, looping at
 * full volume. When the static musicEnabled flag is off, any playing clip is stopped instead.
 * UpdateMusic runs on start, on each scene load and when the settings toggle changes the flag.
 */
using UnityEngine;

/// <summary>
/// Специальный класс, который проигрывает фоновую музыку в зависимости от загруженной сцены
/// </summary>
public class MusicController : MonoBehaviour
{
    private static bool started = false;
	private static MusicController _inst; // Static singleton property 
	public static bool musicEnabled;
	private AudioSource source;
	
    public AudioClip mainRoomClip;
    public AudioClip searchRoomClip;

    public static MusicController Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<MusicController>();
            }
            return _inst;
        }
    }
	
	void Start()
	{
		if(!started)
		{
			started = true;
			DontDestroyOnLoad(gameObject);
			source = GetComponent<AudioSource>();
			// Runs the scene-load handler once by hand so the first scene also gets its music.
			OnLevelWasLoaded(0);
		}
		else 
		{
			Destroy(gameObject);		
		}
	}

	void OnLevelWasLoaded(int lvl)
	{
		UpdateMusic();
	}

	public void UpdateMusic()
	{
		if (musicEnabled)
		{
			if (!source)
			{
				source = GetComponent<AudioSource>();
			}		
			if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
			{
				source.volume = 1f;
				source.loop = true;
				source.clip = mainRoomClip;
				source.Play();
			}
			else
			{
				source.volume = 1f;
				source.loop = true;
				source.clip = searchRoomClip;
				source.Play();
			}
		}
		else
		{
			if (!source)
			{
				source = GetComponent<AudioSource>();
			}		

			if (source != null && source.isPlaying)
			{
				source.Stop();
			}
		}
	}
  
    void Update()
    {

    }
}
