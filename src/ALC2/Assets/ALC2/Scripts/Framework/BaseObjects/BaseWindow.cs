/// <summary>
/// Windows implement three parameterless steps: init, show and close.
/// </summary>
public interface IWindow
{
	void init();
	void show();
	void close();
}
