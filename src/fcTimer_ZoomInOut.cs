/*
 * Zooms the main camera's field of view along an animation curve. One Begin overload narrows the
 * current FOV by a given amount and records the first FOV it sees as the original. The other
 * overload eases back to that original. OnUpdate evaluates the curve at the factor and lerps
 * between the start and target FOV.
 */
using UnityEngine;
public class fcTimer_ZoomInOut : fcTimer {
    private float _start_fov;
    private float _taget_fov;
    private AnimationCurve _animation_curve;
    
    /// <summary>
    /// A value of -1 means no original FOV has been recorded yet.
    /// </summary>
    private float _org_fov = -1;

    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_ZoomInOut Begin( GameObject go, float fov, float duration, AnimationCurve curve )
    {
        if(go == null)
            return null;
        fcTimer_ZoomInOut ret = fcTimer.Begin<fcTimer_ZoomInOut>( go, duration, false );
        ret._start_fov = Camera.main.fieldOfView;
        // The fov argument is an amount to subtract, with a floor of 5. A start of 60 with fov 20
        // gives 40, and with fov 70 it gives 5.
        ret._taget_fov = Mathf.Max(ret._start_fov - fov,5f);
        ret._animation_curve = curve;
        if(ret._org_fov < 0)
        {
            ret._org_fov = Camera.main.fieldOfView;
        }
        return ret;
    }
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_ZoomInOut Begin( GameObject go,  float duration, AnimationCurve curve )
    {
        fcTimer_ZoomInOut ret = fcTimer.Begin<fcTimer_ZoomInOut>( go, duration, false );
        ret._start_fov = Camera.main.fieldOfView;
        ret._animation_curve = curve;
        if(ret._org_fov > 0)
        {
            ret._taget_fov = ret._org_fov;
        }
        else
        {
            // With no recorded original, the target equals the start, so the timer leaves the FOV
            // unchanged.
            ret._taget_fov = ret._start_fov;
        }
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor, bool is_finished )
    {
        // Mathf.Lerp clamps the curve's output, so curve values outside 0 to 1 hold at the start
        // or target FOV.
        Camera.main.fieldOfView = Mathf.Lerp(_start_fov,_taget_fov,_animation_curve.Evaluate(factor));
    }
}
