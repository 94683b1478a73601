// Stand-in for EZGUI's AutoSpriteControlBase: the common base of the pressable controls.
// Press() is the console player's hook: it does what a tap on the control does in EZGUI.
using System.Reflection;
using UnityEngine;

public class AutoSpriteControlBase : SpriteBase, IUIObject
{
	public string text = "";
	public SpriteText spriteText;
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	protected EZValueChangedDelegate changeDelegate;
	private object data;

	public string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set
		{
			text = value;
			if (spriteText != null)
				spriteText.Text = value;
		}
	}

	public object Data
	{
		get { return data; }
		set { data = value; }
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate += del;
	}

	public virtual void Press()
	{
		if (!controlIsEnabled)
			return;
		if (changeDelegate != null)
			changeDelegate(this);
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			MethodInfo method = scriptWithMethodToInvoke.GetType().GetMethod(methodToInvoke,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			method.Invoke(scriptWithMethodToInvoke, null);
		}
	}
}
