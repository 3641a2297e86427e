using UnityEngine;

/// <summary>
/// Copies of a colour or a vector with one component replaced.
/// </summary>
public static class Extensions
{
    public static Color WithA(this Color color, float a)
    {
        return new Color(color.r, color.g, color.b, a);
    }

    public static Vector3 WithZ(this Vector3 vector, float z)
    {
        return new Vector3(vector.x, vector.y, z);
    }
}
