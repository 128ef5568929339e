// Stand-in for the Interpolate spline helper script (Catmull-Rom curves over UnityEngine.Vector3).
using UnityEngine;

public static class Interpolate
{
    // Point on the Catmull-Rom segment from start to end, with previous and next as the outer
    // control points, at elapsedTime out of duration (0 gives start, duration gives end).
    public static Vector3 CatmullRom(Vector3 previous, Vector3 start, Vector3 end, Vector3 next, float elapsedTime, float duration)
    {
        float t = elapsedTime / duration;
        float t2 = t * t;
        float t3 = t2 * t;

        return previous * (-0.5f * t3 + t2 - 0.5f * t)
             + start * (1.5f * t3 - 2.5f * t2 + 1.0f)
             + end * (-1.5f * t3 + 2.0f * t2 + 0.5f * t)
             + next * (0.5f * t3 - 0.5f * t2);
    }

    // Three-point form: the segment from start to end, with end used again as the next control point.
    public static Vector3 CatmullRom3(Vector3 previous, Vector3 start, Vector3 end, float elapsedTime, float duration)
    {
        return CatmullRom(previous, start, end, end, elapsedTime, duration);
    }
}
