/// <summary>
/// The consumable effects.
/// </summary>
public enum ConsumableEffect{

	FullEnergyRestoration = 0,
}
