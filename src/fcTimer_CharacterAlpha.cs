/*
 * Fades every skinned mesh under a game object from opaque toward a target alpha. Begin collects
 * the renderers once and, where such a shader exists, switches each material to the shader with
 * the same name plus "_ALPHA". OnUpdate then writes the faded colour to all of those renderers.
 */
using UnityEngine;

public class fcTimer_CharacterAlpha : fcTimer {
    protected SkinnedMeshRenderer[] _lst_skinned_renderers;
    
    protected float _value;
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_CharacterAlpha Begin( GameObject go, float duration, float taget_value = 0 )
    {
        if(go == null)
            return null;
        
        fcTimer_CharacterAlpha ret = fcTimer.Begin<fcTimer_CharacterAlpha>( go, duration, false );
        ret._lst_skinned_renderers = go.GetComponentsInChildren<SkinnedMeshRenderer>();
        ret._value = taget_value;
        foreach(SkinnedMeshRenderer skin in ret._lst_skinned_renderers)
        {
            // Materials whose shader has no "_ALPHA" counterpart keep their current shader.
            Shader alpha_shader = Shader.Find(skin.material.shader.name + "_ALPHA");
            if(alpha_shader != null)
                skin.material.shader = alpha_shader;
        }
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor, bool is_finished  )
    {
        Color c = Color.white;
        // RGB is reset to white on every update. For example, target 0 at factor 0.25 gives alpha
        // 0.75.
        c.a = Mathf.Lerp(1,_value,factor);
        foreach(SkinnedMeshRenderer skin in _lst_skinned_renderers)
        {
            skin.material.color = c;
        }
    }
}
