/*
 * Flashes a tint on every skinned mesh under a game object. "_TintColor" moves from white toward
 * red while the timer runs and is set to black when the timer finishes.
 */
using UnityEngine;

public class fcTimer_HitColor : fcTimer {
    protected Color _color;
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    
    private static int _tint_color_id = Shader.PropertyToID("_TintColor");

    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_HitColor Begin( GameObject go, float duration )
    {
        if(go == null)
            return null;
        fcTimer_HitColor ret = fcTimer.Begin<fcTimer_HitColor>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor, bool is_finished   )
    {
        // Factor 0.5 gives (1, 0.5, 0.5, 1). On the finishing update, black replaces the blend
        // instead of leaving the last red tint.
        _color = is_finished ? Color.black : Color.Lerp(Color.white,Color.red,factor);
        foreach(SkinnedMeshRenderer skin in _lst_skinned_renderers)
        {
            skin.material.SetColor( _tint_color_id, _color);
        }
    }
}
