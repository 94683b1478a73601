/*
 * Marks a scene object with a TrophyType and has no behaviour of its own.
 */
using UnityEngine;

public class Trophy : MonoBehaviour
{
	public TrophyType trophyType;
}
