// Stand-in for EZGUI's IUIObject: what every control passes to its value-changed delegates.
public interface IUIObject : IEZDragDrop
{
}
