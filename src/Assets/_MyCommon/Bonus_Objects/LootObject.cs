/*
 * Base for pickups; CollectLoot does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class LootObject : MonoBehaviour
{
	public virtual void CollectLoot()
	{
	}
}
