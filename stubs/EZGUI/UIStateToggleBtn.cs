// Stand-in for EZGUI's UIStateToggleBtn: a press moves to the next named state, then runs the delegates.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public string[] states = new string[] { "Released", "Pressed" };
	protected int curStateIndex;

	public string StateName
	{
		get { return states[curStateIndex]; }
	}

	public void SetToggleState(string stateName)
	{
		int index = System.Array.IndexOf(states, stateName);
		if (index >= 0)
			curStateIndex = index;
	}

	public override void Press()
	{
		if (controlIsEnabled)
			curStateIndex = (curStateIndex + 1) % states.Length;
		base.Press();
	}
}
