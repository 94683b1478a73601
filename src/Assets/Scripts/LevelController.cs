/*
 * Holds inspector-assigned references to a level's cameras, controllers, panels and UI manager.
 * verifySceneComponents logs one error per unassigned reference and then prints a completion
 * message. Start calls Utility.sm with GameMode.Search. Both methods are virtual, so subclasses
 * can replace or extend them.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	public Camera mainCamera;
	public Camera pinchCamera;
	public TapController tapController;
	public EffectsController effectController;
	public LastLevelWriter lastLevelWriter;
	public GameObject hierarchy;
	public PinchController pinchController;
	public SearchList searchList;
	public SearchRoomInfo searchRoomInfo;
	public SetLastRoomIdAndMode setLastRoomAndMode;
	public GameObject toolsPanel;
	public UIManager uiManager;
	
	/// <summary>
	/// This only reports problems: a missing reference stops nothing, and the completion message
	/// prints even after errors. Unity's object truth test also treats destroyed objects as
	/// unassigned.
	/// </summary>
	public virtual void verifySceneComponents ()
	{
		if (!mainCamera) {
			Debug.LogError("not setted main camera");
		}
		
		if (!pinchCamera) {
			Debug.LogError ("not setted pinch camera");
		}
		
		if (!tapController) {
			Debug.LogError ("not setted tap controller");
		}
		
		if (!effectController) {
			Debug.LogError ("not setted effects controller");
		}
		
		if (!lastLevelWriter) {
			Debug.LogError ("not setted last level writer");
		}
		
		if (!hierarchy) {
			Debug.LogError ("not setted hierarchy");
		}
		
		if (!pinchController) {
			Debug.LogError ("not setted pinch controller");
		}
		
		if (!searchList) {
			Debug.LogError ("not setted search list");
		}
		
		if (!searchRoomInfo) {
			Debug.LogError ("not setted search room info");
		}
		
		if (!setLastRoomAndMode) {
			Debug.LogError ("not setted setLAstRoomAndMode");
		}
		
		if (!toolsPanel) {
			Debug.LogError ("not setted tools Panel");
		}
		
		if (!uiManager) {
			Debug.LogError ("not setted ui manager");
		}

		print ("verification completed....");
	}
	
	public virtual void Start ()
	{
		Utility.sm (GameMode.Search);
	}
}
