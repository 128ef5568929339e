/*
 * Fades every skinned mesh under a game object from a start alpha back to opaque. When the timer
 * finishes, each material is switched to the shader whose name lacks "_ALPHA", which reverses the
 * shader swap done in fcTimer_CharacterAlpha.
 */
using System;
using UnityEngine;

public class fcTimer_CharacterAlpha_Return : fcTimer {
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    
    protected float _value;
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterAlpha_Return Begin( GameObject go, float duration, float start_value = 1.0f )
    {
        if(go == null)
            return null;
        
        fcTimer_CharacterAlpha_Return ret = fcTimer.Begin<fcTimer_CharacterAlpha_Return>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._value = start_value;
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor, bool is_finished   )
    {
        Color c = Color.white;
        // A start of 0.2 at factor 0.5 gives alpha 0.6. Mathf.Lerp clamps factor, so the alpha
        // stays between the start value and 1.
        c.a = Mathf.Lerp(_value,1,factor);
        foreach(SkinnedMeshRenderer skin in _lst_skinned_renderers)
        {
            skin.material.color = c;
        }
        if(is_finished)
        {
            foreach(SkinnedMeshRenderer skin in _lst_skinned_renderers)
            {
                // Replace removes every "_ALPHA" occurrence in the name. The swap runs only on the
                // finishing update, after that update's colour write.
                Shader alpha_shader = Shader.Find(skin.material.shader.name.Replace("_ALPHA",string.Empty));
                if(alpha_shader != null)
                    skin.material.shader = alpha_shader;
            }
        }
    }
}
