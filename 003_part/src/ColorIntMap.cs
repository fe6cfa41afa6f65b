/*
 * Maps each color to the value used as bubble HP, bullet damage and points.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ColorIntMap
{
    public static Dictionary<ColorType, int> ColorToIntValue = new()
    {
        { ColorType.Red, 4 },
        { ColorType.Blue, 3 },
        { ColorType.Green, 2 },
        { ColorType.Yellow, 1 }
    };
}
