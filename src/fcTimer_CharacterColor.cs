/*
 * Blends the main and specular colours of every skinned mesh under a game object, either toward
 * one target colour or back to remembered originals. Both Begin overloads sample each material's
 * "_Color" and, where present, "_SpecColor" as the start of the blend. The colour overload also
 * stores those samples as originals when none are held and selects the forward mode, while the
 * duration-only overload selects the return mode. OnUpdate lerps from the sampled colours toward
 * the target or toward the originals, depending on that mode.
 */
using UnityEngine;

public class fcTimer_CharacterColor : fcTimer {
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    /// <summary>
    /// Per-renderer start colours, indexed the same way as _lst_skinned_renderers.
    /// </summary>
    private Color[] _diff_color;
    private Color[] _sp_color;
    
    private Color _taget_color;
    private static int _diff_name_id = Shader.PropertyToID("_Color");
    private static int _sp_name_id = Shader.PropertyToID("_SpecColor");
    /// <summary>
    /// When true, OnUpdate blends back to the _org arrays instead of toward _taget_color.
    /// </summary>
    private bool _b_return_org;
    
    /// <summary>
    /// Originals to return to. Only the colour overload of Begin fills these arrays.
    /// </summary>
    private Color[] _org_diff_color;
    private Color[] _org_sp_color;
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterColor Begin( GameObject go, Color taget, float duration )
    {
        if(go == null)
            return null;
        
        fcTimer_CharacterColor ret = fcTimer.Begin<fcTimer_CharacterColor>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._diff_color = new Color[ret._lst_skinned_renderers.Length];
        ret._sp_color = new Color[ret._lst_skinned_renderers.Length];

        for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
        {
            ret._diff_color[i] = ret._lst_skinned_renderers[i].material.GetColor(_diff_name_id );
            // Materials without "_SpecColor" leave their slot at default(Color), and that value
            // becomes their specular start.
            if(ret._lst_skinned_renderers[i].material.HasProperty(_sp_name_id))
            {
                ret._sp_color[i] = ret._lst_skinned_renderers[i].material.GetColor(_sp_name_id );
            }
        }
        
        // Originals are captured only while both arrays are still unset. If the instance already
        // holds them, a later call keeps the first sample instead of a mid-blend colour.
        if(ret._org_diff_color == null && ret._org_sp_color == null)
        {
            ret._org_diff_color = new Color[ret._lst_skinned_renderers.Length];
            ret._org_sp_color = new Color[ret._lst_skinned_renderers.Length];
        
            for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
            {
                ret._org_diff_color[i] = ret._diff_color[i];
                ret._org_sp_color[i] = ret._sp_color[i];
            }
        }
        
        ret._taget_color = taget;
        ret._b_return_org = false;
        
        return ret;
    }
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterColor Begin( GameObject go, float duration )
    {
        fcTimer_CharacterColor ret = fcTimer.Begin<fcTimer_CharacterColor>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._diff_color = new Color[ret._lst_skinned_renderers.Length];
        ret._sp_color = new Color[ret._lst_skinned_renderers.Length];

        
        for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
        {
            ret._diff_color[i] = ret._lst_skinned_renderers[i].material.GetColor(_diff_name_id );
            if(ret._lst_skinned_renderers[i].material.HasProperty(_sp_name_id))
            {
                ret._sp_color[i] = ret._lst_skinned_renderers[i].material.GetColor(_sp_name_id );
            }
        }
        
        // In this mode OnUpdate reads _org_diff_color and _org_sp_color, which only the other
        // overload fills, so those arrays must already be set on the returned instance.
        ret._b_return_org = true;
        
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor , bool is_finished )
    {
        if(_b_return_org)
        {
            for(int i=0; i<_lst_skinned_renderers.Length; ++i)
            {
                _lst_skinned_renderers[i].material.SetColor(  _diff_name_id, Color.Lerp(_diff_color[i],_org_diff_color[i],factor ));
                _lst_skinned_renderers[i].material.SetColor(  _sp_name_id, Color.Lerp(_sp_color[i],_org_sp_color[i],factor ));
            }
            
        }
        else
        {
            for(int i=0; i<_lst_skinned_renderers.Length; ++i)
            {
                _lst_skinned_renderers[i].material.SetColor(  _diff_name_id, Color.Lerp(_diff_color[i],_taget_color,factor ));
                // The specular colour is driven to the same target colour as the diffuse colour.
                _lst_skinned_renderers[i].material.SetColor(  _sp_name_id, Color.Lerp(_sp_color[i],_taget_color,factor ));
            }
        }
    }
}
