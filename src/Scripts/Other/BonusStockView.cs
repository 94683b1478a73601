/*
 * Shows an offer's count and, on a tap whose hit name equals this object's GUID-suffixed name,
 * opens a hint with the offer's tooltip.
 */
using UnityEngine;
using System;

[AddComponentMenu("FC/Other/BonusStockView")]
public class BonusStockView : MonoBehaviour {

	public SpriteText countText;
	// Use this for initialization
	void Start () {
	
	}

	public void initWithOffer(Offer offer) {
		if(countText) {
			countText.Text = offer.getCount().ToString();
		}
		// The appended GUID makes the name unique for the tap match.
		name +=Guid.NewGuid().ToString();
		this.SetTapAction(delegate(Vector2 position) {
			if(U.MainCameraHitName(position) == name) {
				HintWindow.ShowInExactPosition("Offer info",offer.getToolTip(),transform.position - 10*Vector3.forward + 80*Vector3.up);
			}
		});
	}
}
