/*
 * Static helpers for timestamps, quadratic roots and rounding.
 */
using System;
using UnityEngine;

public class Utilities
{
    public Utilities()
    {
    }

    public static long getCurrentTimeStamp()
    {
        // Whole seconds since the Unix epoch, truncated by the cast.
        return (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0))).TotalSeconds;
    }

    //Solve the quad equation with the plus or minus on the square root
    public static float quadForm(float a, float b, float c, bool pos)
    {
        float delta = b * b - (4 * a * c);
        if (delta < 0)
        {
            return float.NaN;
        }

        float plusminus = pos ? 1f : -1f;

        return ((plusminus * Mathf.Sqrt(delta)) - b) / (2 * a);
    }

    public static int roundToNearestHundred(float value)
    {
        // Integer division truncates, so 149.6 rounds to 150, then 200/100*100 gives 200, while
        // 149 gives 199/100, so 100.
        return ((Mathf.RoundToInt(value) + 50) / 100) * 100;
    }
}
