/*
 * Ties a monster's data, movement and tap handling together. `Setup` gives the monster a fresh
 * GUID id and puts a second GUID into the view's name, so a tap is handled only when the object
 * under the pointer is this monster's view. It also hands the path to the foot's `MoveAlongLine`
 * and starts it moving. A valid tap, made while no tutorial, dialog or tools panel is active,
 * stops the monster and opens a `MonsterWindow` for it.
 */
using System;
using UnityEngine;

public class NPCCharacter : MonoBehaviour
{
	public GameObject view;

	public GameObject foot;

	public SpriteText nameText;

	private InventoryObjectInfo objectInfo;

	private GameObject monsterWindowPrefab;

	[HideInInspector]
	public string id;

	private int mViewIndex;

	public void Setup(InventoryObjectInfo info, Line line, int pViewIndex)
	{
		this.objectInfo = info;
		this.id = Guid.NewGuid().ToString();
		this.view.GetComponent<TapReceiver>().tapAction = new TapAction(this.Tap);
		this.foot.GetComponentInChildren<MoveAlongLine>().SetLine(line);
		this.foot.GetComponentInChildren<MoveAlongLine>().EnableMoving();
		// This unique name is what `Tap` compares against `Utility.MCObjName`.
		this.view.name += Guid.NewGuid().ToString();
		this.nameText.Text = this.objectInfo.getNameLoc();
		this.mViewIndex = pViewIndex;
	}

	public int ViewIndex
	{
		get
		{
			return this.mViewIndex;
		}
	}

	public void StartMoving()
	{
		this.foot.GetComponent<MoveAlongLine>().EnableMoving();
	}

	public void StopMoving()
	{
		this.foot.GetComponent<MoveAlongLine>().DisableMoving();
	}

	public InventoryObjectInfo Info
	{
		get
		{
			return this.objectInfo;
		}
	}

	private void Tap(Vector2 pos)
	{
		if (!TutorialController.TutorialEnabled() && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && !Utility.ToolsDialogVisible && Utility.MCObjName(pos) == this.view.name)
		{
			Utility.SetModalDialog();
			this.StopMoving();
			if (!this.monsterWindowPrefab)
			{
				// The window prefab is fetched once and then reused for later taps.
				this.monsterWindowPrefab = PrefabsHolder.GetMonsterWindowPrefab();
			}
			GameObject monsterWindow = UnityEngine.Object.Instantiate(this.monsterWindowPrefab, new Vector3(0f, 0f, -50f), Quaternion.identity) as GameObject;
			monsterWindow.GetComponent<MonsterWindow>().Setup(this.objectInfo, base.gameObject);
		}
	}
}
