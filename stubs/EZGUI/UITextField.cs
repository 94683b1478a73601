// Stand-in for EZGUI's UITextField: keeps its text; Type(text) is the console player's hook for entering text.
public class UITextField : SpriteBase
{
	public delegate void FocusDelegate(UITextField field);

	public string text = "";
	protected FocusDelegate focusDelegate;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetFocusDelegate(FocusDelegate del)
	{
		focusDelegate = del;
	}

	public void Type(string text)
	{
		if (focusDelegate != null)
			focusDelegate(this);
		Text = text;
	}
}
