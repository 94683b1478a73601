/*
 * Static helpers shared by the game: cached camera lookups and point conversion between the main
 * and pinch cameras, raycast hit names, a stack of open windows, lazily loaded effect prefabs,
 * typed object searches, splitting seconds into hours, minutes and seconds, tolerance comparisons
 * and a per-level item count. Cached cameras and prefabs are fetched again whenever Unity's bool
 * test reports them missing or destroyed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;

public static class U
{
#region Camera
	private static Camera mPinchCamera = null;
	private static Camera mMainCamera = null;

	private static System.Random mRandom = new System.Random ();
	
	public static System.Random Rand {
		get {
			return mRandom;
		}
	}
	
	public static int GetRandomUnit()
	{
		// Next never returns a negative number, so the sign follows its parity, with close to even
		// odds.
		if (Rand.Next() % 2 == 0)
			return 1; // (0;MAX_INT).
		else
			return -1; // (MIN_INT;0).
	}
	
	/// <summary>
	/// Maps a point through screen space: world to screen with one camera, then screen to world
	/// with the other, with z set to 0. Both cameras must exist; otherwise an error is logged and
	/// zero is returned.
	/// </summary>
	public static Vector3 MC2PC (Vector3 mcPoint)
	{
		if (MainCamera () && PinchCamera ()) {
			Vector3 screenPos = MainCamera ().WorldToScreenPoint (mcPoint);
			Vector3 pcPoint = PinchCamera ().ScreenToWorldPoint (screenPos);
			return new Vector3 (pcPoint.x, pcPoint.y, 0);
		} else {
			Debug.LogError ("Not exist one from camers");
			return Vector3.zero;
		}
	}

	public static Vector3 PC2MC (Vector3 pcPoint)
	{
		if (MainCamera () && PinchCamera ()) {
			Vector3 screenPos = PinchCamera ().WorldToScreenPoint (pcPoint);
			Vector3 mcPoint = MainCamera ().ScreenToWorldPoint (screenPos);
			return new Vector3 (mcPoint.x, mcPoint.y, 0);
		} else {
			Debug.LogError ("Not exist one from camers");
			return Vector3.zero;
		}
	}
			
	public static Camera PinchCamera ()
	{
		// Looked up by the GameObject name "PinchCamera"; while no such object exists, every call
		// searches again and returns null.
		if (!mPinchCamera) {
			GameObject go = GameObject.Find ("PinchCamera");
			if (go) {
				mPinchCamera = go.GetComponent<Camera> ();
			}
		}
		return mPinchCamera;
	}
	
	public static Camera MainCamera ()
	{
		if (!mMainCamera) {
			mMainCamera = Camera.main;
		}
		return mMainCamera;
	}
	
	private static string CameraHitName (Camera camera, Vector2 position)
	{
		Ray ray = camera.ScreenPointToRay (position);
		RaycastHit hit = new RaycastHit ();
		
		// Returns the name of the first collider hit, or an empty string when the ray hits
		// nothing.
		if (Physics.Raycast (ray, out hit)) {
			return hit.transform.name;
		} else {
			return string.Empty;
		}
	}
	
	public static string PinchCameraHitName (Vector2 position)
	{
		return CameraHitName (PinchCamera (), position);
	}
	
	public static string MainCameraHitName (Vector2 position)
	{
		return CameraHitName (MainCamera (), position);
	}

#endregion
	
#region Windows Management

	private static Stack<GameObject> mWindowStack = new Stack<GameObject>();
	
	public static void AddToStack (GameObject go)
	{
		mWindowStack.Push (go);
	}
	
	public static void RemoveFromStack ()
	{
		// Pops the top window whatever object is closing; an empty stack is left as it is.
		if (mWindowStack.Count > 0)
			mWindowStack.Pop();
	}

	public static bool WindowStackIsEmpty 
	{
		get {
			return mWindowStack.Count == 0;
		}
	}
#endregion
		
#region Prefabs management	
	private static GameObject mStrikeLineRendererPrefab = null;
	private static GameObject mCircleParticlesPrefab = null;
	private static GameObject mSearchSpriteTextPrefab = null;
	
	/// <summary>
	/// Returns true whenever a load was tried, even if the resource was not found and prefab stays
	/// null.
	/// </summary>
	public static bool LoadPrefabIfNeeded (ref GameObject prefab, string resourcePath)
	{
		if (!prefab) {
			prefab = Resources.Load (resourcePath, typeof(GameObject)) as GameObject;
			return true;
		}
		return false;
	}
		
	public static GameObject GetLineStrikeRendererPrefab ()
	{
		LoadPrefabIfNeeded (ref mStrikeLineRendererPrefab, "Effects/StrikeLineRenderer");
		return mStrikeLineRendererPrefab;
	}
	
	public static GameObject GetCircleParticlesPrefab ()
	{
		LoadPrefabIfNeeded (ref mCircleParticlesPrefab, "Effects/CircleParticles1");
		return mCircleParticlesPrefab;
	}
	
	public static GameObject GetSearchSpriteTextPrefab ()
	{
		LoadPrefabIfNeeded (ref mSearchSpriteTextPrefab, "SearchSpriteText");
		return mSearchSpriteTextPrefab;
	}
	
	public static T FindObjectOfType<T> ()
	{
		object obj = UnityEngine.Object.FindObjectOfType (typeof(T));
		return (T)obj;
	}
	
	public static T[] FindObjectsOfType<T> ()
	{
		object objArray = UnityEngine.Object.FindObjectsOfType (typeof(T));
		return (T[])objArray;
	}
#endregion
	
	private const float EPS = 0.01f;

	/*	Calc:
		0:00:00 
		1:00:00 - 3600 s
		2:00:00 - 7200 s
		3:00:00 - 10800 s
		4:00:00 - 14400 s
		5:00:00 - 18000 s
		..
		0:01:00 - 60 s
		0:02:00 - 120 s
		0:03:00 - 180 s
		0:04:00 - 240 s
		0:05:00 - 300 s
		..
		0:00:00 - 0 s
		0:00:01 - 1 s
		0:00:02 - 2 s
		0:00:03 - 3 s
		0:00:04 - 4 s
		0:00:05 - 5 s
	*/
	// 10800 / 3600 = 3 -> Num hours 
	// (10800 % 3600) = 3600 / 60 = 0 -> Num minutes
	// (10800 % 3600) % 60 = 0   -> Num seconds
	
	public static int[] SEC2HMS (int pSecs)
	{
		// For example, 3725 s gives 1 hour with a remainder of 125, then 2 minutes and 5 seconds.
		int hours = pSecs / 3600; // Num hours.
		int timeRemain1 = pSecs % 3600; // Remain time.
		int minutes = timeRemain1 / 60; // Num minutes.
		int timeRemain2 = timeRemain1 % 60; // Remain time.
		int seconds = timeRemain2; // Num seconds.
		
		return new int[] {hours, minutes, seconds};
	}

	
	public static string FormatIntegerIntoTwoDigit(int val)
	{
		// Pads only one-character numbers: 7 gives "07", while 12 and -5 stay as they are.
		if (val.ToString().Length == 1)
			return "0" + val.ToString();
		else
			return val.ToString();
	}
	
	public static int GetNumberSearchObjectsForRoomLevel(RoomLevel pRoomLevel)
	{
		switch (pRoomLevel)
		{
			case RoomLevel.Beginner:
				return 4;
			case RoomLevel.Advanced:
				return 6;
			case RoomLevel.Detective:
				return 8;
			case RoomLevel.Explorer:
				return 10;
			case RoomLevel.Hunter:
				return 12;
		}
		// Any level not listed falls back to the Beginner count of 4.
		return 4;
	}
	
	public static bool IsFloatsEquals(float fNumber1, float fNumber2)
	{
		// The tolerance is inclusive, so 1.0 and 1.005 count as equal.
		return Mathf.Abs(fNumber1 - fNumber2) <= EPS;
	}
	
	public static bool IsVectorsEquals(Vector3 pVec1, Vector3 pVec2)
	{
		// Each axis is compared on its own, so vectors that differ by 0.01 on every axis still
		// count as equal.
		return Mathf.Abs(pVec1.x - pVec2.x) <= EPS && 
				Mathf.Abs(pVec1.y - pVec2.y) <= EPS && 
				Mathf.Abs(pVec1.z - pVec2.z) <= EPS;
	}
	
	public static bool stringNotEqualAll(string str, string[] arr)
	{
		// True when str matches no element; an empty array gives true.
		bool result = true;
		foreach (string s in arr)
			if (s == str)
			{
				result = false;
				break;
			}
		return result;
	}
}
