/*
 * Delegate signatures for Facebook session, login, posting, user name, friends, custom request and
 * dialog events; most operations pair a result delegate with a failure delegate that takes an
 * error string.
 */
using System.Collections;

public delegate void FacebookDidLogoutEventAction();
public delegate void FacebookDidExtendTokenEventAction(System.DateTime newExpiry);
public delegate void FacebookSessionInvalidatedEventAction();

public delegate void FacebookLoginSuccessAction();
public delegate void FacebookLoginFailedAction(string pError);
public delegate void FacebookLoginAction();

public delegate void FacebookPostAction();
public delegate void FacebookPostFailedAction(string pError);

public delegate void FacebookReceivedUserNameAction(string pUserName);
public delegate void FacebookUserNameRequestFailedAction(string pError);

/// <summary>
/// Friends arrive as an untyped ArrayList, so handlers must cast each element.
/// </summary>
public delegate void FacebookReceivedFriendsAction(ArrayList pFriends);
public delegate void FacebookFriendRequestFailed(string pError);

/// <summary>
/// Custom request data is passed as object, leaving its shape to the handler.
/// </summary>
public delegate void FacebookReceivedCustomRequestAction(object data);
public delegate void FacebookCustomRequestFailedAction(string pError);

public delegate void FacebookDialogCompletedAction();
public delegate void FacebookDialogCompletedWithUrlAction(string pUrl);
/// <summary>
/// Not completing a dialog is reported apart from failing, which alone carries an error.
/// </summary>
public delegate void FacebookDialogDidNotCompletedAction();
public delegate void FacebookDialogFailedAction(string pError);
