/*
 * Runs one hidden-object search scene. It picks a search group, queues that group's objects and
 * keeps at most five of them active at a time, moving each found object from the active list to
 * the found list. The pending, active and found lists hold SearchObjectInfo records matched by id
 * to the SearchObject components in mCurrentSearchObjects. When every object is found, or the room
 * timer runs out, the search ends: it stores a RoomResultInfo in GS, shows a dark overlay and
 * loads the main room three seconds later. It also broadcasts found-count changes, emits random
 * loot effects and briefly highlights targets.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class SearchController : Singleton<SearchController>
{
	#region Constants
	
	/// <summary>
	/// Cap on simultaneously active objects; ActivateNextIndeces fills free slots up to this many
	/// from the pending list.
	/// </summary>
	const int NUMBER_ACTIVE_OBJECTS = 5;
	
	#endregion
	
	#region Public fields
	
	public SearchGroup[] searchGroups;
	
	#endregion
	
	#region Non-public methods
    /// <summary>
    /// Infos move from pending to active to found, and only the found list counts toward the win.
    /// </summary>
    private List<SearchObjectInfo> mNotFoundedInfos = new List<SearchObjectInfo>();
    private List<SearchObjectInfo> mActiveInfos = new List<SearchObjectInfo>();
    private List<SearchObjectInfo> mFoundedInfos = new List<SearchObjectInfo>();

    private SearchGroup mActiveGroup;

    /// <summary>
    /// Loot chances and amounts read by cor_EmitLoot; each roll is independent, so one call can
    /// emit none, some or all three kinds.
    /// </summary>
    private float mSilverProb = 0.3f;
    private int mSilverCount = 20;
    private float mExpProb = 0.3f;
    private int mExpCount = 2;
    private float mEnergyProb = 0.15f;
    private int mEnergyCount = 1;
	
	/// <summary>
	/// Win target, taken from the pending count right after a group is activated and compared with
	/// the found list in VerifyToWin.
	/// </summary>
	private int numberToFound;
	
    private SearchObject[] mCurrentSearchObjects;
	
    private int mNumberSearchObjects;
    private int mNumberFoundedObjects;

	public int NumberSearchObjects
	{
		get { return mNumberSearchObjects; }
	}

	void Start()
	{
		// Resources load before any group is activated, because activation looks up infos through
		// R.GetSearchObjectInfo.
		R.LoadResources();
		// In tutorial mode StartTutorial activates a fixed group and starts no room timer;
		// otherwise a random group is chosen and the timer gets a level-dependent value.
		if(TutorialController.TutorialEnabled())
		{
			StartTutorial();
		}
		else
		{
			ActivateGroup();
			if(PinchController.Instance)
				PinchController.Instance.EnablePinch();
	        GetComponent<SearchTimerCompletedHandler>().RegisterAction(OnTimerCompleted);
			Singleton<SearchRoomTimer>.Instance.StartTimer(GetSearchTimeForRoom());
		}
	}
	
	void StartTutorial()
	{
		// Each matching tutorial stage activates Group0, hooks the timer handler and advances the
		// tutorial; any other stage leaves the scene with no active group.
		if(Singleton<TutorialController>.Instance.GetStage() == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM)
		{
			ActivateGroup("Group0");
			if(PinchController.Instance)
				PinchController.Instance.EnablePinch();
	        GetComponent<SearchTimerCompletedHandler>().RegisterAction(OnTimerCompleted);
			Singleton<TutorialController>.Instance.SetStage(TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW);
		}
		if(Singleton<TutorialController>.Instance.GetStage() == TutorialStages.CLICK_ON_BUTLERS_ROOM)
		{
			ActivateGroup("Group0");
			if(PinchController.Instance)
				PinchController.Instance.EnablePinch();
	        GetComponent<SearchTimerCompletedHandler>().RegisterAction(OnTimerCompleted);
			Singleton<TutorialController>.Instance.SetStage(TutorialStages.SEARCH_IN_BUTLERS_ROOM);
		}
	}
	
	int GetSearchTimeForRoom()
	{
		// The value shrinks with the player's room level, from 180 for Beginner to 80 for Hunter;
		// with no enter-window info or an unlisted level it is 180.
		if(GS.currentEnterWindowInfo != null)
		{
			switch(GS.currentEnterWindowInfo.PlayerRoomLevel)
			{
			case RoomLevel.Beginner:
				return 180;
			case RoomLevel.Advanced:
				return 150;
			case RoomLevel.Detective:
				return 120;
			case RoomLevel.Explorer:
				return 100;
			case RoomLevel.Hunter:
				return 80;
			}
		}
		return 180;
	}
    private void OnNumberFoundedObjectsChanged()
    {
        // Every NumberFoundedItemsChangedHandler found in the scene receives the found and total
        // counts, for example 3 of 12.
        NumberFoundedItemsChangedHandler[] handlers = GS.FindObjs<NumberFoundedItemsChangedHandler>();
        foreach (NumberFoundedItemsChangedHandler h in handlers)
        {
            h.OnNumberFoundedItemsChanged(mNumberFoundedObjects, mNumberSearchObjects);
        }
    }

    public int GetNumberFoundedObjects()
    {
        return mNumberFoundedObjects;
    }

    public int GetTotalNumberSearchObjects()
    {
        return mNumberSearchObjects;
    }

    private void OnTimerCompleted()
    {
		StartCoroutine(onTimerCompletedCor());
    }
	
	IEnumerator onTimerCompletedCor()
	{
		yield return new WaitForSeconds(3f);
		ExitSearchWithFail();
	}
	
    public void ExitSearchWithFail()
    {
        Utility.sm(GameMode.Common);
        // Builds the failure result from the found list and the group total; the remaining seconds
        // and scene name are added after it is stored in GS.
        RoomResultInfo currentRoomResult = new RoomResultInfo {
                                            itemsFounded = mFoundedInfos.Count,
                                            itemsAlways = mNumberSearchObjects,
                                            resultState = RoomResultState.Fail,
                                            roomSearchTime = (int)Singleton<SearchRoomTimer>.Instance.SearchTime
											};
        GS.wasLastRoom = true;
		GS.SetLastRoom(Singleton<SearchRoomInfo>.Instance.id);
        GS.currentRoomResult = currentRoomResult;
        GS.currentRoomResult.remainSeconds = Singleton<SearchRoomTimer>.Instance.GetRemainSeconds();
		GS.currentRoomResult.roomName = Application.loadedLevelName;
		StartCoroutine(cor_LoadMainRoom());
    }

    private void ActivateGroup()
    {
        // searchGroups must hold at least one group, since an empty array makes the modulo divide
        // by zero and throw.
        int index = GS.rndGen.Next() % searchGroups.Length;
        searchGroups[index].gameObject.SetActiveRecursively(true);
        mActiveGroup = searchGroups[index];
		
        SearchObject[] newCurrentSearchObjects = mActiveGroup.ActivateGroup();
        
		mCurrentSearchObjects = newCurrentSearchObjects;
        
		mNumberSearchObjects = newCurrentSearchObjects.Length;
        OnNumberFoundedObjectsChanged();

        // Infos are queued in the group's own order, so the first five become active first.
        for (int i = 0; i < newCurrentSearchObjects.Length; ++i)
        {
            mNotFoundedInfos.Add(R.GetSearchObjectInfo(newCurrentSearchObjects[i].id));
        }
		
		// Read before ActivateNextIndeces drains the pending list, so it equals the group's full
		// object count, for example 12.
		numberToFound = mNotFoundedInfos.Count;
        ActivateNextIndeces();
    }
    
	private void ActivateGroup(string pGroupName)
	{
		// Takes the first group with a matching name; with no match mActiveGroup keeps its
		// previous value, and if that is null nothing is activated.
		for(int i = 0; i < searchGroups.Length; ++i)
		{
			if(searchGroups[i].name == pGroupName)
			{
				mActiveGroup = searchGroups[i];
				break;
			}
		}
		if(mActiveGroup)
		{
			mActiveGroup.gameObject.SetActiveRecursively(true);
			SearchObject[] newCurrentSearchObjects = mActiveGroup.ActivateGroup();
	        
			mCurrentSearchObjects = newCurrentSearchObjects;
	        
			mNumberSearchObjects = newCurrentSearchObjects.Length;
	        OnNumberFoundedObjectsChanged();
	
	        for (int i = 0; i < newCurrentSearchObjects.Length; ++i)
	        {
	            mNotFoundedInfos.Add(R.GetSearchObjectInfo(newCurrentSearchObjects[i].id));
	        }
			
			numberToFound = mNotFoundedInfos.Count;
	        ActivateNextIndeces();
		}
	}
	
    private void ActivateNextIndeces()
    {
        // Fills free slots from the front of the pending list: with 3 active and 7 pending, 2 are
        // moved; with 0 active and 3 pending, all 3 are moved.
        int numberActivated = NUMBER_ACTIVE_OBJECTS - mActiveInfos.Count;
		int number = mNotFoundedInfos.Count;
        for (int i = 0; i < Math.Min(numberActivated, number); ++i)
        {
            SearchObjectInfo info = mNotFoundedInfos[0];
            mNotFoundedInfos.RemoveAt(0);
			// Each moved info is shown in the SearchList and on its matching SearchObject before
			// it is marked active.
			Singleton<SearchList>.Instance.Activate(info);
            ActivateSearchObject(info);
            mActiveInfos.Add(info);
        }
    }
    
    public void FoundInfo(string id)
    {
        // The id is looked up only among active infos. After the count and broadcast, either more
        // pending objects are activated or the success exit starts.
        SearchObjectInfo found = GetActiveInfo(id);
        mActiveInfos.Remove(found);
        mFoundedInfos.Add(found);
        mNumberFoundedObjects++;
        OnNumberFoundedObjectsChanged();
        if (!VerifyToWin())
        {
            ActivateNextIndeces();
        }
        else
        {
            ExitSearchWithSuccess();
        }
    }

    public void ExitSearchWithSuccess()
    {
        Utility.sm(GameMode.Common);
        // Unlike the failure result, this one sets needCountRecordTime and leaves resultState
        // unset.
        RoomResultInfo currentRoomResult = new RoomResultInfo {
                                            itemsFounded = mFoundedInfos.Count,
                                            itemsAlways = mNumberSearchObjects,
                                            roomSearchTime = (int)Singleton<SearchRoomTimer>.Instance.SearchTime,
											needCountRecordTime = true
											};
        GS.wasLastRoom = true;
		GS.SetLastRoom(Singleton<SearchRoomInfo>.Instance.id);
        GS.currentRoomResult = currentRoomResult;
        GS.currentRoomResult.remainSeconds = Singleton<SearchRoomTimer>.Instance.GetRemainSeconds();
		GS.currentRoomResult.roomName = Application.loadedLevelName;
		StartCoroutine(cor_LoadMainRoom());
    }
	
	IEnumerator cor_LoadMainRoom()
	{
		// The overlay and clock appear before the three-second wait, then the scene is chosen by
		// device type: types 1 and 5 load MainRoom, and every other type loads MainRoomHD.
		CreateTexture(true);
        yield return new WaitForSeconds(3f);
		if(FCBinding.GetDeviceType() == 1)
		{
        	Application.LoadLevel("MainRoom");
		}
		else if(FCBinding.GetDeviceType() == 5) 
		{
        	Application.LoadLevel("MainRoom");
		}
		else
		{
        	Application.LoadLevel("MainRoomHD");
		}
	}

    private void CreateTexture(bool pCreateClockSprite)
    {
        GameObject prefab = Resources.Load("DarkTextureHint", typeof(GameObject)) as GameObject;
        if (prefab)
        {
            // The overlay is placed at z -495; if the prefab cannot be loaded, neither the overlay
            // nor the clock is created.
            GameObject go = Instantiate(prefab, new Vector3(0f, 0f, -495f), Quaternion.identity) as GameObject;
            if (pCreateClockSprite)
            {
                CreateClockSprite(go.transform);
            }
        }
    }
	
    private void CreateClockSprite(Transform parent)
    {
        GameObject prefab = Resources.Load("ClockSprite", typeof(GameObject)) as GameObject;
        if (prefab)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(0f, 0f, -0.2f);
        }
    }
	
    private SearchObjectInfo GetActiveInfo(string id)
    {
        for (int i = 0; i < mActiveInfos.Count; ++i)
        {
            if (mActiveInfos[i].ObjectId == id)
            {
                return mActiveInfos[i];
            }
        }
        return null;
    }
	
    private bool VerifyToWin()
    {
        // True once the found list reaches numberToFound, for example 12 of 12.
        if (mFoundedInfos.Count == numberToFound)
		{
            return true;
		}
        return false;
    }

    private void ActivateSearchObject(SearchObjectInfo so)
    {
        for (int i = 0; i < mCurrentSearchObjects.Length; ++i)
        {
            if (mCurrentSearchObjects[i].id == so.ObjectId)
            {
                mCurrentSearchObjects[i].Activate(so);
                break;
            }
        }
    }
    

    public SearchObject FindActiveSearchObject()
    {
        // Scans every SearchObject that GS.FindObjs returns and gives back the first active one,
        // or null when none is active.
        SearchObject[] objs = GS.FindObjs<SearchObject>();
        for (int i = 0; i < objs.Length; ++i)
        {
            if (objs[i].IsActive)
            {
                return objs[i];
            }
        }
        return null;
    }

    public SearchObject FindActiveSearchObjectWichNameStartsWith(string pStartName)
    {
        SearchObject[] objs = GS.FindObjs<SearchObject>();
        for (int i = 0; i < objs.Length; ++i)
        {
            if (objs[i].IsActive && objs[i].name.StartsWith(pStartName))
            {
                return objs[i];
            }
        }
        return null;
    }
    
	public List<SearchObject> FindActiveSearchObjects()
	{
		SearchObject[] objs = GS.FindObjs<SearchObject>();
		List<SearchObject> result = new List<SearchObject>();
		for(int i = 0; i < objs.Length; ++i)
		{
			if(objs[i].IsActive)
			{
				result.Add(objs[i]);
			}
		}
		return result;
	}
	
	IEnumerator highlightTarget(GameObject target)
	{
		// Used only when target is missing at the start, and in that case the material is never
		// touched.
		Color oldColor = new Color(0.59f, 0.59f, 0.59f); // default grey color
		if (target)
		{
			oldColor = target.renderer.material.GetColor("_Color");
			// The target turns white for one second, then its previous _Color is restored if the
			// target still exists.
			target.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f));
		}
		

		yield return new WaitForSeconds(1f);
		
		if (target)
		{
			target.renderer.material.SetColor("_Color", oldColor);
		}
	}

    public void HightlightTarget(GameObject target)
    {
        StartCoroutine(highlightTarget(target));
    }

	IEnumerator cor_EmitLoot(Vector3 position)
	{
		if(Singleton<EffectsController>.Instance)
		{
			// Rolls are taken 0.2 seconds apart: 20 silver with chance 0.3, 2 experience with
			// chance 0.3 and 1 energy with chance 0.15. With no EffectsController nothing is
			// emitted.
			if(UnityEngine.Random.value <= this.mSilverProb)
			{
				Singleton<EffectsController>.Instance.EmitMoney(position, this.mSilverCount, 3f);
			}
			yield return new WaitForSeconds(0.2f);
			if(UnityEngine.Random.value <= this.mExpProb)
			{
				Singleton<EffectsController>.Instance.EmitExp(position, this.mExpCount, 3f);
			}
			yield return new WaitForSeconds(0.2f);
			if(UnityEngine.Random.value <= this.mEnergyProb)
			{
				Singleton<EffectsController>.Instance.EmitEnergy(position, this.mEnergyCount, 3f);
			}
		}
	}
	
    public void EmitLoot(Vector3 position)
    {
        StartCoroutine(cor_EmitLoot(position));
    }
	#endregion
}
