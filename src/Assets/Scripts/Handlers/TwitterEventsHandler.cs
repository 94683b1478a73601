/*
 * Dispatches Twitter login, post, home-timeline and generic request outcomes through eight events.
 * Each event has an action field, a Register method that replaces any earlier action, an On method
 * that invokes the action only when it is non-null, and a static method that calls that On method
 * on each TwitterEventsHandler in the array returned by U.FindObjectsOfType. A component with no
 * action registered for an event ignores it, so callers can broadcast without knowing who listens.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("FC/Handlers/TwitterEventsHandler")]
public class TwitterEventsHandler : MonoBehaviour
{	
	/// <summary>
	/// Each of the eight fields starts null and holds at most one action, which its Register method
	/// overwrites.
	/// </summary>
	private TwitterLoginAction mTwitterLoginAction = null;
	private TwitterLoginFailedAction mTwitterLoginFailedAction = null;
	
	private TwitterPostAction mTwitterPostAction = null;
	private TwitterPostFailedAction mTwitterPostFailedAction = null;
	
	private TwitterHomeTimelineFailedAction mTwitterHomeTimelineFailedAction = null;
	private TwitterHomeTimelineReceivedAction mTwitterHomeTimelineReceivedAction = null;
	
	private TwitterRequestDidFailEventAction mTwitterRequestDidFailEventAction = null;
	private TwitterRequestDidFinishEventAction mTwitterRequestDidFinishEventAction = null;
	
	#region Twitter Events Actions Registrators
	/// <summary>
	/// Assigning null unregisters, making OnTwitterLogin a no-op for this component.
	/// </summary>
	public void RegisterTwitterLoginAction(TwitterLoginAction pAction) 
	{
		mTwitterLoginAction = pAction;
	}
	
	public void RegisterTwitterLoginFailedAction(TwitterLoginFailedAction pAction) 
	{
		mTwitterLoginFailedAction = pAction;
	}
	
	public void RegisterTwitterPostAction(TwitterPostAction pAction) 
	{
		mTwitterPostAction = pAction;
	}
	
	public void RegisterTwitterPostFailedAction(TwitterPostFailedAction pAction) 
	{
		mTwitterPostFailedAction = pAction;
	}
	
	public void RegisterTwitterHomeTimelineFailedAction(TwitterHomeTimelineFailedAction pAction) 
	{
		mTwitterHomeTimelineFailedAction = pAction;
	}
	
	public void RegisterTwitterHomeTimelineReceivedAction(TwitterHomeTimelineReceivedAction pAction) 
	{
		mTwitterHomeTimelineReceivedAction = pAction;
	}
	
	/// <summary>
	/// The generic request pair is reached through the static TwitterRequestDidFailEvent and
	/// TwitterRequestDidFinishEvent, whose callbacks drop the Event suffix.
	/// </summary>
	public void RegisterTwitterRequestDidFailEventAction(TwitterRequestDidFailEventAction pAction) 
	{
		mTwitterRequestDidFailEventAction = pAction;
	}
	
	public void RegisterTwitterRequestDidFinishEventAction(TwitterRequestDidFinishEventAction pAction) 
	{
		mTwitterRequestDidFinishEventAction = pAction;
	}
	#endregion
		
	#region Twitter Events Callbacks
	public void OnTwitterLogin() 
	{
		if(mTwitterLoginAction != null)
		{
			mTwitterLoginAction();
		}
	}
	
	/// <summary>
	/// pError is passed on as received; only the action is null-checked.
	/// </summary>
	public void OnTwitterLoginFailed(string pError) 
	{
		if(mTwitterLoginFailedAction != null)
		{
			mTwitterLoginFailedAction(pError);
		}
	}
	
	public void OnTwitterPost() 
	{
		if(mTwitterPostAction != null)
		{
			mTwitterPostAction();		
		}
	}
	
	public void OnTwitterPostFailed(string pError) 
	{
		if(mTwitterPostFailedAction != null)
		{
			mTwitterPostFailedAction(pError);		
		}
	}
	
	public void OnTwitterHomeTimelineFailed(string pError) 
	{
		if(mTwitterHomeTimelineFailedAction != null)
		{
			mTwitterHomeTimelineFailedAction(pError);		
		}	
	}
	
	/// <summary>
	/// Hands the same ArrayList instance to the action; no copy is made here.
	/// </summary>
	public void OnTwitterHomeTimelineReceived(ArrayList result) 
	{
		if(mTwitterHomeTimelineReceivedAction != null)
		{
			mTwitterHomeTimelineReceivedAction(result);		
		}	
	}

	public void OnTwitterRequestDidFail(string pError) 
	{
		if(mTwitterRequestDidFailEventAction != null)
		{
			mTwitterRequestDidFailEventAction(pError);		
		}	
	}
	
	/// <summary>
	/// data is typed object; the registered action must know and cast its real type.
	/// </summary>
	public void OnTwitterRequestDidFinish(object data) 
	{
		if(mTwitterRequestDidFinishEventAction != null)
		{
			mTwitterRequestDidFinishEventAction(data);		
		}	
	}
	#endregion
	
	#region Twitter Static Declarations
	/// <summary>
	/// Calls OnTwitterLogin on each element of the returned array in index order; if an action
	/// throws, the loop stops and later handlers miss the event.
	/// </summary>
	public static void TwitterLogin() 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterLogin();
		}
	}
	
	public static void TwitterLoginFailed(string pError) 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterLoginFailed(pError);	
		}
	}
	
	public static void TwitterPost() 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterPost();	
		}
	}
	
	public static void TwitterPostFailed(string pError) 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterPostFailed(pError);	
		}
	}
	
	public static void TwitterHomeTimelineFailed(string pError) 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterHomeTimelineFailed(pError);	
		}	
	}
	
	/// <summary>
	/// All handlers share one result list, so edits by an earlier handler are visible to later
	/// ones.
	/// </summary>
	public static void TwitterHomeTimelineReceived(ArrayList result) 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterHomeTimelineReceived(result);	
		}	
	}
	
	public static void TwitterRequestDidFailEvent(string pError) 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterRequestDidFail(pError);	
		}	
	}
	
	/// <summary>
	/// Same fan-out for finished requests, passing data on by reference to each handler.
	/// </summary>
	public static void TwitterRequestDidFinishEvent(object data) 
	{
		TwitterEventsHandler[] objects = U.FindObjectsOfType<TwitterEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnTwitterRequestDidFinish(data);	
		}		
	}
	#endregion
}
