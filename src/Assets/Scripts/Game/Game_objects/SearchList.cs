/*
 * Builds and animates the on-screen list of items to find, and keeps a found/total counter up to
 * date. Each item shows as a text label or, in DayFigure room mode, as a shadow silhouette.
 * Activate adds an entry that slides up from the panel's bottom edge into its slot. FindText runs
 * when particles reach the list and either starts a strike-through or lowers a shadow entry's
 * count. Update removes one entry whose count has reached zero, and coroutines move each later
 * entry up one slot before reporting the id to SearchController; mAnimated keeps a second removal
 * from starting while this runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SearchList: Singleton<SearchList>
{
	/// <summary>
	/// Used both as the slot-0 Y offset on devices other than type 2 and as the height that narrow
	/// shadow sprites are scaled to.
	/// </summary>
	private const float SHADOW_HEIGHT = 50.0f;
	private const int NUMBER_ITEMS = 5;
	/// <summary>
	/// Vertical distance between slots: slot i sits at the start Y minus i * 60.
	/// </summary>
	private float VERTICAL_MARGIN = 60f;

	public SpriteText numberFoundedItemsText;
	public UIProgressBar numberFoundedItemsProgress;

	/// <summary>
	/// Local position of text slot 0. Device type 2 starts at Y 30 instead of 50; only x and z are
	/// read directly, and y is read through GetLocalYForIndex.
	/// </summary>
	private Vector3 START_LOCAL_TEXTS_POS {
		get {
			if (FCBinding.GetDeviceType() == 2) {
				return new Vector3(0, 30, -0.2f);
			}
			else {
				return new Vector3(0, SHADOW_HEIGHT, -0.2f);
			}
		}
	}
	/// <summary>
	/// Local position of shadow slot 0. Device type 2 starts at Y -1.
	/// </summary>
	private Vector3 START_LOCAL_SHADOW_POS {
		get {
			if (FCBinding.GetDeviceType() == 2) {
				return new Vector3(0, - 1, -0.2f);
			}
			else {
				return new Vector3(0, SHADOW_HEIGHT, -0.2f);
			}
		}
	}
	 
	
	/// <summary>
	/// True while a strike-through or a removal shift is running; Update will not start another
	/// removal while it is set.
	/// </summary>
	private bool mAnimated = false;
	/// <summary>
	/// Counts finds matched in FindText and is exposed through FoundedItems.
	/// </summary>
	private int mFoundedItems = 0;
	/// <summary>
	/// Entries in insertion order. Each entry's Index is its display slot, and it drops by one as
	/// entries above it are removed.
	/// </summary>
	private List<SearchTextInfo> mSearchTextsInfoList = new List<SearchTextInfo> ();
	private List<SearchShadowInfo> mSearchShadowInfoList = new List<SearchShadowInfo> ();
	/// <summary>
	/// List position of the first zero-count entry found in the current Update, or -1 when there is
	/// none.
	/// </summary>
	private int mIndexToRemove = -1;
	
	void Awake () {
		numberFoundedItemsText.Text = string.Empty;
		numberFoundedItemsProgress.Value = 0f;
	}
	
	void Start () {
		// These handler components must sit on the same GameObject; if one is missing,
		// GetComponent returns null and the call throws.
		GetComponent<StrikeLineCompletedHandler> ().RegisterAction (new StrikeLineCompletedAction (OnStrikeLineCompleted));
		GetComponent<FlyParticlesCompletedHandler> ().RegisterAction (new FlyParticlesCompletedAction (OnFlyParticlesCompleted));
		GetComponent<NumberFoundedItemsChangedHandler> ().RegisterAction (new NumberFoundedItemsChangedAction (OnNumberFoundedItemsChanged));
		// Seeds the label, e.g. "0/5". The progress bar is left at 0 until the first change event
		// arrives.
		numberFoundedItemsText.Text = Singleton<SearchController>.GetSingleton(false).GetNumberFoundedObjects ().ToString () + "/" + Singleton<SearchController>.GetSingleton(false).GetTotalNumberSearchObjects ().ToString ();
	}
	
	private void OnNumberFoundedItemsChanged (int pNumberFoundedItems, int pTotalItems) {
		numberFoundedItemsText.Text = pNumberFoundedItems.ToString () + "/" + pTotalItems.ToString ();
		// The fraction of items found, e.g. 3 of 5 gives 0.6. A total of zero gives float NaN or
		// Infinity instead of an exception.
		numberFoundedItemsProgress.Value = (float)pNumberFoundedItems / (float)pTotalItems;
	}
	
	/// <summary>
	/// DayFigure mode gets a shadow; every other mode, including no window info at all, gets a text
	/// entry.
	/// </summary>
	public void Activate (SearchObjectInfo pSearchObjectInfo) {

		if (GS.currentEnterWindowInfo != null) {
			if (GS.currentEnterWindowInfo.RoomTimeMode == RoomModeState.DayFigure) {
				ActivateShadow (pSearchObjectInfo);
				return;
			}
		}
		ActivateText (pSearchObjectInfo);
	}
	
	private void ActivateText (SearchObjectInfo pSearchObjectInfo) {
		GameObject spritePrefab = PrefabsHolder.GetSearchSpriteTextPrefab ();
		GameObject spriteObject = Instantiate (spritePrefab) as GameObject;
		SpriteText spriteText = spriteObject.GetComponent<SpriteText> ();
		if (GS.currentEnterWindowInfo != null) {
			// Only DayText and NightText set the localized label; other non-figure modes keep the
			// prefab's text. With no window info, the label is always set.
			if (GS.currentEnterWindowInfo.RoomTimeMode == RoomModeState.DayText || GS.currentEnterWindowInfo.RoomTimeMode == RoomModeState.NightText) {
				spriteText.Text = pSearchObjectInfo.getTextLoc();
			}
		} else {
			spriteText.Text = pSearchObjectInfo.getTextLoc();
		}
		spriteObject.transform.parent = transform;
		float height = GetComponent<SpriteBase> ().height;
		// Spawns at the bottom edge of this panel (-height/2 of its own sprite) and then animates
		// up into its slot.
		spriteObject.transform.localPosition = new Vector3 (START_LOCAL_TEXTS_POS.x, - height * 0.5f, START_LOCAL_TEXTS_POS.z);
		
		// The new entry takes the next slot, equal to the list count. This lines up only while
		// Index values stay contiguous from 0.
		int index = (mSearchTextsInfoList.Count);
		// The count starts at 1; once it reaches 0, Update removes the entry.
		SearchTextInfo searchTextInfoItem = new SearchTextInfo (pSearchObjectInfo.ObjectId, 1, index, spriteText);
		mSearchTextsInfoList.Add (searchTextInfoItem);
		Animation anim = spriteObject.GetComponent<Animation>();
		if (!anim) {
			anim = spriteObject.AddComponent<Animation>();
		}
		// Drops any existing "Start" clip so that AddClip under the same name replaces it.
		AnimationClip old = anim.GetClip("Start");
		if (old) {
			anim.RemoveClip(old);
		}
		
		AnimationClip move = new AnimationClip();
		// A 0.2 s linear clip keeps x and z fixed and moves y to the slot's Y. For example, index
		// 2 on a non-type-2 device ends at 50 - 2*60 = -70.
		AnimationCurve xpos = AnimationCurve.Linear(0, spriteObject.transform.localPosition.x, 0.2F, spriteObject.transform.localPosition.x); 
		AnimationCurve ypos = AnimationCurve.Linear(0, spriteObject.transform.localPosition.y, 0.2F, GetLocalYForIndex(index));
		AnimationCurve zpos = AnimationCurve.Linear(0, spriteObject.transform.localPosition.z, 0.2F, spriteObject.transform.localPosition.z);
		
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xpos );
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.y", ypos );
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zpos );
		
		anim.AddClip(move, "Start");
		anim.Play ("Start");
	}
	
	/// <summary>
	/// Compares the trimmed, lowercased label with the lowercased argument; the argument is not
	/// trimmed. Returns the world position, or Vector3.zero when nothing matches.
	/// </summary>
	public Vector3 GetPositionOfSearchTextWithText(string text) {
		foreach (SearchTextInfo searchTextInfoItem in mSearchTextsInfoList) {
			if (searchTextInfoItem.SpriteText.Text.Trim().ToLower() == text.ToLower()) {
				return searchTextInfoItem.SpriteText.transform.position;
			}
		}
		return Vector3.zero;
	}

	private void ActivateShadow (SearchObjectInfo pSearchObjectInfo) {
		// Loads the shadow prefab named after the object id from Resources under "Shadows". If
		// none exists, Load returns null and Instantiate throws.
		string str_obj = "Shadows/" + pSearchObjectInfo.ObjectId;
		print ("generate object: " + str_obj);
		GameObject shadowPrefab = Resources.Load (str_obj, typeof (GameObject)) as GameObject;
		GameObject shadowObject = Instantiate (shadowPrefab) as GameObject;
		shadowObject.transform.parent = transform;
		float width = shadowObject.GetComponent<SpriteBase> ().width;
		float height = shadowObject.GetComponent<SpriteBase> ().height;
		// Sprites narrower than 3:1 are resized to SHADOW_HEIGHT tall, keeping their aspect ratio;
		// for example, 40x80 (ratio 0.5) becomes 25x50. Wider sprites keep their size.
		float textRatio = width / height;
		if (textRatio < 3f) {
			shadowObject.GetComponent<SpriteBase> ().SetSize (textRatio * SHADOW_HEIGHT, SHADOW_HEIGHT);
		}
		float bgHeight = GetComponent<SpriteBase> ().height;
		shadowObject.transform.localPosition = new Vector3 (START_LOCAL_SHADOW_POS.x, - bgHeight * 0.5f, START_LOCAL_SHADOW_POS.z);
		
		int index = mSearchShadowInfoList.Count;
		SearchShadowInfo searchShadowInfoItem = new SearchShadowInfo (pSearchObjectInfo.ObjectId, 1, index, shadowObject);
		mSearchShadowInfoList.Add (searchShadowInfoItem);
		Animation anim = shadowObject.GetComponent<Animation>();
		if (!anim) {
			anim = shadowObject.AddComponent<Animation>();
		}
		AnimationClip old = anim.GetClip("Start");
		if (old) {
			anim.RemoveClip(old);
		}
		
		AnimationClip move = new AnimationClip();
		AnimationCurve xpos = AnimationCurve.Linear(0, shadowObject.transform.localPosition.x, 0.2F, shadowObject.transform.localPosition.x); 
		AnimationCurve ypos = AnimationCurve.Linear(0, shadowObject.transform.localPosition.y, 0.2F, GetLocalYForIndex(index));
		AnimationCurve zpos = AnimationCurve.Linear(0, shadowObject.transform.localPosition.z, 0.2F, shadowObject.transform.localPosition.z);
		
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xpos );
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.y", ypos );
		move.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zpos );
		
		anim.AddClip(move, "Start");
		anim.Play ("Start");
	}
	
	private void OnFlyParticlesCompleted (SearchObjectInfo pSearchObjectInfo) {
		FindText (pSearchObjectInfo);
	}
	
	/// <summary>
	/// The strike-through has finished: this clears the flag FindText set and drops the text
	/// entry's count to 0, which Update then picks up for removal.
	/// </summary>
	private void OnStrikeLineCompleted (string pTextId) {
		mAnimated = false;
		SearchTextInfo searchTextInfo = GetSearchTextInfo (pTextId);
		if (searchTextInfo != null) {
			searchTextInfo.DecrementCount ();
		}
	}
	
	/// <summary>
	/// With no window info the mode defaults to DayText, the same choice Activate makes.
	/// </summary>
	public void FindText (SearchObjectInfo pSearchObjectInfo) {
		
		RoomModeState roomMode = RoomModeState.DayText;
		if (GS.currentEnterWindowInfo != null) {
			roomMode = GS.currentEnterWindowInfo.RoomTimeMode;
		}
		if (roomMode == RoomModeState.DayFigure) {
			mAnimated = true;
			// The shadow path has no strike animation, so the count drops at once and Update
			// removes the entry.
			SearchShadowInfo searchShadowInfo = GetSearchShadowInfo (pSearchObjectInfo);
			if (searchShadowInfo != null) {
				mFoundedItems ++;
				mAnimated = false;
				SearchShadowInfo searchShadowInfoItem = GetSearchShadowInfo (pSearchObjectInfo.ObjectId);
				if (searchShadowInfoItem != null) {
					searchShadowInfoItem.DecrementCount ();
				}
			}
		}
		else {
			mAnimated = true;
			// The text path does not lower the count here; removal waits for OnStrikeLineCompleted
			// with this entry's id.
			SearchTextInfo searchTextInfo = GetSearchTextInfo (pSearchObjectInfo);
			if (searchTextInfo != null) {
				mFoundedItems ++;
				StrikeLine strikeLine = searchTextInfo.SpriteText.gameObject.AddComponent<StrikeLine> ();
				strikeLine.StartStrike (searchTextInfo.Id, 0.3f);
			}	
		}
	}

	/// <summary>
	/// Once per frame, finds the first zero-count entry in the list for the current mode and starts
	/// its removal.
	/// </summary>
	void Update ()
	{
		RoomModeState roomMode = RoomModeState.DayText;
		if (GS.currentEnterWindowInfo != null) {
			roomMode = GS.currentEnterWindowInfo.RoomTimeMode;
		}
		if (roomMode == RoomModeState.DayFigure) {
			mIndexToRemove = -1;
			for (int i = 0; i < mSearchShadowInfoList.Count; i++) {
				if (mSearchShadowInfoList [i].Count == 0) {
					mIndexToRemove = i;
					break;
				}		
			}
			// Only one removal runs at a time; other zero-count entries wait for later frames,
			// after the shift coroutine clears mAnimated.
			if (mIndexToRemove >= 0 && !mAnimated) {
				mAnimated = true;
				// Slot and id are read before RemoveAt, because later entries shift into that slot
				// and the id is reported once shifting ends.
				int baseIndex = mSearchShadowInfoList [mIndexToRemove].Index;
				string textId = mSearchShadowInfoList [mIndexToRemove].Id;
				// The coroutine holds the GameObject itself, so removing the entry from the list
				// straight after does not affect the fade-out.
				StartCoroutine (cor_AnimateAndDestroyShadowObject (mSearchShadowInfoList[mIndexToRemove].ShadowObject));
				mSearchShadowInfoList.RemoveAt (mIndexToRemove);
				StartCoroutine (shiftShadowList (baseIndex, textId));
			}
		}
		else {
			mIndexToRemove = -1;
			for (int i = 0; i < mSearchTextsInfoList.Count; i++) {
				if (mSearchTextsInfoList [i].Count == 0) {
					mIndexToRemove = i;
					break;
				}		
			}
			if (mIndexToRemove >= 0 && !mAnimated) {
				mAnimated = true;
				int baseIndex = mSearchTextsInfoList [mIndexToRemove].Index;
				string textId = mSearchTextsInfoList [mIndexToRemove].Id;
				// A text entry is destroyed at once, without a closing animation.
				Destroy (mSearchTextsInfoList [mIndexToRemove].SpriteText.gameObject);
				mSearchTextsInfoList.RemoveAt (mIndexToRemove);
				StartCoroutine (shiftList (baseIndex, textId));
			}
		}
	}

	/// <summary>
	/// Over 0.15 s, shrinks x and y scale to 0.1 and tints the material colour toward r 1 and g
	/// 0.8, then destroys the object. It reads the material through obj.renderer.
	/// </summary>
	private IEnumerator cor_AnimateAndDestroyShadowObject (GameObject obj) {
		float animationTime = 0.15f;

		Animation anim = obj.animation;
		if (!anim) {
			anim = obj.AddComponent<Animation>();
		}

		AnimationClip old = anim.GetClip("AnimateAndDestroy");
		if (old) {
			anim.RemoveClip(old);
		}
		
		AnimationCurve xsCurve = AnimationCurve.Linear (0, obj.transform.localScale.x, animationTime, 0.1f);
		AnimationCurve ysCurve = AnimationCurve.Linear (0, obj.transform.localScale.y, animationTime, 0.1f);
		AnimationCurve zsCurve = AnimationCurve.Linear (0, obj.transform.localScale.z, animationTime, obj.transform.localScale.z);

		AnimationCurve rCurve = AnimationCurve.Linear (0, obj.renderer.material.GetColor ("_Color").r, animationTime, 1f);
		AnimationCurve gCurve = AnimationCurve.Linear (0, obj.renderer.material.GetColor ("_Color").g, animationTime, 0.8f);
		AnimationCurve bCurve = AnimationCurve.Linear (0, obj.renderer.material.GetColor ("_Color").b, animationTime, obj.renderer.material.GetColor ("_Color").b);
		
		AnimationClip clip = new AnimationClip();
		clip.SetCurve( string.Empty, typeof(Transform), "localScale.x", xsCurve );
		clip.SetCurve( string.Empty, typeof(Transform), "localScale.y", ysCurve );
		clip.SetCurve( string.Empty, typeof(Transform), "localScale.z", zsCurve );

		clip.SetCurve(string.Empty, typeof(Material), "_Color.r", rCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.g", gCurve);
		clip.SetCurve(string.Empty, typeof(Material), "_Color.b", bCurve);

		anim.AddClip(clip, "AnimateAndDestroy");
		anim.Play ("AnimateAndDestroy");

		yield return new WaitForSeconds (animationTime);
		Destroy (obj);

	}
	
	/// <summary>
	/// Walks the list in order and shifts each entry whose Index is above the removed slot, waiting
	/// for each move in turn. For example, removing slot 1 of 4 moves slots 2 and 3 up over 0.4 s;
	/// after that, mAnimated clears and the id goes to SearchController.
	/// </summary>
	private IEnumerator shiftShadowList (int baseIndex, string textId) {
		for (int i = 0; i < mSearchShadowInfoList.Count; i++) {
			if (mSearchShadowInfoList [i].Index > baseIndex) {
				yield return StartCoroutine (shiftShadow (mSearchShadowInfoList [i]));
			}
		}
		mAnimated = false;
		Singleton<SearchController>.GetSingleton(false).FoundInfo (textId);
	}
	
	private IEnumerator shiftShadow (SearchShadowInfo pSearchShadowInfo) {
		GameObject shadowObject = pSearchShadowInfo.ShadowObject;
		Animation anim = shadowObject.GetComponent<Animation>();
		if (!anim) {
			anim = shadowObject.gameObject.AddComponent<Animation>();
		}
		
		AnimationClip old = anim.GetClip("Shift");
		if (old) {
			anim.RemoveClip(old);
		}
		
		AnimationCurve xc = AnimationCurve.Linear (0, shadowObject.transform.localPosition.x, 0.2F, shadowObject.transform.localPosition.x);
		AnimationCurve yc = AnimationCurve.Linear (0, shadowObject.transform.localPosition.y, 0.2F, GetLocalYForIndex (pSearchShadowInfo.Index - 1));
		AnimationCurve zc = AnimationCurve.Linear (0, shadowObject.transform.localPosition.z, 0.2F, shadowObject.transform.localPosition.z);
		
		AnimationClip clip = new AnimationClip();
		clip.SetCurve( string.Empty, typeof(Transform), "localPosition.x", xc );
		clip.SetCurve( string.Empty, typeof(Transform), "localPosition.y",yc );
		clip.SetCurve( string.Empty, typeof(Transform), "localPosition.z",  zc);
		anim.AddClip(clip, "Shift");
		anim.Play ("Shift");
		
		// Index drops only after the move ends, so the target above was computed as the old index
		// minus one.
		yield return new WaitForSeconds (anim.GetClip ("Shift").length);
		pSearchShadowInfo.Index --;
	}
	
	/// <summary>
	/// The text-list version of shiftShadowList, with the same ordering and the same final report
	/// to SearchController.
	/// </summary>
	private IEnumerator shiftList (int baseIndex, string textId) {
		for (int i = 0; i < mSearchTextsInfoList.Count; i++) {
			if (mSearchTextsInfoList [i].Index > baseIndex) {
				yield return StartCoroutine (shiftText (mSearchTextsInfoList [i]));
			}
		}
		mAnimated = false;
		Singleton<SearchController>.GetSingleton(false).FoundInfo (textId);
	}
	
	private IEnumerator shiftText (SearchTextInfo pSearchTextInfo) {
		SpriteText spriteText = pSearchTextInfo.SpriteText;
		Animation anim = spriteText.GetComponent<Animation>();
		if (!anim) {
			anim = spriteText.gameObject.AddComponent<Animation>();
		}
		
		AnimationClip old = anim.GetClip("Shift");
		if (old) {
			anim.RemoveClip(old);
		}
		
		AnimationCurve xc = AnimationCurve.Linear (0, spriteText.transform.localPosition.x, 0.2F, spriteText.transform.localPosition.x);
		AnimationCurve yc = AnimationCurve.Linear (0, spriteText.transform.localPosition.y, 0.2F, GetLocalYForIndex (pSearchTextInfo.Index - 1));
		AnimationCurve zc = AnimationCurve.Linear (0, spriteText.transform.localPosition.z, 0.2F, spriteText.transform.localPosition.z);
		
		AnimationClip clip = new AnimationClip();
		clip.SetCurve( string.Empty, typeof(Transform), "localPosition.x", xc );
		clip.SetCurve( string.Empty, typeof(Transform), "localPosition.y",yc );
		clip.SetCurve( string.Empty, typeof(Transform), "localPosition.z",  zc);
		anim.AddClip(clip, "Shift");
		anim.Play ("Shift");
		
		yield return new WaitForSeconds (anim.GetClip ("Shift").length);
		pSearchTextInfo.Index --;
	}
	
	/// <summary>
	/// Slot Y is the mode's start Y minus index * VERTICAL_MARGIN; for example, text slot 3 on a
	/// type-2 device is 30 - 180 = -150.
	/// </summary>
	private float GetLocalYForIndex (int index) {
		RoomModeState roomMode = RoomModeState.DayText;
		if (GS.currentEnterWindowInfo != null) {
			roomMode = GS.currentEnterWindowInfo.RoomTimeMode;
		}
		if (roomMode == RoomModeState.DayFigure) {
			return START_LOCAL_SHADOW_POS.y - index * VERTICAL_MARGIN;
		}
		else {
			return START_LOCAL_TEXTS_POS.y - index * VERTICAL_MARGIN;
		}
	}
	
	public bool IsAnimated {
		get { return false; }
	}
	
	/// <summary>
	/// Lookups search linearly by object id and return the first match, so with duplicate ids only
	/// the first entry is found. They return null when there is no match.
	/// </summary>
	private SearchTextInfo GetSearchTextInfo (SearchObjectInfo pSearchObjectInfo) {
		return GetSearchTextInfo (pSearchObjectInfo.ObjectId);
	}
	
	private SearchShadowInfo GetSearchShadowInfo (SearchObjectInfo pSearchObjectInfo) {
		return GetSearchShadowInfo (pSearchObjectInfo.ObjectId);
	}
	
	private SearchTextInfo GetSearchTextInfo (string pTextId) {
		for (int i = 0; i < mSearchTextsInfoList.Count; i ++) {
			if (mSearchTextsInfoList[i].Id == pTextId) {
				return mSearchTextsInfoList[i];
			}
		}
		return null;
	}
	
	private SearchShadowInfo GetSearchShadowInfo (string pShadowId) {
		for (int i = 0; i < mSearchShadowInfoList.Count; i ++) {
			if (mSearchShadowInfoList[i].Id == pShadowId) {
				return mSearchShadowInfoList[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// World position of the text entry, used as the particle target; Vector3.zero when the id is
	/// not listed.
	/// </summary>
	public Vector3 GetSearchTextPosition (string pTextId) {
		for (int i = 0; i < mSearchTextsInfoList.Count; i ++) {
			if (mSearchTextsInfoList[i].Id == pTextId) {
				return mSearchTextsInfoList[i].SpriteText.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	/// <summary>
	/// Same as GetSearchTextPosition, for shadow entries.
	/// </summary>
	public Vector3 GetSearchShadowPosition (string pShadowId) {
		for (int i = 0; i < mSearchShadowInfoList.Count; i ++) {
			if (mSearchShadowInfoList[i].Id == pShadowId) {
				return mSearchShadowInfoList[i].ShadowObject.transform.position;
			}
		}
		return Vector3.zero;
	}
	
	public int FoundedItems {
		get { return mFoundedItems; }
	}
	
	/// <summary>
	/// Draws a red sphere at text slot 0 in the editor scene view.
	/// </summary>
	private void OnDrawGizmos () {
		Vector3 v = transform.TransformPoint (START_LOCAL_TEXTS_POS);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (v, 5);
	}
}
/// <summary>
/// One shadow entry: its id, its mutable slot index, its remaining count, and the GameObject that
/// SearchList destroys on removal.
/// </summary>
public class SearchShadowInfo
{
	private string mId;
	private int mListIndex;
	private int mCount;
	private GameObject mShadowObject;
	
	public SearchShadowInfo (string pId, int pCount, int pListIndex, GameObject pShadowObject)
	{
		mId = pId;
		mCount = pCount;
		mListIndex = pListIndex;
		mShadowObject = pShadowObject;
	}
	
	public GameObject ShadowObject {
		get { return mShadowObject; }
	}
	
	public int Index {
		get {
			return mListIndex;
		}
		set {
			mListIndex = value;
		}
	}
	
	public int Count {
		get { return mCount; }
	}
	
	public string Id {
		get { return mId; }
	}
	
	/// <summary>
	/// Has no lower bound; the count can go below 0, and Update removes an entry only at exactly 0.
	/// </summary>
	public void DecrementCount ()
	{
		mCount--;
	}
}

/// <summary>
/// The text counterpart of SearchShadowInfo, holding the SpriteText shown in the list.
/// </summary>
public class SearchTextInfo
{
	private string mId;
	private int mListIndex;
	private int mCount;
	private SpriteText mSpriteText;
	
	public SearchTextInfo (string pId, int pCount, int pListIndex, SpriteText pSpriteText)
	{
		mId = pId;
		mCount = pCount;
		mListIndex = pListIndex;
		mSpriteText = pSpriteText;
	}
	
	public SpriteText SpriteText {
		get { return mSpriteText; }
	}
	
	public int Index {
		get {
			return mListIndex;
		}
		set {
			mListIndex = value;
		}
	}
	
	public int Count {
		get { return mCount; }
	}
	
	public string Id {
		get { return mId; }
	}
	
	public void DecrementCount ()
	{
		mCount--;
	}
}
