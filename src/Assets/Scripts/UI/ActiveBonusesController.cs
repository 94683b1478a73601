/*
 * Shows a countdown icon for each player bonus and removes bonuses whose time runs out.
 * UpdateBonuses starts a coroutine that ticks once a second. Each tick decrements every bonus's
 * remainder and creates missing icons. Expired bonuses are collected into bonusesToRemove, then
 * destroyed and removed through PlayerBonusAPI. Adding or removing an icon triggers a relayout
 * that stacks icons downward from startLocalIconsPosition, one bonusIconHeight apart.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ActiveBonusesController:MonoBehaviour
{
	/// <summary>
	/// Running slot counter for placeBonus. PlaceBonusInPosition resets it to 0 before each layout
	/// pass.
	/// </summary>
	int currentIndexOfFreePosition;
	public Vector3 startLocalIconsPosition = Vector3.zero;
	public float bonusIconHeight = 100;
	
	List<DBBonus> bonusesToRemove = new List<DBBonus>();
	
	public void UpdateBonuses()
	{
		
		StartCoroutine(TimeTick());
	}
	
	
	
	void singleTick(DBBonus bonus)
	{
		bonus.remainder--;
		// Expired bonuses are only queued here. TimeTick removes them after the pass over all
		// bonuses. A bonus at remainder 1 reaches 0 on this tick and gets no text update.
		if(bonus.remainder==0){
			bonusesToRemove.Add(bonus);
		}else{
			// The icon and its ellipse effect are built once per bonus. The first tick that finds
			// no instance creates them and relays out all icons.
			if(!bonus.activeBonusInstance){
				GameObject bonusIcon = (GameObject)Instantiate(bonus.activeBonusPrefab);
				bonusIcon.transform.parent = this.transform;
				bonusIcon.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
				
				bonus.activeBonusInstance = bonusIcon;
				
				//Effect
				GameObject bonusIconEffect = (GameObject)Resources.Load("Effects/EllipseController",typeof(GameObject));
				GameObject bonusIconEffect_instance = (GameObject) Instantiate(bonusIconEffect);
				bonusIconEffect_instance.transform.parent = bonusIcon.transform;
				bonusIconEffect_instance.transform.localPosition = -Vector3.forward;
				//~Effect
				
				PlaceBonusInPosition();
			}
			
			SpriteText sprText = bonus.activeBonusInstance.GetComponentInChildren<SpriteText>();
			
			string h, m, s;
			
			// The remaining seconds are split by SecsToHMS and joined as h:m:s.
			Utility.SecsToHMS(bonus.remainder, out h, out m, out s);
			sprText.Text = h + ":" + m + ":" + s;
		}
	}
	
	IEnumerator TimeTick()
	{
		// With no player the coroutine ends at once. Otherwise it loops until the component stops
		// it.
		if(GS.existPlayer()){
			bonusesToRemove =  new List<DBBonus>();
			while (true)
			{
				PlayerBonusAPI.actionOnEveryBonus(singleTick);
				foreach(DBBonus bonus in bonusesToRemove){
					Destroy(bonus.activeBonusInstance);
					PlayerBonusAPI.removeBonus(bonus.bonusId);
				}
				if(bonusesToRemove.Count>0){
					PlaceBonusInPosition();
				}
				bonusesToRemove.Clear();
				
				yield return new WaitForSeconds(1);
			}
		}
	}
	
	public void PlaceBonusInPosition(){
		currentIndexOfFreePosition = 0;
			PlayerBonusAPI.actionOnEveryBonus(placeBonus);
	}
	void placeBonus(DBBonus bonus){
		GameObject bonusIcon = bonus.activeBonusInstance;
		if(bonusIcon){
			// Only bonuses with an icon take a slot. With bonusIconHeight 100, the third placed
			// icon sits 200 below the start y.
			bonusIcon.transform.localPosition = new Vector3(startLocalIconsPosition.x, 
					                                        startLocalIconsPosition.y-currentIndexOfFreePosition*bonusIconHeight,
					                                        startLocalIconsPosition.z);
			currentIndexOfFreePosition++;
		}
	}
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(this.transform.position, 3);
		
		Gizmos.color = Color.green;
		Gizmos.DrawSphere( this.transform.TransformPoint(startLocalIconsPosition), 3);
	}
}
