/*
 * Tap callback signature that receives the tap position as a Vector2.
 */
using UnityEngine;

public delegate void TapAction(Vector2 pos);
