/*
 * Delegate signatures for player-state notifications; silver, gold, experience and energy changes
 * each pass the old value, the new value and the amount added.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void PlayerSilverChangedAction(int pOldSilver, int pNewSilver, int pSilverAdded);
public delegate void PlayerGoldChangedAction(int pOldGold, int pNewGold, int pGoldAdded);

/// <summary>
/// Level changes carry only the old and new level, with no added amount.
/// </summary>
public delegate void PlayerLevelChangedAction(int pOldLevel, int pNewLevel);

public delegate void PlayerExpChangedAction(int pOldExp, int pNewExp, int pExpAdded);

public delegate void PlayerNameChangedAction(string pOldName, string pNewName);
public delegate void PlayerAvatarChangedAction(Texture2D pNewAvatarTexture);

public delegate void PlayerReceivedAction();

public delegate void PlayerEnergyChangedAction(int pOldEnergy, int pNewEnergy, int pEnergyAdded);

/// <summary>
/// Maximum energy changes pass only the new maximum, not the previous one.
/// </summary>
public delegate void PlayerMaxEnergyChangedAction(int pMaxEnergy);

public delegate void PlayerGameFriendsListUpdatedAction(List<UserInfo> pGameFriends);

public delegate void PlayerToolsItemsCountChangedAction(string pToolId, int pCount);
