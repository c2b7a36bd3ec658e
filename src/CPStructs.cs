/*
 * Declares the color picker's two display modes and two layout orientations.
 */
using UnityEngine;

public enum CPMODE
{
    COLORWHEEL,    //0
    COLORBOX    //1
}

public enum CPORIENTATION
{
    VERTICAL,    //0
    HORIZONTAL    //1
}
