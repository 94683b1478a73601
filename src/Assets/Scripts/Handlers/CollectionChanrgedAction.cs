/// <summary>
/// Callback signature that receives one Collection and returns nothing.
/// </summary>
public delegate void CollectionChanrgedAction(Collection pCollection);
