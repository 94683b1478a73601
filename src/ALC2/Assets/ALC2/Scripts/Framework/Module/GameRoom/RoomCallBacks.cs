/// <summary>
/// The number founded items changed callback method.
/// </summary>
public delegate void NumberFoundedItemsChangedAction(int pNumberFoundedItems, int pTotalItems);

/// <summary>
/// The search timer completed callback method.
/// </summary>
public delegate void SearchTimerCompletedAction();

/// <summary>
/// The fly particles completed callback method.
/// </summary>
public delegate void FlyParticlesCompletedAction(SearchObjectInfo pSearchObjectInfo);

/// <summary>
/// The strike line completed callback method.
/// </summary>
public delegate void StrikeLineCompletedAction(string pTextId);
