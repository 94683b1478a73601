/*
 * Tutorial arrow hints, vertical or horizontal, in a tap-here or a look-here form.
 */
using UnityEngine;

public enum TutorialArrowType
{
    VerticalTapHere,
    HorizontalTapHere,
    VerticalLookHere,
    HorizontalLookHere
}
