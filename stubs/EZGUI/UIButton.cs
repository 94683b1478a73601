// Stand-in for EZGUI's UIButton: a pressable control with a text (see AutoSpriteControlBase).
public class UIButton : AutoSpriteControlBase
{
}
