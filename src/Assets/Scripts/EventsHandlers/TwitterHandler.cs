/*
 * Keeps a single persistent TwitterHandler across scene loads and initialises the Twitter binding
 * from the first instance only; later copies destroy their own GameObject.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

[RequireComponent(typeof(TwitterEventsHandler))]
[AddComponentMenu("FC/Controllers/TwitterHandler")]
public class TwitterHandler : Singleton<TwitterHandler>
{
    static private bool mStarted = false;

    void Awake () 
    {
        if(!mStarted)
        {
            mStarted = true;
            // Execute on start
            DontDestroyOnLoad(gameObject);
            TwitterBinding.init("YOUR_TWITTER_CONSUMER_KEY","YOUR_TWITTER_CONSUMER_SECRET");
        }
        else
        {
            Destroy(gameObject);
            return;
        }    
    }
    
}
