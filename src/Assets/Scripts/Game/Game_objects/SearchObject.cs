/*
 * Makes a scene object tappable and, once collected, sends particles to its matching list entry
 * and plays a zoom-out before destruction. OnTouch accepts a tap only when this object was hit and
 * no dialog is open. In tutorial mode, collection goes through StartTutorial, which collects only
 * at certain stages. ExplodeObject collects without a tap, and mCollected limits each object to
 * one collection.
 */
using UnityEngine;
using System;
using System.Collections;

public class SearchObject : MonoBehaviour
{
    public string id;
	public string shadowId;
	private bool mActive;
	private SearchObjectInfo mSearchObjectInfo = null;
	private bool mCollected;

    /// <summary>
    /// Loot is emitted at the object's x and y, at z -10.
    /// </summary>
    Vector3 GetEmitLootPosition() {		
		return new Vector3(transform.position.x, transform.position.y, -10);
	}
	
	public bool IsActive {
		get { return mActive; }
	}
	
	public bool IsCollected {
		get { return mCollected; }
	}

	public void Activate (SearchObjectInfo pSearchObjectInfo)
	{
		mActive = true;		
		mSearchObjectInfo = pSearchObjectInfo;
		this.SetTapAction (OnTouch);
	}

	private void OnEnable() {
		// Appending a fresh GUID makes the name unique, so the name-based hit test in OnTouch
		// matches only this instance; each enable appends another one.
		name += System.Guid.NewGuid().ToString();

		this.SetTapAction (OnTouch);
		mSearchObjectInfo = new SearchObjectInfo ("1", "sdsdf", "sdadfasdf");
	}

	void OnTouch (Vector2 position)
	{
		// Every condition must hold: the hit name equals this name, there is no active or modal
		// dialog, the object is activated, SearchList exists and reports not animating, info is
		// set, and the object has not been collected yet.
		if (U.PinchCameraHitName (position) == this.name && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && IsActive && Singleton<SearchList>.GetSingleton(false) && !Singleton<SearchList>.GetSingleton(false).IsAnimated && mSearchObjectInfo != null && !mCollected) {
			if (TutorialController.TutorialEnabled()) {
				StartTutorial();
			}
			else {
				mCollected = true;
				GameObject particles = Instantiate (U.GetCircleParticlesPrefab (), new Vector3 (transform.position.x, transform.position.y, -51), Quaternion.identity) as GameObject;
				// Particles fly to the shadow or text entry depending on room mode; if no entry
				// has this id, the target is Vector3.zero.
				if (GetRoomMode() == RoomModeState.DayFigure) {
					particles.GetComponent<LightContour> ().StartParticles (transform.position, Singleton<SearchList>.GetSingleton(false).GetSearchShadowPosition (mSearchObjectInfo.ObjectId), mSearchObjectInfo);
				}
				else {
					particles.GetComponent<LightContour> ().StartParticles (transform.position, Singleton<SearchList>.GetSingleton(false).GetSearchTextPosition (mSearchObjectInfo.ObjectId), mSearchObjectInfo);
				}
				if (Singleton<SearchController>.GetSingleton(false)) {
					Singleton<SearchController>.GetSingleton(false).EmitLoot(GetEmitLootPosition());
				}
				gameObject.AddComponent<ObjectZoomRotater> ().StartTransform (150, transform.localScale, new Vector3 (0.01f, 0.01f, 1), 0.6f);
			}
		}
	}
	
	/// <summary>
	/// Each block reads the stage again. Objects that match no current stage are not collected and
	/// the tap has no effect, and this path emits no loot.
	/// </summary>
	private void StartTutorial () {
		if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.CLICK_ON_BEAR &&
			name.StartsWith("bear")) {
			CollectedEffect ();
			Singleton<TutorialController>.GetSingleton(false).DestroyAllArrows();
			Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.SHOW_TUTORIAL5_WINDOW);
		}
		
		if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.TOOL_CLICKED &&
			name.StartsWith("bottle")) {
			CollectedEffect ();
			Singleton<TutorialController>.GetSingleton(false).DestroyAllArrows();
			Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.SHOW_TUTORIAL6_WINDOW);
		}

		if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.SEARCH_IN_LIVINGROOM) {
			CollectedEffect ();
		}

		if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.SEARCH_IN_BUTLERS_ROOM) {
			CollectedEffect ();
		}
	}
	
	private void CollectedEffect () {
		mCollected = true;
		GameObject particles = Instantiate (U.GetCircleParticlesPrefab (), new Vector3 (transform.position.x, transform.position.y, -51), Quaternion.identity) as GameObject;
		if (GetRoomMode() == RoomModeState.DayFigure) {
			particles.GetComponent<LightContour> ().StartParticles (transform.position, Singleton<SearchList>.GetSingleton(false).GetSearchShadowPosition (mSearchObjectInfo.ObjectId), mSearchObjectInfo);
		}
		else {
			particles.GetComponent<LightContour> ().StartParticles (transform.position, Singleton<SearchList>.GetSingleton(false).GetSearchTextPosition (mSearchObjectInfo.ObjectId), mSearchObjectInfo);
		}
		gameObject.AddComponent<ObjectZoomRotater> ().StartTransform (150, transform.localScale, new Vector3 (0.01f, 0.01f, 1), 0.6f);
	}
	
	/// <summary>
	/// Defaults to DayText when there is no window info, as SearchList does.
	/// </summary>
	private RoomModeState GetRoomMode () {
		if (GS.currentEnterWindowInfo != null) {
			return GS.currentEnterWindowInfo.RoomTimeMode;
		}
		return RoomModeState.DayText;
	}
	
	/// <summary>
	/// Does what a tap does, minus the hit, dialog, SearchList-animation and tutorial checks, and
	/// emits no loot.
	/// </summary>
	public void ExplodeObject ()
	{
		if (IsActive && Singleton<SearchList>.GetSingleton(false) && mSearchObjectInfo != null && !mCollected) {
			mCollected = true;
			GameObject particles = Instantiate (U.GetCircleParticlesPrefab (), new Vector3 (transform.position.x, transform.position.y, -51), Quaternion.identity) as GameObject;
			if (GetRoomMode() == RoomModeState.DayFigure) {
				particles.GetComponent<LightContour> ().StartParticles (transform.position, Singleton<SearchList>.GetSingleton(false).GetSearchShadowPosition (mSearchObjectInfo.ObjectId), mSearchObjectInfo);
			}
			else {
				particles.GetComponent<LightContour> ().StartParticles (transform.position, Singleton<SearchList>.GetSingleton(false).GetSearchTextPosition (mSearchObjectInfo.ObjectId), mSearchObjectInfo);
			}
			gameObject.AddComponent<ObjectZoomRotater> ().StartTransform (150, transform.localScale, new Vector3 (0.01f, 0.01f, 1), 0.6f);
		}
	}
	
	public void OnZoomCompleted () {
		StartCoroutine(destroying());
	}

	/// <summary>
	/// Waits 0.1 s and then destroys the whole GameObject.
	/// </summary>
	private IEnumerator destroying () {
		yield return new WaitForSeconds(0.1f);
		Destroy (gameObject);
	}
}
