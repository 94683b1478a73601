using Framework;

/// <summary>
/// The tap points received callback method.
/// </summary>
public delegate void TapPointsReceivedAction(int totalPoints);
