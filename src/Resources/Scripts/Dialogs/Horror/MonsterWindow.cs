/*
 * A modal popup for a tapped monster. It offers to kill the monster with the weapon named in its
 * `npcKillWeaponId`, using it from inventory if owned or buying it otherwise. `Setup` builds the
 * whole window: a dark backdrop, previews of the monster and the weapon, texts, a currency icon,
 * and button handlers. A successful kill emits rewards first, then reports the kill, asks
 * `MonsterGenerator` to remove and replace the monster, and destroys the window. Closing the
 * window, or backing out from lack of money, restarts the monster's movement. The static
 * `monsterWindowVisible` flag tracks whether the window is showing.
 */
using System;
using Framework;
using UnityEngine;

public class MonsterWindow : MonoBehaviour
{
	public static bool monsterWindowVisible = false;

	public GameObject monsterViewFrame;

	public GameObject weaponViewFrame;

	public SpriteText monsterName;

	public SpriteText monsterSpeech;

	public SpriteText description;

	public SpriteText youHaveOrNot;

	public SpriteText price;

	public GameObject priceSystem;

	public GameObject goldIcon;

	public GameObject silverIcon;

	public UIButton killButton;

	public UIButton closeButton;

	private InventoryObjectInfo objectInfo;

	private GameObject monster;

	private GameObject darkTex;

	private Vector3 localMonsterPosition = new Vector3(0f, 0f, 0.2f);

	private Vector3 localViewPosition = new Vector3(0f, 0f, -0.2f);

	/// <summary>
	/// World position of the monster's view at the moment the window opened. Money rewards are
	/// emitted here even after the monster is destroyed.
	/// </summary>
	private Vector3 mMonsterPosition;

	public void Setup(InventoryObjectInfo info, GameObject monster)
	{
		// The backdrop sits one unit further along z than the window, so it draws behind it.
		this.darkTex = Utility.CreateDarkTexture(new Vector3(0f, 0f, base.transform.position.z + 1f));
		MonsterWindow.monsterWindowVisible = true;
		this.objectInfo = info;
		this.monster = monster;
		this.mMonsterPosition = monster.GetComponent<NPCCharacter>().view.transform.position;
		InventoryObjectInfo weaponInfo = GS.resourceParser.GetObjectInfoForPrefabId(this.objectInfo.npcKillWeaponId);
		this.GetMonsterView();
		this.GetWeaponView();
		// Shows only the icon for the weapon's currency. Money1 hides gold and leaves silver,
		// which matches the silver payment path in `SetupKillButton`.
		if (weaponInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1)
		{
			this.goldIcon.SetActiveRecursively(false);
		}
		else
		{
			this.silverIcon.SetActiveRecursively(false);
		}
		this.SetupKillButton();
		this.monsterName.Text = this.objectInfo.getNameLoc();
		this.monsterSpeech.Text = this.objectInfo.getNPCSpeechLoc();
		this.description.Text = Localizator.getText("you_might_kill_monster_text").Trim() + " " + weaponInfo.getNameLoc();
		if (GS.UserInfo.ContainsInventoryItem(weaponInfo.PrefabId))
		{
			this.youHaveOrNot.Text = Localizator.getText("you_have_text");
		}
		else
		{
			this.youHaveOrNot.Text = Localizator.getText("you_dont_have_text");
		}
		this.SetupCloseButton();
	}

	private GameObject GetMonsterView()
	{
		GameObject gamePrefab = this.objectInfo.GetGamePrefab();
		GameObject monsterView = UnityEngine.Object.Instantiate(gamePrefab) as GameObject;
		monsterView.transform.parent = this.monsterViewFrame.transform;
		monsterView.transform.localPosition = this.localMonsterPosition;
		return monsterView;
	}

