/// <summary>
/// The bonus types.
/// </summary>
public enum BonusType{

	Exp = 0,
	Silver,
	CollectionProb,
	Energy,
}
