using Framework;
using Framework.Requests;

/// <summary>
/// The tap points received callback method.
/// </summary>
public delegate void TapPointsReceivedAction(int totalPoints);
