/// <summary>
/// Callback signature that receives one PlayerData and returns nothing.
/// </summary>
public delegate void PlayerDataReceivedAction(PlayerData pPlayerData);
