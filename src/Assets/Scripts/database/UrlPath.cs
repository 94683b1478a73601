/// <summary>
/// Gives DbHandler and DBGameInfoController the server endpoint they both post to.
/// </summary>
public static class UrlPath
{
	public static string get_db_handler_path()
	{
		return "http://game-server.example/mc/db_handler.php";
	}
}
