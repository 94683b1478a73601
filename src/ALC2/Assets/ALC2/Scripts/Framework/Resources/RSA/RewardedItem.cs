namespace Framework
{
	/// <summary>
	/// The reward type.
	/// </summary>
	public enum RewardType
	{
		/// <summary>
		/// Explicit values pin each reward type to a fixed integer, 0 to 3.
		/// </summary>
		Silver = 0,
		Exp = 1,
		Item = 2,
		StuffItem = 3
	}
}
