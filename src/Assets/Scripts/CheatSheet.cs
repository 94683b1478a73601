/*
 * Singleton component whose instance and static text setters take no action.
 */
using UnityEngine;

public class CheatSheet : Singleton<CheatSheet>
{
    public void SetText(string p_text) 
	{
			return;
	}

    public static void SetConsoleText(string p_text) {
    }
}
