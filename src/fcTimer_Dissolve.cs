/*
 * Dissolves every skinned mesh under a game object by switching its materials to a dissolve shader
 * and fading the dissolve colour's alpha from 1 to 0. Each fcShadow found beneath the object fades
 * in step. Begin sets the dissolve texture and thin value once, and OnUpdate writes the colour and
 * the shadow alpha on every update.
 */
using UnityEngine;

public class fcTimer_Dissolve : fcTimer {
    private static Shader _dissolve_shader = Shader.Find("FC_FX/FX_IBL_DISSOLVE");
    private static int _texture_name_id = Shader.PropertyToID("_DissolveTex");
    private static int _color_name_id = Shader.PropertyToID("_DissolvColor");
    private static int _thin_name_id = Shader.PropertyToID("_DissolvColorThin");
    
    protected Color _dissolve_color;
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    protected fcShadow[] _lst_shadows;
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_Dissolve Begin( GameObject go, float duration, Texture2D dissolve_texture, Color dissolve_color, float dissolve_thin  )
    {
        if(go == null)
            return null;
        fcTimer_Dissolve ret = fcTimer.Begin<fcTimer_Dissolve>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._dissolve_color = dissolve_color;
        ret._lst_shadows = go.GetComponentsInChildren<fcShadow>();
        
        foreach(SkinnedMeshRenderer skin in ret._lst_skinned_renderers)
        {
            // The texture and thin value are set after the shader swap, so they land on the
            // dissolve shader's properties.
            skin.material.shader = _dissolve_shader;
            skin.material.SetTexture( _texture_name_id , dissolve_texture );
            skin.material.SetFloat( _thin_name_id , dissolve_thin );
        }
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor, bool is_finished   )
    {
        // Factor 0.25 gives alpha 0.75. The value is not clamped, so it stays within 0 to 1 only
        // if factor does.
        _dissolve_color.a = 1.0f - factor;
        foreach(SkinnedMeshRenderer skin in _lst_skinned_renderers)
        {
            skin.material.SetColor( _color_name_id, _dissolve_color);
        }
        foreach(fcShadow shadow in _lst_shadows)
        {
            shadow._alpha = _dissolve_color.a;
        }
    }
}
