/// <summary>
/// One possible NPC reward: an item id and its probability.
/// </summary>
public class NPCRewardData
{
	public string itemId;
	public float prob;
}
