using UnityEngine;


[AddComponentMenu("MysteryManor/TapReceiver")]
public class TapReceiver : MonoBehaviour 
{

	/// <summary>
	/// A null handler makes Click a no-op. SetTapHandler replaces any earlier handler.
	/// </summary>
	public TapAction tapAction;
	
	// Call this to handle window click event
	public void Click(Vector2 pos)
	{
		if (tapAction != null) tapAction(pos);			
	}
	
	// Call this to set on click handler
	public void SetTapHandler(TapAction action)
	{
		tapAction = action;
	}

}
