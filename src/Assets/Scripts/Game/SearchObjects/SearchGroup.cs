/*
 * Chooses which child search objects take part: shuffles them, keeps the first N where N is set by
 * the room level, deactivates the rest, and returns the kept ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SearchGroup : MonoBehaviour
{
	public SearchObject[] ActivateGroup ()
	{
		SearchObject[] children = GetComponentsInChildren<SearchObject> ();
		// Swaps each position with a random position across the whole array.
		for (int i = 0; i < children.Length; i++) {
			SearchObject tmp = children [i];
			int rand = U.Rand.Next (children.Length);
			children [i] = children [rand];
			children [rand] = tmp;
		}

		List<SearchObject> activateList = new List<SearchObject> ();
		// Keeps the smaller of the child count and the level's count; for example, 8 children with
		// a level count of 5 keeps 5.
		for (int i = 0; i < Math.Min(children.Length, U.GetNumberSearchObjectsForRoomLevel(GetRoomLevel()));i++) {
			activateList.Add (children [i]);
		}

		// Membership is checked by id, so a child sharing an id with a kept one also stays active.
		for (int i =0;i<children.Length;i++) {
			bool activated = false;
			for (int j = 0;j<activateList.Count;j++) {
				if (activateList[j].id == children[i].id) {
					activated = true;
					break;
				}
			}
			if (!activated) {
				children[i].gameObject.SetActiveRecursively(false);
			}
		}

	return activateList.ToArray ();
	}

	private RoomLevel GetRoomLevel () {
		// With no window info, the level defaults to Beginner.
		if (GS.currentEnterWindowInfo == null)
			return RoomLevel.Beginner;
		return GS.currentEnterWindowInfo.PlayerRoomLevel;
	}
}
