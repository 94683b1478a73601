/// <summary>
/// Trophy reward kinds: Money is 0, Exp is 1, CollectionItem is 2.
/// </summary>
public enum TrophyType
{
	Money = 0,
	Exp,
	CollectionItem
}
