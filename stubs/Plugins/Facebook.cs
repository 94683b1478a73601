// Stand-in for the Prime31 Facebook Graph client: answers "me" and "me/friends" for the signed-in stand-in user.
using System;

public class Facebook
{
	static Facebook mInstance = new Facebook();

	public static Facebook instance
	{
		get { return mInstance; }
	}

	public void graphRequest(string path, Action<string, object> completionHandler)
	{
		string error;
		object result = FacebookAndroid.graphAnswer(path, out error);
		completionHandler(error, result);
	}
}
