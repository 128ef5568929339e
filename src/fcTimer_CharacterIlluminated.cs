/*
 * Animates the illumination colour and its intensity on every skinned mesh under a game object,
 * either toward a given colour and intensity or back to stored originals. The four-argument Begin
 * samples the current values, stores them as originals if none are held, and selects the forward
 * blend. The two-argument Begin samples the current values and selects the return blend. OnUpdate
 * lerps both properties from the sampled values toward whichever destination the mode selects,
 * writing only to materials that have "_IlluminatedColor".
 */
using UnityEngine;

public class fcTimer_CharacterIlluminated : fcTimer {
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    /// <summary>
    /// Per-renderer start values for the blend, refreshed by every Begin call.
    /// </summary>
    private Color[] _color;
    private float[] _color_int;
    
    /// <summary>
    /// Originals used by the return blend. Only the four-argument Begin writes them.
    /// </summary>
    private Color[] _org_color;
    private float[] _org_color_int;

    private bool _b_return_org;
    
    private Color _taget_color;
    private float _taget_int;
    
    private static int _name_id_color = Shader.PropertyToID("_IlluminatedColor");
    private static int _name_id_int = Shader.PropertyToID("_IlluminatedColorInt");

    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="color"></param>
    /// <param name="color_int"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterIlluminated Begin( GameObject go, Color color, float color_int, float duration )
    {
        if(go == null)
            return null;
        fcTimer_CharacterIlluminated ret = fcTimer.Begin<fcTimer_CharacterIlluminated>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._color = new Color[ret._lst_skinned_renderers.Length];
        ret._color_int = new float[ret._lst_skinned_renderers.Length];
        
        for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
        {
            // Materials without the illumination colour fall back to black with intensity 1, which
            // keeps the arrays aligned with the renderer list. OnUpdate skips those materials
            // anyway.
            if(ret._lst_skinned_renderers[i].material.HasProperty(_name_id_color) == true)
            {
                ret._color[i] = ret._lst_skinned_renderers[i].material.GetColor(_name_id_color  );
                ret._color_int[i] = ret._lst_skinned_renderers[i].material.GetFloat(_name_id_int  );
            }
            else
            {
                ret._color[i] = Color.black;
                ret._color_int[i] = 1.0f;
            }
        }

        // If either array is unset, both are captured afresh.
        if(ret._org_color == null || ret._org_color_int == null)
        {
            ret._org_color = new Color[ret._lst_skinned_renderers.Length];
            ret._org_color_int = new float[ret._lst_skinned_renderers.Length];
        
            for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
            {
                ret._org_color[i] = ret._color[i];
                ret._org_color_int[i] = ret._color_int[i];
            }
        }
        
        ret._taget_color = color;
        // Intensity is blended with Mathf.Lerp, so a start of 1 and a target of 3 give 2 at factor
        // 0.5.
        ret._taget_int = color_int;
        ret._b_return_org = false;
        
        return ret;
    }
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterIlluminated Begin( GameObject go, float duration )
    {
        if(go == null)
            return null;
        fcTimer_CharacterIlluminated ret = fcTimer.Begin<fcTimer_CharacterIlluminated>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._color = new Color[ret._lst_skinned_renderers.Length];
        ret._color_int = new float[ret._lst_skinned_renderers.Length];
        
        
        for(int i=0; i<ret._lst_skinned_renderers.Length; ++i)
        {
            // This overload also accepts null renderers or materials and treats them like
            // materials without the property.
            if(ret._lst_skinned_renderers[i]!=null && ret._lst_skinned_renderers[i].material!=null && ret._lst_skinned_renderers[i].material.HasProperty(_name_id_color) == true)
            {
                ret._color[i] = ret._lst_skinned_renderers[i].material.GetColor(_name_id_color  );
                ret._color_int[i] = ret._lst_skinned_renderers[i].material.GetFloat(_name_id_int  );
            }
            else
            {
                ret._color[i] = Color.black;
                ret._color_int[i] = 1.0f;
            }
        }
        
        // The return blend reads _org_color and _org_color_int. If the four-argument Begin has not
        // stored them on this instance, the guards in OnUpdate skip the writes.
        ret._b_return_org = true;
        
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor , bool is_finished )
    {
        // Every write repeats the renderer, material and property checks and bounds-checks the
        // arrays. Destroyed renderers or missing arrays are therefore skipped instead of throwing.
        if(_b_return_org)
        {
            for(int i=0; i<_lst_skinned_renderers.Length; ++i)
            {
                if(_lst_skinned_renderers[i]!=null && _lst_skinned_renderers[i].material!=null && _lst_skinned_renderers[i].material.HasProperty(_name_id_color) == true)
                {
                    if(_color!=null && _org_color!=null && i<_color.Length && i<_org_color.Length)
                    {
                        _lst_skinned_renderers[i].material.SetColor(  _name_id_color, Color.Lerp(_color[i],_org_color[i],factor ));
                    }
                    if(_color_int!=null && _org_color!=null && i<_color_int.Length && i<_org_color.Length)
                    {
                        _lst_skinned_renderers[i].material.SetFloat(  _name_id_int, Mathf.Lerp(_color_int[i],_org_color_int[i],factor ));
                    }
                }
            }
        }
        else if(_color!=null)
        {
            for(int i=0; i<_lst_skinned_renderers.Length; ++i)
            {
                if(_lst_skinned_renderers[i]!=null && _lst_skinned_renderers[i].material!=null && _lst_skinned_renderers[i].material.HasProperty(_name_id_color) == true)
                {
                    if(_color!=null && _org_color!=null && i<_color.Length && i<_org_color.Length)
                    {
                        _lst_skinned_renderers[i].material.SetColor(  _name_id_color, Color.Lerp(_color[i],_taget_color,factor ));
                    }
                    if(_color_int!=null && _org_color!=null && i<_color_int.Length && i<_org_color.Length)
                    {
                        // Colour and intensity both move to the single target given to Begin. For
                        // example, black toward red at factor 0.25 gives (0.25, 0, 0, 1).
                        _lst_skinned_renderers[i].material.SetFloat(  _name_id_int, Mathf.Lerp(_color_int[i],_taget_int,factor ));
                    }
                }
            }
        }
    }
}
