/*
 * Active bonus state; ResetBonus refills remainder from objectInfo.BonusTime through
 * Utility.MinToSecs.
 */
using UnityEngine;

public class DBBonus
{
	public string bonusId;
	public GameObject activeBonusPrefab;
	public GameObject activeBonusInstance;
	public int remainder;
	public InventoryObjectInfo objectInfo;

	public void ResetBonus()
	{
		remainder = Utility.MinToSecs(objectInfo.BonusTime);
	}
}