	private GameObject GetWeaponView()
	{
		if (GS.resourceParser == null || GS.UserInfo == null || this.objectInfo == null)
		{
			return null;
		}
		InventoryObjectInfo weaponInfo = GS.resourceParser.GetObjectInfoForPrefabId(this.objectInfo.npcKillWeaponId);
		GameObject gamePrefab = weaponInfo.GetGamePrefab();
		GameObject weaponView = UnityEngine.Object.Instantiate(gamePrefab) as GameObject;
		weaponView.transform.parent = this.weaponViewFrame.transform;
		weaponView.transform.localPosition = this.localViewPosition;
		weaponView.transform.localScale = Vector3.one;
		weaponView.GetComponent<SpriteBase>().SetSize(80f, 80f);
		return weaponView;
	}

	/// <summary>
	/// Two button modes. If the weapon is owned, the price UI is hidden and a click consumes one
	/// weapon. If not, the price is shown and a click tries to pay.
	/// </summary>
	private void SetupKillButton()
	{
		InventoryObjectInfo weaponInfo = GS.resourceParser.GetObjectInfoForPrefabId(this.objectInfo.npcKillWeaponId);
		if (GS.UserInfo.ContainsInventoryItem(weaponInfo.PrefabId))
		{
			this.killButton.Text = Localizator.getText("kill_text");
			this.priceSystem.SetActiveRecursively(false);
			this.killButton.SetValueChangedDelegate(delegate(IUIObject kb)
			{
				// Rewards are emitted before `RemoveMonster`, because emission reads the monster's
				// view position and `RemoveMonster` destroys the monster.
				this.EmitMonsterRewards();
				GS.UserInfo.ModifyInventoryItemCount(weaponInfo.PrefabId, -1);
				if (GS.UserInfo != null)
				{
					PlayerMobsAPI.killMob(this.objectInfo.PrefabId);
				}
				MonsterGenerator.Instance.RemoveMonster(this.monster);
				Utility.DisableModalDialog();
				MonsterWindow.monsterWindowVisible = false;
				this.DestroySelf();
			});
		}
		else
		{
			this.killButton.Text = Localizator.getText("buy_and_kill_text");
			this.price.Text = weaponInfo.GetPrice().ToString();
			this.killButton.SetValueChangedDelegate(delegate(IUIObject kb)
			{
				// Money1 is paid in silver and Money2 in gold. The purchase statistic gets the
				// price in the third argument for silver and in the fourth for gold, together with
				// the spent breakdown returned by the remove call. No branch handles any other
				// money type, so a click does nothing for one.
				if (weaponInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1)
				{
					if (Game.getMonetaryManager().TotalSilver >= weaponInfo.GetPrice())
					{
						int[] spent = Game.getMonetaryManager().RemoveSilver(weaponInfo.GetPrice());
						Utility.DisableModalDialog();
						MonsterWindow.monsterWindowVisible = false;
						this.EmitMonsterRewards();
						if (Singleton<StatisticController>.Instance)
						{
							Singleton<StatisticController>.Instance.PurchaseRequest(weaponInfo.PrefabId, weaponInfo.GetPrice(), 0, spent);
						}
						if (GS.UserInfo != null)
						{
							PlayerMobsAPI.killMob(this.objectInfo.PrefabId);
						}
						MonsterGenerator.Instance.RemoveMonster(this.monster);
						this.DestroySelf();
					}
					else
					{
						// When funds are short, the dialog's confirm action closes this window,
						// lets the monster walk again and opens the bank. The second action is
						// empty.
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("you_dont_have_enough_money_text"), Utility.CreateObject("Items/SILVER1000"), delegate
						{
							Utility.DisableModalDialog();
							this.monster.GetComponent<NPCCharacter>().StartMoving();
							MonsterWindow.monsterWindowVisible = false;
							Singleton<BankController>.GetSingleton(false).ShowBank();
							this.DestroySelf();
						}, delegate
						{
						});
					}
				}
				else if (weaponInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money2)
				{
					if (Game.getMonetaryManager().TotalGold >= weaponInfo.GetPrice())
					{
						int[] spent = Game.getMonetaryManager().RemoveGold(weaponInfo.GetPrice());
						Utility.DisableModalDialog();
						MonsterWindow.monsterWindowVisible = false;
						this.EmitMonsterRewards();
						if (Singleton<StatisticController>.Instance)
						{
							Singleton<StatisticController>.Instance.PurchaseRequest(weaponInfo.PrefabId, 0, weaponInfo.GetPrice(), spent);
						}
						if (GS.UserInfo != null)
						{
							PlayerMobsAPI.killMob(this.objectInfo.PrefabId);
						}
						MonsterGenerator.Instance.RemoveMonster(this.monster);
						this.DestroySelf();
					}
					else
					{
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("you_dont_have_enough_money_text"), Utility.CreateObject("Items/GOLD4"), delegate
						{
							Utility.DisableModalDialog();
							this.monster.GetComponent<NPCCharacter>().StartMoving();
							MonsterWindow.monsterWindowVisible = false;
							Singleton<BankController>.GetSingleton(false).ShowBank();
							this.DestroySelf();
						}, delegate
						{
						});
					}
				}
			});
		}
	}

	/// <summary>
	/// Closing the window resumes movement only if the monster still exists.
	/// </summary>
	private void SetupCloseButton()
	{
		this.closeButton.SetValueChangedDelegate(delegate(IUIObject cb)
		{
			Utility.DisableModalDialog();
			if (this.monster)
			{
				this.monster.GetComponent<NPCCharacter>().StartMoving();
			}
			MonsterWindow.monsterWindowVisible = false;
			this.DestroySelf();
		});
	}

	/// <summary>
	/// Also removes the backdrop, which is a separate object and is not a child of this window.
	/// </summary>
	public void DestroySelf()
	{
		if (this.darkTex)
		{
			UnityEngine.Object.Destroy(this.darkTex);
			this.darkTex = null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Runs only when the effects singleton exists and info is set. Each reward in `npcRewardList`
	/// is rolled on its own against its `prob`: a prob of 0.3 drops when `Random.value` is at most
	/// 0.3. Items appear at the monster's view, or at (0, 0, −15) if the monster is gone. After
	/// that there is one roll for the ruby stuff drop, and then the monster's `npcRewardMoney` is
	/// emitted at the remembered position.
	/// </summary>
	public void EmitMonsterRewards()
	{
		if (Singleton<EffectsController>.GetSingleton() && this.objectInfo != null)
		{
			for (int i = 0; i < this.objectInfo.npcRewardList.Count; i++)
			{
				float chance = UnityEngine.Random.value;
				if (chance <= this.objectInfo.npcRewardList[i].prob)
				{
					MonoBehaviour.print("EMIT REWARDS: " + this.objectInfo.npcRewardList[i].itemId);
					if (this.monster)
					{
						Singleton<EffectsController>.GetSingleton().EmitObject(this.objectInfo.npcRewardList[i].itemId, this.monster.GetComponent<NPCCharacter>().view.transform.position);
					}
					else
					{
						Singleton<EffectsController>.GetSingleton().EmitObject(this.objectInfo.npcRewardList[i].itemId, new Vector3(0f, 0f, -15f));
					}
				}
				else
				{
					MonoBehaviour.print("Value: " + chance + "  less then " + this.objectInfo.npcRewardList[i].prob);
				}
			}
			StuffData stuffData = GS.resourceParser.getStuffData(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId());
			if (UnityEngine.Random.value <= stuffData.getDropProbability())
			{
				GameObject stuffDrop = (GameObject)UnityEngine.Object.Instantiate(stuffData.getIconPrefab(), new Vector3(0f, 0f, -15f), Quaternion.identity);
				stuffDrop.AddComponent<StuffDropObject>().startObject(stuffData.getId());
			}
			Singleton<EffectsController>.GetSingleton().EmitMoney(this.mMonsterPosition, this.objectInfo.npcRewardMoney, 5f);
		}
	}
}
