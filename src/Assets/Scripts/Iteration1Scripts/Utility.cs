/*
 * Static helpers shared across the game: flags for active and modal dialogs with a dark overlay,
 * the current game mode with change notification, a lock flag, screen-point raycasts, time
 * formatting, random helpers, spawning of dialogs, toasts, effects and sync or wait overlays, and
 * small conversions. All state lives in static fields, so every caller sees the same dialog, mode,
 * lock and cached-prefab values for the whole run. Prefab fields are filled from Resources or
 * PrefabsHolder on first use and then reused. Instance fields hold the most recent object made by
 * the method that sets them, and the matching Destroy or Disable method removes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Net.NetworkInformation;
using System.Text;

public static class Utility {
	public static bool wasLoginFacebookRoom = false;
	public static bool questsAdded = false;

	/// <summary>
	/// True while some dialog has claimed the screen. SetActiveDialog creates its overlay only when
	/// this was false.
	/// </summary>
	private static bool existActiveDialog = false;
	private static bool existModalDialog = false;
	private static GameObject darkTexturePrefab = null;
	private static GameObject darkTextureInstance = null;
	private static GameObject waitTexturePrefab = null;
	private static GameObject waitTextureInstance = null;
	
	public static bool ExistActiveDialog {
		get {
			return existActiveDialog;
		}
	}

	public static bool ExistModalDialog {
		get { 
			return existModalDialog;
		}
	}
	
	/// <summary>
	/// Marks a dialog active without an overlay. A later SetActiveDialog then finds the flag
	/// already set and creates no overlay either.
	/// </summary>
	public static void SetActiveDialogWithoutDark() {
		existActiveDialog = true;
	}
	
	public static void DisableActiveDialogWithoutDark() {
		existActiveDialog = false;
	}
	
	/// <summary>
	/// Claims the active-dialog flag and spawns the dark overlay at z -21. Calling it again while
	/// the flag is set does nothing, so at most one overlay is tracked.
	/// </summary>
	public static void SetActiveDialog() {
		if (!existActiveDialog) {
			existActiveDialog = true;
			
			if (!darkTexturePrefab) {
				darkTexturePrefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
			}
			darkTextureInstance = (GameObject)Component.Instantiate(darkTexturePrefab, new Vector3(0f, 0f, -21f), Quaternion.identity);
		}
	}

	/// <summary>
	/// Same as the parameterless version, but the overlay is placed at pos.
	/// </summary>
	public static void SetActiveDialog(Vector3 pos) {
		if (!existActiveDialog) {
			existActiveDialog = true;

			if (!darkTexturePrefab) {
				darkTexturePrefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
			}
			
			darkTextureInstance = (GameObject)Component.Instantiate(darkTexturePrefab, pos, Quaternion.identity);
		}
	}

	/// <summary>
	/// Returns a fresh overlay that no flag or field tracks, so the caller must destroy it;
	/// DisableActiveDialog will not.
	/// </summary>
	public static GameObject CreateDarkTexture(Vector3 position) {
		if (!darkTexturePrefab) {
			darkTexturePrefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
		}
		return (GameObject)Component.Instantiate(darkTexturePrefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Clears the flag and destroys the tracked overlay. When the flag is already false, this is a
	/// no-op.
	/// </summary>
	public static void DisableActiveDialog() {
		if (existActiveDialog) {
			existActiveDialog = false;
			if (darkTextureInstance) {
				Component.Destroy(darkTextureInstance);
			}
		}
	}
	
	#region RandomOrderGenerator Functions
	
	/// <summary>
	/// This flag is independent of the active-dialog flag. BankController and BankPanel refuse to
	/// open or close the bank while it is set.
	/// </summary>
	public static void SetModalDialog() {
		Debug.Log("modal dialog enabled");
		existModalDialog = true;
	}
	
	public static void DisableModalDialog() {
		Debug.Log("modal dialog disabled");
		existModalDialog = false;
	}

	
	#endregion
	/// <summary>
	/// Starts as Common and is changed only through sm.
	/// </summary>
	private static GameMode currentMode = GameMode.Common;
	
	/// <summary>
	/// Stores the new mode before notifying, so handlers that read gm already see it. Each handler
	/// from GS.FindObjs receives (old, new), even when the two are equal.
	/// </summary>
	public static void sm(GameMode mode) {
		GameMode oldMode = currentMode;
		currentMode = mode;

		GameModeChangedHandler[] handlers = GS.FindObjs<GameModeChangedHandler>();

		for(int i=0; i<handlers.Length; i++)
		{
			handlers[i].OnGameModeChanged(oldMode,currentMode);
		}
	}
	
	public static GameMode gm {
		get {
			return currentMode;
		}
	}
	
	private static bool _gameLocked = false;
	
	public static void SetLock() {
		_gameLocked = true;
	}
	
	public static void Unlock() {
		_gameLocked = false;
	}
	
	public static bool Locked {
		get {
			return _gameLocked;
		}
	}
	
	/// <summary>
	/// Casts a ray from Camera.main through the screen point and returns the name of the transform
	/// of the first collider hit, or an empty string when nothing is hit.
	/// </summary>
	public static string MCObjName(Vector2 pos) {
		Ray ray = Camera.main.ScreenPointToRay(pos);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit)) {
			return hit.transform.name;
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// Like MCObjName but through the pinch camera. It returns an empty string on a miss and also
	/// when PinchController or its camera is missing.
	/// </summary>
	public static string PCObjName(Vector2 pos) {
		if(PinchController.Instance && PinchController.Instance.PinchCamera)
		{
			Camera camera = PinchController.Instance.PinchCamera;
			
			Ray ray = camera.ScreenPointToRay(pos);
			
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				return hit.transform.name;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Splits seconds into zero-padded strings. For example, 3725 gives hours 1 → "01", a remainder
	/// of 125, minutes 2 → "02" and seconds 5 → "05". Hours are not wrapped at 24, so 360000 gives
	/// "100".
	/// </summary>
	public static void SecsToHMS(int secs, out string hh, out string mm, out string ss) {
		int hhVal = secs / 3600;
		hh = hhVal.ToString();
		if(hh.Length == 1)
			hh = "0" + hh;
		
		secs -= hhVal * 3600;
		int mmVal = secs / 60;
		mm = mmVal.ToString();
		if(mm.Length == 1)
			mm = "0" + mm;
		
		int ssVal = secs - mmVal * 60;
		ss = ssVal.ToString();
		if(ss.Length == 1)
			ss = "0" + ss;
	}
	
	/// <summary>
	/// Joins the padded parts, so 3725 becomes "01:02:05".
	/// </summary>
	public static string getHMSString(int seconds) {
		string hh, mm, ss;
		SecsToHMS(seconds, out hh, out mm, out ss);
		return hh + ":" + mm + ":" + ss;
	}
	
	/// <summary>
	/// Integer form of the same split: 3725 gives h 1, m 2, s 5.
	/// </summary>
	public static void GetHMSFromSeconds(int pSeconds, out int h, out int m, out int s) {
		h = pSeconds / 3600;
		
		int ss = pSeconds - h * 3600;
		
		m = ss / 60;
		
		ss = ss - m * 60;
		
		s = ss;
	}
	
	public static int MinToSecs(int min) {
		return min * 60;
	}
	
	/// <summary>
	/// Scales Random.value into the range. For example, min 2, max 6 and a value of 0.25 give 3.
	/// Random.value can reach both ends, so max itself can be returned.
	/// </summary>
	public static float GetRandomInRange(float min, float max) {
		return (min + UnityEngine.Random.value * (max - min));
	}

	/// <summary>
	/// x and y are drawn independently from the same range, and z is always 0.
	/// </summary>
	public static Vector3 GetRandomInRange2d(float min, float max) {
		return new Vector3(GetRandomInRange(min, max), GetRandomInRange(min, max), 0.0f);
	}

	#region CreateObjectFunctions
	
	/// <summary>
	/// Hard-wired to false.
	/// </summary>
	public static bool ToolsDialogVisible {
		get { 
			return false;
		}
	}
	
	/// <summary>
	/// Loads the prefab on every call without caching it and spawns it at z -20.
	/// </summary>
	public static void ShowNotEnoughMoneyDialog() {
		GameObject notEnoughMoneyDialogPrefab = Resources.Load("Dialogs/NotEnoughMoneyDialog", typeof(GameObject)) as GameObject;
		GameObject.Instantiate(notEnoughMoneyDialogPrefab, new Vector3(0f, 0f, -20f), Quaternion.identity);
	}
	
	/// <summary>
	/// Spawns the dialog at z -160 and passes both actions to UniversalDialog.Setup. Returns the
	/// instance, or null when PrefabsHolder supplies no prefab.
	/// </summary>
	public static GameObject ShowUniversalDialog(string title, string message, GameObject obj, System.Action positiveAction, System.Action negativeAction) {
		GameObject universalDialogPrefab = PrefabsHolder.GetUniversalDialogPrefab();
		if (universalDialogPrefab) {
			GameObject universalDialogInstance = GameObject.Instantiate(universalDialogPrefab, new Vector3(0f, 0f, -160f), Quaternion.identity) as GameObject;
			universalDialogInstance.GetComponent<UniversalDialog>().Setup(title, message, obj, positiveAction, negativeAction);
			return universalDialogInstance;
		}
		return null;
	}
	
	/// <summary>
	/// Loads by Resources path and instantiates with the prefab's own transform. Logs and returns
	/// null when the path loads nothing.
	/// </summary>
	public static GameObject CreateObject(string resourceId) {
		GameObject resourcePrefab = Resources.Load(resourceId, typeof(GameObject)) as GameObject;
		if (resourcePrefab) {
			return GameObject.Instantiate(resourcePrefab) as GameObject;
		} else {
			Debug.Log("Prefab not exist: " + resourceId);
		}
		return null;
	}

	public static GameObject CreateObject(GameObject prefab) {
		return (GameObject)GameObject.Instantiate(prefab);
	}
	
	/// <summary>
	/// The new object has no parent, so setting localPosition places it in world space. A failed
	/// load passes null through.
	/// </summary>
	public static GameObject CreateObject(string resourceId, Vector3 position) {
		GameObject obj = CreateObject(resourceId);
		if (obj) {
			obj.transform.localPosition = position;
			return obj;
		}
		return null;
	}

	/// <summary>
	/// Holds only the latest ellipse effect. A second CreateEllipseEffect overwrites the reference,
	/// and DestroyEllipseEffect can no longer reach the first one.
	/// </summary>
	public static GameObject ellipseEffect = null;

	public static void CreateEllipseEffect(Vector3 position) {
		GameObject ellipseEffectPrefab = Resources.Load("Effects/EllipseController", typeof(GameObject)) as GameObject;
		GameObject ellipseEffectInstance = GameObject.Instantiate(ellipseEffectPrefab, position, Quaternion.identity) as GameObject;
		ellipseEffect = ellipseEffectInstance;
	}

	public static void DestroyEllipseEffect() {
		if (ellipseEffect) {
			Component.Destroy(ellipseEffect);
		}
	}
	
	public static void FireSparks(Vector3 position) {
		GameObject sparksPrefab = Resources.Load("Effects/Sparks", typeof(GameObject)) as GameObject;
		GameObject.Instantiate(sparksPrefab, position, Quaternion.identity);
	}
	/// <summary>
	/// Subtracts a fixed tick offset from the UTC tick count and divides by 10,000,000 ticks per
	/// second, giving whole seconds.
	/// </summary>
	public static long GetCurrentEpoch() {
		return (System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
	}
	
	public static int GetDaysFromEpoch(long epoch) {
		return (int) epoch / (24 * 3600);
	}
	
	/// <summary>
	/// Gives fractional days; for example, 129600 seconds gives 1.5.
	/// </summary>
	public static double GetDaysFromEpochD(long epoch) {
		return epoch / (24.0 * 3600.0);
	}

	/// <summary>
	/// Spawns at z -490. Each call makes a new instance, and only the latest is kept for
	/// DestroyWaitTexture.
	/// </summary>
	public static void CreateWaitTexture() {
		if (!waitTexturePrefab) {
			waitTexturePrefab = Resources.Load("WaitTexture", typeof(GameObject)) as GameObject;
		}
		waitTextureInstance = GameObject.Instantiate(waitTexturePrefab, new Vector3(0f, 0f, -490f), Quaternion.identity) as GameObject;
	}
	
	public static void DestroyWaitTexture() {
		if (waitTextureInstance) {
			Component.Destroy(waitTextureInstance);
		}
	}
	
	#endregion
	
	public static Vector3 ApplyZ(Vector3 vec, float z) {
		return new Vector3(vec.x, vec.y, z);
	}
	
	/// <summary>
	/// Calls CollectLoot on every LootObject that GS.FindObjs returns.
	/// </summary>
	public static void CollectLootObjects() {
		LootObject[] lootObjects = GS.FindObjs<LootObject>();
		
		for(int i=0;i<lootObjects.Length;i++)
		{
			lootObjects[i].CollectLoot();
		}
	}
	
	/// <summary>
	/// Filled from PrefabsHolder on the first ShowLevelUpWindow call and reused afterwards.
	/// </summary>
	private static GameObject _levelUpWndPrefab = null;

	public static void ShowLevelUpWindow() {
		if (!_levelUpWndPrefab) {
			_levelUpWndPrefab = PrefabsHolder.GetLevelUpWindowPrefab();
		}
		
		GameObject.Instantiate(_levelUpWndPrefab, new Vector3(0.0f, 0.0f, -100.0f), Quaternion.identity);
	}
	
	/// <summary>
	/// Lists of 0, 1 or 2 items come back as the same instance, unshuffled. Longer lists are copied
	/// and only the copy is shuffled, so sourceList is left untouched.
	/// </summary>
	public static List<InventoryObjectInfo> RandomizeList(List<InventoryObjectInfo> sourceList) {
		if (sourceList.Count == 0) {
			return sourceList;
		}
		
		if (sourceList.Count == 1) {
			return sourceList;
		}
		
		if (sourceList.Count == 2) {
			return sourceList;
		}
		
		List<InventoryObjectInfo> randList = new List<InventoryObjectInfo>();
		for (int i = 0; i < sourceList.Count; i++) {
			randList.Add(sourceList[i]);
		}
		// Each position n from 1 upward swaps with randList[k], where k = GS.rndGen.Next(n + 1).
		// For example, at n 3 a k of 1 swaps items 1 and 3, while a k of 3 leaves item 3 in place.
		for (int n = 1; n < sourceList.Count; n++) {
			InventoryObjectInfo value = randList[n];
			int k = GS.rndGen.Next(n + 1);
			randList[n] = randList[k];
			randList[k] = value;
		}
		return randList;
		
	}

	/* Syncronizing State related functions */
	public static string GetMD5HashString(string unhashed) {
		// Hashes the ASCII bytes of the string. ASCIIEncoding turns non-ASCII characters into '?',
		// so strings that differ only in such characters produce the same hash.
		byte[] mybyte = ASCIIEncoding.ASCII.GetBytes(unhashed);
		System.Security.Cryptography.MD5 md = System.Security.Cryptography.MD5.Create();
		byte [] hash = md.ComputeHash(mybyte);
		
		StringBuilder sb = new StringBuilder();
		
		// Each of the 16 hash bytes becomes two lowercase hex digits, giving a 32-character
		// string.
		for (int i = 0; i < hash.Length; i++)
		    sb.Append(hash[i].ToString("x2"));
		
		return sb.ToString();
	}
	
	/* End Synchronizing State related functions */
	
	public static void EmitCollectionItem(string id, Vector3 position) {
		// Only ids that resolve to a CollectionsItem spawn anything; unknown ids and other object
		// types are ignored.
		InventoryObjectInfo objInfo = GS.resourceParser.GetObjectInfoForPrefabId(id);
		if (objInfo != null) {
			if (objInfo.ObjectType == InventoryObjectType.CollectionsItem) {
				GameObject obj = GameObject.Instantiate(objInfo.GetGamePrefab(), position, Quaternion.identity) as GameObject;
				// Tints the material grey through its _Color property.
				obj.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f));
				BoxCollider bc = obj.AddComponent<BoxCollider>();
				SpriteBase sb = obj.GetComponent<SpriteBase>();
				// The collider covers twice the sprite's width and height with zero depth. This
				// requires a SpriteBase on the prefab.
				Vector3 bcsize = new Vector3(sb.width, sb.height, 0);
				bc.size = 2 * bcsize;
				// Adds a TapReceiver and a CollectionObject, which is started with the same object
				// info.
				obj.AddComponent<TapReceiver>();
				CollectionObject collectionObject = obj.AddComponent<CollectionObject>();
				collectionObject.StartObject(objInfo);
			}
		}
	}
	
	/* Usage of arrows */
	public static void QuestCompletedArrow() {
	}
	
	/// <summary>
	/// Logs the character codes of a, z, A and Z, the bounds of the two ASCII letter ranges.
	/// </summary>
	public static void SafeString() {
		Debug.Log("a" + (int)'a');
		Debug.Log("z" + (int)'z');
		Debug.Log("A" + (int)'A');
		Debug.Log("Z" + (int)'Z');
	}
	
	public static GameObject CreateObjectFromPrefab(GameObject prefab, Vector3 position) {
		return GameObject.Instantiate(prefab, position, Quaternion.identity) as GameObject;
	}
	
	//synchronizing
	private static GameObject syncWindowPrefab = null;
	/// <summary>
	/// At most one sync window is tracked; CreateSyncWindow does nothing while it still exists.
	/// </summary>
	private static GameObject syncWindow = null;
	
	public static void CreateSyncWindow() {
		if (!syncWindowPrefab) {
			syncWindowPrefab = PrefabsHolder.GetSyncWindowPrefab();
		}
		if (!syncWindow) {
			syncWindow = GameObject.Instantiate(syncWindowPrefab) as GameObject;
		}
	}
	
	/// <summary>
	/// The reference is cleared after destroying, so the next CreateSyncWindow builds a new window.
	/// </summary>
	public static void DestroySyncWindow() {
		if (syncWindow) {
			GameObject.Destroy(syncWindow);
			syncWindow = null;
		}
	}
	
	//end synchronizing
	
	
	//MSGBOX AND TOAST
	public static void ShowMsgBox(string text, System.Action okAction, Vector3 pos) {
		// Loads the MsgBox prefab on every call, then passes text and okAction to MsgBox.Setup on
		// the instance.
		GameObject msgBoxPrefab = Resources.Load("MsgBox", typeof(GameObject)) as GameObject;
		GameObject msgBoxInst = GameObject.Instantiate(msgBoxPrefab, pos, Quaternion.identity) as GameObject;
		msgBoxInst.GetComponent<MsgBox>().Setup(text, okAction);
	}

	private static GameObject toastPrefab = null;

	/// <summary>
	/// Loads and caches the toast prefab once. If loading fails, nothing is shown and the next call
	/// tries again. The toast spawns at the fixed point (218, 260, -400).
	/// </summary>
	public static void ShowToast(string text) {
		if (!toastPrefab) {
			toastPrefab = Resources.Load("Dialogs/Toast", typeof(GameObject)) as GameObject;
		}
		if (toastPrefab) {
			GameObject toastInst = GameObject.Instantiate(toastPrefab, new Vector3(218, 260, -400), Quaternion.identity) as GameObject;
			toastInst.GetComponent<Toast>().Show(text);
		}
	}
	
	/// <summary>
	/// Same as the other overload, but the caller chooses the spawn position.
	/// </summary>
	public static void ShowToast(string text, Vector3 position) {
		if (!toastPrefab) {
			toastPrefab = Resources.Load("Dialogs/Toast", typeof(GameObject)) as GameObject;
		}
		if (toastPrefab) {
			GameObject toastInst = GameObject.Instantiate(toastPrefab, position, Quaternion.identity) as GameObject;
			toastInst.GetComponent<Toast>().Show(text);
		}
	}
	//END OF MSGBOX AD TOAST

	//PINCH META
	public static Camera GetPinchCamera() {
		// Returns the Camera on the GameObject tagged PinchCamera, or null when no such object is
		// found.
		GameObject cameraObj = GameObject.FindGameObjectWithTag("PinchCamera");
		if (cameraObj) {
			return cameraObj.GetComponent<Camera>();
		}
		return null;
	}

	/// <summary>
	/// Maps a point seen by the pinch camera to the world point at the same screen position under
	/// Camera.main, keeping the original z. Without a pinch camera, the input comes back unchanged.
	/// </summary>
	public static Vector3 Pinch2DefaultPosition(Vector3 pinchPosition) {
		Vector3 retVal = Vector3.zero;
		Camera camera = GetPinchCamera();
		if (camera) {
			Vector3 toScreenPoint = camera.WorldToScreenPoint(pinchPosition);
			// ScreenToWorldPoint treats the screen point's z, its depth from the pinch camera, as
			// the distance from the main camera. The line below then restores the original z.
			Vector3 toMainWorldSpace = Camera.main.ScreenToWorldPoint(toScreenPoint);
			Vector3 toCorrectedPoint = new Vector3(toMainWorldSpace.x, toMainWorldSpace.y, pinchPosition.z);
			
			retVal = toCorrectedPoint;
		} else {
			retVal = pinchPosition;
		}
		return retVal;
	}
	//END OF PINCH META

	//LoadPrefabIfNeeded
	public static void LoadPrefabIfNeeded(ref GameObject prefab, string prefabPath) {
		if (!prefab) {
			prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
		}
	}
	//END

	//DEBUG
	public static void PrintStringOnScreen(string msg) {
		// Writes to the GUIText that GS.FindObj returns, and does nothing when none comes back.
		GUIText guiText = GS.FindObj<GUIText>();
		if (guiText) {
			guiText.text = msg;
		}
	}
	//END

	public static void DeleteAllTransforms() {
		// Destroys the GameObject of every Transform that GS.FindObjs returns.
		Transform[] transforms = GS.FindObjs<Transform>();
		for (int i = 0; i < transforms.Length; i++) {
			Component.Destroy(transforms[i].gameObject);
		}
	}

	public static bool StringEqualsAny(string first, string opt1, string opt2) {
		if (first == opt1 || first == opt2) {
			return true;
		}
		return false;
	}

	public static int BoolToInt(bool b) {
		if (b) {
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Any non-zero value, including a negative one, counts as true.
	/// </summary>
	public static bool IntToBool(int i) {
		return i == 0 ? false : true;
	}

	/// <summary>
	/// Returns a random point within the radius on the XY plane; the two-argument Vector3
	/// constructor sets z to 0.
	/// </summary>
	public static Vector3 GetRandomCircleAddition(float pCircleRadius) {
		Vector2 randInCircle = UnityEngine.Random.insideUnitCircle * pCircleRadius;
		return new Vector3(randInCircle.x, randInCircle.y);
	}

	public static TextAsset loadTextAsset(string path) {
		return (TextAsset)Resources.Load(path, typeof(TextAsset));
	}

	public static Texture2D getDefaultAvatarTexture() {
		return Resources.Load("Avatars/1", typeof(Texture2D)) as Texture2D;
	}
}
