/*
 * Static shortcuts to the current player and that player's money manager, both read through
 * GS.Player.
 */
using Framework;
using UnityEngine;

public class Game {
	public Game () {

	}

	public static PlayerMonetaryManager getMonetaryManager() {
		return GS.Player.getMonetaryManager();
	}

	public static UserInfo getPlayer() {
		return GS.Player;
	}
}
