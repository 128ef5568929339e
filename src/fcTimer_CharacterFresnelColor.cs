/*
 * Blends the "_FresnelColor" property of every skinned mesh under a game object from its current
 * value to one target colour. Begin samples each start colour once, and OnUpdate lerps each
 * renderer from its own start.
 */
using UnityEngine;

public class fcTimer_CharacterFresnelColor : fcTimer {
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    
    private Color _taget_color;
    private Color[] _start_color;
    
    private static int _color_id = Shader.PropertyToID("_FresnelColor");
    
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterFresnelColor Begin( GameObject go, Color taget, float duration )
    {
        if(go == null)
            return null;
        fcTimer_CharacterFresnelColor ret = fcTimer.Begin<fcTimer_CharacterFresnelColor>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._start_color = new Color[ret._lst_skinned_renderers.Length];
        for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
        {
            // Start colours are stored per renderer index, so meshes that begin with different
            // colours all converge on the same target.
            ret._start_color[i] = ret._lst_skinned_renderers[i].material.GetColor(_color_id );
        }
        ret._taget_color = taget;
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor , bool is_finished)
    {
        for(int i=0; i<_lst_skinned_renderers.Length; ++i)
        {
            // Color.Lerp clamps factor, so a factor above 1 holds the target colour.
            _lst_skinned_renderers[i].material.SetColor(  _color_id, Color.Lerp(_start_color[i],_taget_color,factor ));
        }
    }
}
