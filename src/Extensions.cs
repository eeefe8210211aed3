/*
 * Vector3 helpers that return a copy with one component replaced or Y scaled, plus an active check
 * for GameObject.
 */
using UnityEngine;

public static class Extensions
{
    public static Vector3 WithX(this Vector3 vector, float x)
    {
        // Vector3 is a struct, so only the returned copy changes and the caller's vector stays as
        // it was.
        vector.x = x;
        return vector;
    }

    public static Vector3 WithY(this Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    public static Vector3 WithZ(this Vector3 vector, float z)
    {
        vector.z = z;
        return vector;
    }

    public static Vector3 MulY(this Vector3 vector, float multiplier)
    {
        vector.y *= multiplier;
        return vector;
    }

    /// <summary>
    /// False for null or a destroyed object.
    /// </summary>
    public static bool IsActive(this GameObject gameObject)
    {
        // activeSelf is the object's own flag, so this is true even when an inactive parent hides
        // it.
        return gameObject != null && gameObject.activeSelf;
    }
}
