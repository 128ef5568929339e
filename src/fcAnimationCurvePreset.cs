/*
 * Builds preset AnimationCurves, each new and holding two keys at times 0 and 1; presets differ in
 * key values and in the in and out tangents, the third and fourth Keyframe arguments.
 */
using UnityEngine;

/// <summary>
/// fc animation curve preset 類別
/// </summary>
public class fcAnimationCurvePreset
{
    /// <summary>
    /// 建立直線曲線
    /// </summary>
    /// <returns></returns>
    public static AnimationCurve CreateStraightCurve()
    {
        AnimationCurve curve = new AnimationCurve();

        // Value 1 at both ends with default flat tangents gives a constant curve.
        curve.AddKey(new Keyframe(0, 1));
        curve.AddKey(new Keyframe(1, 1));

        return curve;
    }

    /// <summary>
    /// 建立線形曲線
    /// </summary>
    /// <returns></returns>
    public static AnimationCurve CreateLinearCurve()
    {

        AnimationCurve curve = new AnimationCurve();

        // Tangent 1 equals the slope from (0,0) to (1,1), so the curve is the straight line y = t.
        curve.AddKey(new Keyframe(0, 0,1,1));
        curve.AddKey(new Keyframe(1, 1,1,1));

        return curve;
    }


    /// <summary>
    /// 建立轉折曲線-S形曲線
    /// </summary>
    /// <returns></returns>
    public static AnimationCurve CreateEaseInEaseOutCurve()
    {
        AnimationCurve curve = new AnimationCurve();

        // Zero tangents flatten both ends, so the change starts and ends slowly.
        curve.AddKey(new Keyframe(0, 0,0,0));
        curve.AddKey(new Keyframe(1, 1,0,0));

        return curve;
    }

    /// <summary>
    /// 建立轉折曲線-S形曲線2
    /// </summary>
    /// <returns></returns>
    public static AnimationCurve CreateEaseInEaseOutCurve2()
    {
        AnimationCurve curve = new AnimationCurve();

        curve.AddKey(new Keyframe(0, 0, 0, 0));
        // An end tangent of 2 keeps the slow start but arrives steeply; the next preset mirrors
        // this with the steep side at the start.
        curve.AddKey(new Keyframe(1, 1, 2, 2));

        return curve;
    }

    /// <summary>
    /// 建立轉折曲線-S形曲線2
    /// </summary>
    /// <returns></returns>
    public static AnimationCurve CreateEaseIn2EaseOutCurve()
    {
        AnimationCurve curve = new AnimationCurve();

        curve.AddKey(new Keyframe(0, 0, 2, 2));
        curve.AddKey(new Keyframe(1, 1, 0, 0));

        return curve;
    }
}
