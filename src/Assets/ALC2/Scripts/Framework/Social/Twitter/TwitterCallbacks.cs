/*
 * Delegate signatures for Twitter login, posting, generic requests and home timeline results, each
 * paired with a failure delegate taking an error string.
 */
using System.Collections;
public delegate void TwitterLoginAction();
public delegate void TwitterLoginFailedAction(string pError);

public delegate void TwitterPostAction();
public delegate void TwitterPostFailedAction(string pError);

public delegate void TwitterRequestDidFinishEventAction(object result);
public delegate void TwitterRequestDidFailEventAction(string pError);

/// <summary>
/// Timeline results come as an untyped ArrayList, so handlers must cast the elements.
/// </summary>
public delegate void TwitterHomeTimelineReceivedAction(ArrayList result);
public delegate void TwitterHomeTimelineFailedAction(string pError);
