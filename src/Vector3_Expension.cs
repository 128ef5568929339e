/*
 * Extension methods that work on the horizontal XZ plane by dropping y: GetDistance2D returns the
 * flat length between two points, and GetDir2D returns the unnormalized flat offset.
 */
using UnityEngine;
public static class Vector3_Expension
{
    #region
    /// <summary>
    /// Height is ignored, so (0,5,0) to (3,9,4) gives 5.
    /// </summary>
    public static float GetDistance2D(this Vector3 strOrg, Vector3 dest)
    {
        Vector2 org2D = new Vector2(strOrg.x, strOrg.z);
        Vector2 dest2D = new Vector2(dest.x, dest.z);
        return (dest2D - org2D).magnitude;
    }

    public static Vector2 GetDir2D(this Vector3 strOrg, Vector3 dest)
    {
        Vector2 org2D = new Vector2(strOrg.x, strOrg.z);
        Vector2 dest2D = new Vector2(dest.x, dest.z);
        return dest2D - org2D;
    }
    #endregion
}
