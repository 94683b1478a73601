/// <summary>
/// The game mode states. Used to customize the kind of gameplay.
/// </summary>
public enum GameMode
{
	/// <summary>
	/// Search is first, so an unset GameMode field reads as Search.
	/// </summary>
	Search,
	Common,
	GameMenu
}

public delegate void GameModeChangedAction(GameMode pOldGameMode, GameMode pNewGameMode);
