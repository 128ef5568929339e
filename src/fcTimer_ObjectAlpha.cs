/*
 * Fades the renderer on a single game object in or out. Begin records the original shaders once,
 * swaps each material to its "_ALPHA" variant where one exists, and enables the renderer. OnUpdate
 * then raises or lowers the "_Color" alpha. When finished, a fade-in restores the recorded
 * shaders, while a fade-out disables the renderer, which IsEnable then reports.
 */
using UnityEngine;

public class fcTimer_ObjectAlpha : fcTimer {
    protected Renderer _renderer;
    protected bool _is_show;
    protected Shader[] _lst_old_shader;
    
    public bool p_is_show
    {
        get { return _is_show;}
    }
    
    /// <summary>
    /// 開始する
    /// </summary>
    /// <param name="go"></param>
    /// <param name="duration"></param>
    /// <returns></returns>
    public static fcTimer_ObjectAlpha Begin( GameObject go, float duration, bool show )
    {
        if(go == null)
            return null;
        
        Renderer render = go.GetComponent<Renderer>();
        // Only a renderer on the object itself is used, not one on a child. Without a renderer, no
        // timer is started and null is returned.
        if(render == null)
            return null;

        fcTimer_ObjectAlpha ret = fcTimer.Begin<fcTimer_ObjectAlpha>( go, duration, false );
        
        // Shaders are recorded only while the array is unset, so repeat calls on an instance that
        // already holds them keep the first, pre-swap shaders.
        if(ret._lst_old_shader == null)
        {
            ret._lst_old_shader = new Shader[render.materials.Length];
            
            for(int i=0;i<render.materials.Length;++i)
                ret._lst_old_shader[i] = render.materials[i].shader;
        }

        foreach(Material mat in render.materials)
        {
            Shader alpha_shader = Shader.Find(mat.shader.name + "_ALPHA");
            if(alpha_shader != null)
                mat.shader = alpha_shader;
        }
        ret._is_show = show;
        ret._renderer = render;
        // Enabling the renderer here undoes the disable left by an earlier fade-out, so a
        // following fade-in is visible.
        render.enabled = true;
        
        return ret;
    }
    
    /// <summary>
    /// 更新する
    /// </summary>
    /// <param name="factor"></param>
    protected override void OnUpdate( float factor  , bool is_finished)
    {
        Color c;
        if( _is_show )
        {
            foreach(Material mat in _renderer.materials )
            {
                if(mat.HasProperty("_Color"))
                {
                    c = mat.color;
                    // Alpha is set straight to factor without clamping, and the material's RGB is
                    // kept.
                    c.a = factor;
                    mat.color = c;
                }
            }
            if(is_finished)
            {
                for(int i=0;i<_renderer.materials.Length && i<_lst_old_shader.Length;++i)
                    _renderer.materials[i].shader = _lst_old_shader[i];
            }
        }
        else
        {
            foreach(Material mat in _renderer.materials )
            {
                if(mat.HasProperty("_Color"))
                {
                    c = mat.color;
                    c.a = 1-factor;
                    mat.color = c;
                }
            }
            if(is_finished)
            {
                _renderer.enabled = false;
            }
        }
    }
    
    /// <summary>
    /// 何か表示してるかどうか
    /// </summary>
    /// <returns></returns>
    public bool IsEnable ()
    {
        if(_renderer == null)
            return false;
        return _renderer.enabled;
    }
}
