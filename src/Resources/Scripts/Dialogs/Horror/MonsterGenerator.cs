/*
 * Keeps a population of wandering monsters on the map. Once the game's resource parser, NPC list
 * and user data are all ready, it creates ten monsters. When one is killed through
 * `RemoveMonster`, a replacement is spawned, so the count stays steady. Each spawn first tries to
 * produce a monster for an active kill-mob quest, capped at five of that type. Otherwise it picks
 * a random NPC, loads its prefab from "NPC/" plus the prefab id, and pairs it with a random line
 * path. `ReleaseMonsters` turns generation off and destroys every live monster.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerQuestInfo = Framework.PlayerQuests.PlayerQuestInfo;
using UnityEngine;

/// <summary>
/// Reached through the lazily found `Instance`, which is cached after the first lookup.
/// </summary>
public class MonsterGenerator : MonoBehaviour
{
	private static MonsterGenerator _inst;

	public GameObject[] linePrefabs;

	/// <summary>
	/// The list index at spawn time becomes the monster's view index, which `MoveAlongLine` uses to
	/// space monsters apart in depth.
	/// </summary>
	private List<GameObject> monsterList = new List<GameObject>();

	/// <summary>
	/// `Next()` is non-negative, so `% Length` gives a valid index as long as the array or list is
	/// non-empty.
	/// </summary>
	private static System.Random rnd = new System.Random();

	private bool generatorEnabled = true;

	private void Start()
	{
		this.GenerateMonstres();
	}

	/// <summary>
	/// Destroys any current monsters before starting a fresh generation pass.
	/// </summary>
	public void GenerateMonstres()
	{
		if (this.monsterList != null)
		{
			foreach (GameObject monster in this.monsterList)
			{
				UnityEngine.Object.Destroy(monster);
			}
			this.monsterList = new List<GameObject>();
		}
		base.StartCoroutine(this._generate());
	}

	/// <summary>
	/// Polls every 0.1 s until each dependency is ready, in order. The flag is checked again after
	/// waiting, because `ReleaseMonsters` may have run in the meantime.
	/// </summary>
	private IEnumerator _generate()
	{
		if (this.generatorEnabled)
		{
			while (GS.resourceParser == null)
			{
				yield return new WaitForSeconds(0.1f);
			}
			while (GS.resourceParser.NPCs == null)
			{
				yield return new WaitForSeconds(0.1f);
			}
			while (GS.UserInfo == null)
			{
				yield return new WaitForSeconds(0.1f);
			}
			while (!GS.userInitialized)
			{
				yield return new WaitForSeconds(0.1f);
			}
			if (this.generatorEnabled)
			{
				for (int i = 0; i < 10; i++)
				{
					this.CreateMonster();
				}
			}
		}
		yield break;
	}

	public static MonsterGenerator Instance
	{
		get
		{
			if (!MonsterGenerator._inst)
			{
				MonsterGenerator._inst = GS.FindObj<MonsterGenerator>();
			}
			return MonsterGenerator._inst;
		}
	}

	/// <summary>
	/// Finds the list entry with the same `NPCCharacter` id, or the first entry whose object is
	/// already destroyed, whichever comes first, and removes it. It then destroys the monster and
	/// spawns a replacement.
	/// </summary>
	public void RemoveMonster(GameObject monster)
	{
		if (monster)
		{
			MonoBehaviour.print("Remove monster: " + monster.GetComponent<NPCCharacter>().id);
			int index = -1;
			for (int i = 0; i < this.monsterList.Count; i++)
			{
				if (this.monsterList[i])
				{
					if (this.monsterList[i].GetComponent<NPCCharacter>().id == monster.GetComponent<NPCCharacter>().id)
					{
						index = i;
						break;
					}
				}
				else
				{
					index = i;
					break;
				}
			}
			if (index >= 0)
			{
				this.monsterList.RemoveAt(index);
			}
			if (monster)
			{
				UnityEngine.Object.Destroy(monster);
				monster = null;
			}
			this.CreateMonster();
		}
	}

	private void CreateMonster(string pMonsterId)
	{
		if (this.generatorEnabled)
		{
			InventoryObjectInfo npc = GS.resourceParser.GetNPC(pMonsterId);
			string prefabPath = "NPC/" + npc.PrefabId;
			GameObject monsterPrefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
			GameObject monster = UnityEngine.Object.Instantiate(monsterPrefab) as GameObject;
			this.monsterList.Add(monster);
			GameObject lineInstance = this.GetLineInstance();
			monster.transform.parent = MoveMap.Instance.transform;
			monster.transform.localPosition = Vector3.zero;
			monster.GetComponent<NPCCharacter>().Setup(npc, lineInstance.GetComponent<Line>(), this.monsterList.Count - 1);
		}
	}

	private GameObject GetLineInstance()
	{
		int lineIndex = MonsterGenerator.rnd.Next() % this.linePrefabs.Length;
		GameObject lineInstance = UnityEngine.Object.Instantiate(this.linePrefabs[lineIndex]) as GameObject;
		lineInstance.transform.parent = MoveMap.Instance.transform;
		lineInstance.transform.localPosition = Vector3.zero;
		return lineInstance;
	}

	/// <summary>
	/// Returns true only when it actually spawned a quest monster. The quest's icon name is matched
	/// against NPC prefab ids. With four of that type alive it spawns a fifth; with five it returns
	/// false, so a random monster is made instead.
	/// </summary>
	private bool CreateQuestMonster()
	{
		if (PlayerQuestAPI.hasStartedKillMobQuest())
		{
			PlayerQuestInfo startedKillMobQuest = PlayerQuestAPI.getStartedKillMobQuest();
			if (startedKillMobQuest == null)
			{
				return false;
			}
			if (this.GetNumberNPCOfType(startedKillMobQuest.getQuestData().getIconName()) < 5)
			{
				this.CreateMonster(startedKillMobQuest.getQuestData().getIconName());
				return true;
			}
		}
		return false;
	}

	private int GetNumberNPCOfType(string pMonsterId)
	{
		int count = 0;
		foreach (GameObject monster in this.monsterList)
		{
			if (monster.GetComponent<NPCCharacter>().Info.PrefabId == pMonsterId)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Quest monsters take priority. Random NPC choice needs a non-empty NPC list, and line choice
	/// needs at least one line prefab.
	/// </summary>
	private void CreateMonster()
	{
		if (this.generatorEnabled && !this.CreateQuestMonster())
		{
			int index = MonsterGenerator.rnd.Next() % GS.resourceParser.NPCs.Count;
			InventoryObjectInfo npc = GS.resourceParser.NPCs[index];
			string prefabPath = "NPC/" + npc.PrefabId;
			GameObject monsterPrefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
			GameObject monster = UnityEngine.Object.Instantiate(monsterPrefab) as GameObject;
			this.monsterList.Add(monster);
			int lineIndex = MonsterGenerator.rnd.Next() % this.linePrefabs.Length;
			GameObject lineInstance = UnityEngine.Object.Instantiate(this.linePrefabs[lineIndex]) as GameObject;
			monster.transform.parent = MoveMap.Instance.transform;
			monster.transform.localPosition = Vector3.zero;
			monster.GetComponent<NPCCharacter>().Setup(npc, lineInstance.GetComponent<Line>(), this.monsterList.Count - 1);
		}
	}

	/// <summary>
	/// Tops the population back up to ten. It does nothing if ten or more exist.
	/// </summary>
	private void RecreateMonsters()
	{
		int count = this.monsterList.Count;
		for (int i = count; i < 10; i++)
		{
			this.CreateMonster();
		}
	}

	/// <summary>
	/// Only forgets the tracked monsters. It does not destroy them.
	/// </summary>
	private void OnDisable()
	{
		this.monsterList = new List<GameObject>();
	}

	/// <summary>
	/// Generation stays off afterwards, because no method in this class sets the flag back to true.
	/// </summary>
	public void ReleaseMonsters()
	{
		this.generatorEnabled = false;
		for (int i = 0; i < this.monsterList.Count; i++)
		{
			if (this.monsterList[i])
			{
				UnityEngine.Object.Destroy(this.monsterList[i]);
			}
		}
		this.monsterList = new List<GameObject>();
	}
}
