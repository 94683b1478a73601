using UnityEngine;

/// <summary>
/// The game language.
/// </summary>
public enum GameLanguage
{	
    /// <summary>
    /// English is first, so an unset GameLanguage value means English.
    /// </summary>
    English,
	Russian
}
