/*
 * Carries a debug flag and a group index as settable properties.
 */
using UnityEngine;

public class DebugInfo {

    public bool IsDebug { get; set; }

    public int GroupIndex { get; set; }

}
