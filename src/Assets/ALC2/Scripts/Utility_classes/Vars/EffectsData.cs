/// <summary>
/// The tool effects.
/// </summary>
public enum ToolsEffect{

	/// <summary>
	/// Effect1 is 0, so EffectN has value N minus 1; Effect9 is 8.
	/// </summary>
	Effect1 = 0,
	Effect2,
	Effect3,
	Effect4,
	Effect5,
	Effect6,
	Effect7,
	Effect8,
	Effect9,
}
