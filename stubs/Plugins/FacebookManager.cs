// Stand-in for the Prime31 Facebook plugin's event manager: the events fire at once, inside the plugin call.
using System;

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> graphRequestCompletedEvent;
	public static event Action<string> graphRequestFailedEvent;
	public static event Action dialogCompletedEvent;

	internal static void loginSucceeded()
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent();
	}

	internal static void loginFailed(string error)
	{
		if (loginFailedEvent != null)
			loginFailedEvent(error);
	}

	internal static void graphRequestCompleted(object result)
	{
		if (graphRequestCompletedEvent != null)
			graphRequestCompletedEvent(result);
	}

	internal static void graphRequestFailed(string error)
	{
		if (graphRequestFailedEvent != null)
			graphRequestFailedEvent(error);
	}

	internal static void dialogCompleted()
	{
		if (dialogCompletedEvent != null)
			dialogCompletedEvent();
	}
}
