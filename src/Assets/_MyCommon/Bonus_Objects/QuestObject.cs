/*
 * Marks a quest completed in Setup, then shows a pickup that flies to a fixed point and destroys
 * itself. Tap, CollectLoot and a five-second timer share clicked, so only the first starts the
 * move.
 */
using PlayerQuestInfo = Framework.PlayerQuests.PlayerQuestInfo;
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("MysteryManor/Quest Object")]
public class QuestObject : LootObject
{
	private bool clicked;

	/// <summary>
	/// The target is (-600, -400) in x and y; z comes from the object's current localPosition.
	/// </summary>
	private Vector2 destAnimationPosition = new Vector2(-600f, -400f);

	public void Setup(PlayerQuestInfo q)
	{
		this.SafeTapReceiver().tapAction = Tap;
		// The quest is recorded as completed before any interaction.
		PlayerQuestAPI.setQuestCompleted(q.getId());
		StartCoroutine(WaitAndMove());
	}

	private void Tap(Vector2 pos)
	{
		if (!clicked && Utility.MCObjName(pos) == base.name && Utility.gm == GameMode.Common)
		{
			clicked = true;
			// Scale stays at Vector3.one, so the object only moves, over 0.6 seconds, and a lambda
			// then destroys it.
			AnimationController.Instance.ScaleAndMoveTo(base.transform, Vector3.one, new Vector3(destAnimationPosition.x, destAnimationPosition.y, base.transform.localPosition.z), 0.6f, delegate
			{
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
	}

	private IEnumerator WaitAndMove()
	{
		yield return new WaitForSeconds(5f);
		if (!clicked)
		{
			clicked = true;
			AnimationController.Instance.ScaleAndMoveTo(base.transform, Vector3.one, new Vector3(destAnimationPosition.x, destAnimationPosition.y, base.transform.localPosition.z), 0.6f, delegate
			{
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
	}

	public override void CollectLoot()
	{
		if (!clicked && Utility.gm == GameMode.Common)
		{
			clicked = true;
			AnimationController.Instance.ScaleAndMoveTo(base.transform, Vector3.one, new Vector3(destAnimationPosition.x, destAnimationPosition.y, base.transform.localPosition.z), 0.6f, delegate
			{
				UnityEngine.Object.Destroy(base.gameObject);
			});
		}
	}
}
