using System.Collections.Generic;

/// <summary>
/// The gifts received callback method.
/// </summary>
public delegate void GiftsReceivedAction(List<UserInfo.GiftInfo> gifts);
