/*
 * Relays social-login, session, profile, post, friend, dialog and custom-request outcomes from
 * static entry points to per-component callbacks. Each of the seventeen events has one action
 * field, a Register method that stores it, an instance On method that invokes it when set, and a
 * static method that calls that On method on every element of the array U.FindObjectsOfType
 * returns for this type. Registering replaces any earlier action, so a component holds at most one
 * listener per event. A component with nothing registered for an event ignores it.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("FC/Handlers/FacebookEventsHandler")]
public class FacebookEventsHandler : MonoBehaviour
{	
	/// <summary>
	/// Each action starts null and is overwritten, not combined, by its Register method; the
	/// matching On method checks it for null before invoking it.
	/// </summary>
	private FacebookLoginAction mFacebookLoginAction = null;
	private FacebookLoginFailedAction mFacebookLoginFailedAction = null;
	private FacebookDidLogoutEventAction mFacebookDidLogoutEventAction = null;
	private FacebookDidExtendTokenEventAction mFacebookDidExtendTokenEventAction = null;
	private FacebookSessionInvalidatedEventAction mFacebookSessionInvalidatedEventAction = null;
	
	/// <summary>
	/// Set by RegisterFacebookReceivedUserNameHandler and RegisterUserNameRequestFailedHandler; the
	/// static FacebookReceivedUserName and FacebookRequestUserNameFailed reach them through
	/// OnFacebookReceivedUserName and OnUserNameRequestFailed.
	/// </summary>
	private FacebookReceivedUserNameAction mFacebookReceivedUserNameAction = null;
	private FacebookUserNameRequestFailedAction mFacebookUserNameRequestFailedAction = null;

	private	FacebookPostAction mFacebookPostAction	= null;
	private	FacebookPostFailedAction mFacebookPostFailedAction = null;

	private FacebookReceivedFriendsAction mFacebookReceivedFriendsAction = null;
	private FacebookFriendRequestFailed  mFacebookFriendRequestFailedAction = null;

	private FacebookDialogCompletedAction mFacebookDialogCompletedAction = null;
	private FacebookDialogCompletedWithUrlAction mFacebookDialogCompletedWithUrlAction = null;
	
	/// <summary>
	/// Custom-request results arrive typed as object, so the action stored here must cast data
	/// itself.
	/// </summary>
	private FacebookReceivedCustomRequestAction mFacebookReceivedCustomRequestAction = null;
	private FacebookCustomRequestFailedAction mFacebookCustomRequestFailedAction = null;

	/// <summary>
	/// Filled by RegisterFacebookDialogDidNotCompleted and RegisterFacebookDialogFailedAction, the
	/// two registrators placed first in the region.
	/// </summary>
	private FacebookDialogDidNotCompletedAction mFacebookDialogDidNotCompleted = null;
	private FacebookDialogFailedAction mFacebookDialogFailedAction = null;

	#region Facebook Events Actions Registrators
	/// <summary>
	/// Passing null clears the action, after which OnFacebookDialogFailed does nothing for this
	/// component.
	/// </summary>
	public void RegisterFacebookDialogFailedAction(FacebookDialogFailedAction pAction) 
	{
		mFacebookDialogFailedAction = pAction;
	}
	
	public void RegisterFacebookDialogDidNotCompleted(FacebookDialogDidNotCompletedAction pAction) 
	{
		mFacebookDialogDidNotCompleted = pAction;
	}

	/// <summary>
	/// Assigns rather than adds, so a second registration drops the first; listeners that must all
	/// hear a login need separate components or one combined delegate.
	/// </summary>
	public void RegisterFacebookLoginHandler(FacebookLoginAction pAction) 
	{
		mFacebookLoginAction = pAction;
	}

	public void RegisterFacebookLoginFailedHandler(FacebookLoginFailedAction pAction) 
	{
		mFacebookLoginFailedAction = pAction;
	}
	
	public void RegisterFacebookDidLogoutHandler(FacebookDidLogoutEventAction pAction) 
	{
		mFacebookDidLogoutEventAction = pAction;
	}
	
	/// <summary>
	/// The stored action receives the DateTime each broadcast passes on; registering null stops
	/// this component reacting to token extensions.
	/// </summary>
	public void RegisterFacebookDidExtendTokenEventHandler(FacebookDidExtendTokenEventAction pAction) 
	{
		mFacebookDidExtendTokenEventAction = pAction;
	}
	
	/// <summary>
	/// Unlike most registrators this name has no Facebook prefix; its event arrives through the
	/// static FacebookSessionInvalidatedEvent and OnSessionInvalidated.
	/// </summary>
	public void RegisterSessionInvalidatedHandler(FacebookSessionInvalidatedEventAction pAction) 
	{
		mFacebookSessionInvalidatedEventAction = pAction;
	}

	public void RegisterFacebookReceivedUserNameHandler(FacebookReceivedUserNameAction pAction) 
	{
		mFacebookReceivedUserNameAction = pAction;
	}
	
	public void RegisterUserNameRequestFailedHandler(FacebookUserNameRequestFailedAction pAction) 
	{
		mFacebookUserNameRequestFailedAction = pAction;
	}

	public void RegisterFacebookPostHandler(FacebookPostAction pAction) 
	{
		mFacebookPostAction = pAction;
	}

	public void RegisterFacebookPostFailedHandler(FacebookPostFailedAction pAction) 
	{
		mFacebookPostFailedAction = pAction;
	}

	/// <summary>
	/// The friends action receives the ArrayList exactly as the static FacebookReceivedFriends was
	/// given it.
	/// </summary>
	public void RegisterFacebookReceivedFriendsHandler(FacebookReceivedFriendsAction pAction) 
	{
		mFacebookReceivedFriendsAction = pAction;
	}

	public void RegisterFacebookFriendRequestFailedHandler(FacebookFriendRequestFailed pAction) 
	{
		mFacebookFriendRequestFailedAction = pAction;
	}

	public void RegisterFacebookDialogCompletedHandler(FacebookDialogCompletedAction pAction) 
	{
		mFacebookDialogCompletedAction = pAction;
	}
	
	public void RegisterFacebookDialogCompletedWithUrlHandler(FacebookDialogCompletedWithUrlAction pAction) 
	{
		mFacebookDialogCompletedWithUrlAction = pAction;
	}
	
	public void RegisterFacebookReceivedCustomRequestHandler(FacebookReceivedCustomRequestAction pAction) 
	{
		mFacebookReceivedCustomRequestAction = pAction;
	}
	
	public void RegisterFacebookCustomRequestFailedHandler(FacebookCustomRequestFailedAction pAction) 
	{
		mFacebookCustomRequestFailedAction = pAction;
	}
	#endregion
		
	#region Facebook Events Callbacks
	/// <summary>
	/// Affects only this component; the static FacebookLogin is what reaches every handler.
	/// </summary>
	public void OnFacebookLogin() 
	{
		if(mFacebookLoginAction != null)
		{
			mFacebookLoginAction();
		}
	}
	
	/// <summary>
	/// The error string is passed on as received, null or empty included, since only the action is
	/// checked.
	/// </summary>
	public void OnFacebookLoginFailed(string pError) 
	{
		if(mFacebookLoginFailedAction != null)
		{
			mFacebookLoginFailedAction(pError);
		}
	}

	public void OnFacebookDidLogout() 
	{
		if(mFacebookDidLogoutEventAction != null)
		{
			mFacebookDidLogoutEventAction();	
		}
	}
	
	/// <summary>
	/// newExpire is forwarded unchanged; nothing here compares it with the current time.
	/// </summary>
	public void OnFacebookDidExtendTokenEvent(DateTime newExpire)
	{
		if(mFacebookDidExtendTokenEventAction != null)
		{
			mFacebookDidExtendTokenEventAction(newExpire);	
		}
	}
	
	public void OnSessionInvalidated() 
	{
		if(mFacebookSessionInvalidatedEventAction != null)
		{
			mFacebookSessionInvalidatedEventAction();	
		}
	}

	public void OnFacebookReceivedUserName(string pUserName) 
	{
		if(mFacebookReceivedUserNameAction != null)
		{
			mFacebookReceivedUserNameAction(pUserName);	
		}
	}
	
	public void OnUserNameRequestFailed(string pError) 
	{
		if(mFacebookUserNameRequestFailedAction != null)
		{
			mFacebookUserNameRequestFailedAction(pError);
		}
	}
	
	public void OnFacebookPost() 
	{
		if(mFacebookPostAction != null)
		{
			mFacebookPostAction();		
		}
	}
	
	public void OnFacebookPostFailed(string pError) 
	{
		if(mFacebookPostFailedAction != null)
		{
			mFacebookPostFailedAction(pError);		
		}
	}
	
	/// <summary>
	/// Hands over the caller's list reference rather than a copy.
	/// </summary>
	public void OnFacebookReceivedFriends(ArrayList pFriends) 
	{
		if(mFacebookReceivedFriendsAction != null)
		{
			mFacebookReceivedFriendsAction(pFriends);		
		}	
	}

	public void OnFacebookFriendRequestFailed(string pError) 
	{
		if(mFacebookFriendRequestFailedAction != null)
		{
			mFacebookFriendRequestFailedAction(pError);	
		}
	}
	
	public void OnFacebookDialogCompleted() 
	{
		if(mFacebookDialogCompletedAction != null)
		{
			mFacebookDialogCompletedAction();		
		}	
	}
	
	public void OnFacebookDialogCompletedWithUrl(string pUrl) 
	{
		if(mFacebookDialogCompletedWithUrlAction != null)
		{
			mFacebookDialogCompletedWithUrlAction(pUrl);		
		}	
	}
	
	/// <summary>
	/// Only the action's presence is checked, so a null data value still reaches it.
	/// </summary>
	public void OnFacebookReceivedCustomRequest(object data) 
	{
		if(mFacebookReceivedCustomRequestAction != null)
		{
			mFacebookReceivedCustomRequestAction(data);		
		}	
	}

	public void OnFacebookCustomRequestFailed(string pError) 
	{
		if(mFacebookCustomRequestFailedAction != null)
		{
			mFacebookCustomRequestFailedAction(pError);		
		}	
	}

	/// <summary>
	/// Reached from the static FacebookDialogDidNotCompleted; takes no argument, unlike
	/// OnFacebookDialogFailed.
	/// </summary>
	public void OnFacebookDialogDidNotCompleted() 
	{
		if(mFacebookDialogDidNotCompleted != null)
		{
			mFacebookDialogDidNotCompleted();	
		}
	}
	
	public void OnFacebookDialogFailed(string pError) 
	{
		if(mFacebookDialogFailedAction != null)
		{
			mFacebookDialogFailedAction(pError);		
		}	
	}
	
	#endregion


	#region Facebook Static Declarations
	/// <summary>
	/// Calls OnFacebookLogin on each element of the returned array in index order. An exception
	/// from one action ends the loop, so later handlers miss the event, and an empty array means
	/// nothing runs.
	/// </summary>
	public static void FacebookLogin() 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookLogin();
		}
	}
	
	/// <summary>
	/// Every handler receives the same pError string.
	/// </summary>
	public static void FacebookLoginFailed(string pError) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookLoginFailed(pError);	
		}
	}

	public static void FacebookDidLogoutEvent() 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookDidLogout();	
		}
	}
	
	/// <summary>
	/// Forwards newExpire to OnFacebookDidExtendTokenEvent; this static name swaps Event and Token
	/// relative to the callback and registrator, so search for both forms when renaming.
	/// </summary>
	public static void FacebookDidExtendEventToken(DateTime newExpire)
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookDidExtendTokenEvent(newExpire);	
		}	
	}
	
	public static void FacebookSessionInvalidatedEvent() 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnSessionInvalidated();	
		}	
	}	

	public static void FacebookReceivedUserName(string pUserName) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookReceivedUserName(pUserName);	
		}
	}

	/// <summary>
	/// Routes to OnUserNameRequestFailed; this static name puts Request before UserName, while the
	/// callback and RegisterUserNameRequestFailedHandler put it after.
	/// </summary>
	public static void FacebookRequestUserNameFailed(string pError) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnUserNameRequestFailed(pError);	
		}
	}

	public static void FacebookPost() 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookPost();	
		}
	}

	public static void FacebookPostFailed(string pError) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookPostFailed(pError);	
		}
	}

	/// <summary>
	/// Every handler receives the same pFriends instance, so a handler that edits the list changes
	/// what handlers later in the loop see.
	/// </summary>
	public static void FacebookReceivedFriends(ArrayList pFriends) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookReceivedFriends(pFriends);	
		}	
	}

	public static void FacebookFriendRequestFailed(string pError) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookFriendRequestFailed(pError);	
		}
	}
	
	public static void FacebookDialogCompleted() 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookDialogCompleted();	
		}
	}

	/// <summary>
	/// pUrl is forwarded untouched to each handler's OnFacebookDialogCompletedWithUrl.
	/// </summary>
	public static void FacebookDialogCompletedWithUrl(string pUrl) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookDialogCompletedWithUrl(pUrl);	
		}
	}

	public static void FacebookDialogDidNotCompleted() 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookDialogDidNotCompleted();	
		}
	}
	
	public static void FacebookDialogFailed(string pError) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookDialogFailed(pError);	
		}
	}

	/// <summary>
	/// data is shared by reference among all handlers, as pFriends is.
	/// </summary>
	public static void FacebookReceivedCustomRequest(object data)
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookReceivedCustomRequest(data);	
		}	
	}
	
	/// <summary>
	/// A handler whose custom-request failure action is unset skips the call, while the rest still
	/// receive pError.
	/// </summary>
	public static void FacebookCustomRequestFailed(string pError) 
	{
		FacebookEventsHandler[] objects = U.FindObjectsOfType<FacebookEventsHandler>();
		for (int i = 0; i < objects.Length; i++) 
		{
			objects[i].OnFacebookCustomRequestFailed(pError);	
		}	
	}
	#endregion
}
