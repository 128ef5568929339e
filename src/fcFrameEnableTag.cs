/*
 * A frame action that switches rendering on or off for direct children of the given object, chosen
 * by tag or all of them. Execute and EndProcess both call Run_SetRenderer with the same stored
 * Enable value, which also sets the culling mode of the object's Animation. For each chosen child,
 * SetRenderer acts on the first of skinned mesh renderer, mesh renderer or particle system it
 * finds, fading through a timer when Duration exceeds 0.1.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameEnableTag : fcFrameEdit
    , fcFrameBase
{
    private float _fTime;
    private string _tag = string.Empty;
    private bool _enable;
    private bool _all_child;
    private float _duration;

    public fcFrameEnableTag(string name, fcXmlNode node)
        : base(name, node)
    {
        
    }
    public float p_fTime { get { return _fTime; } set { _fTime = value; } }

    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }
    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);
        node.GetAttr("Tag", ref _tag);
        node.GetAttr("Enable", ref _enable);
        node.GetAttr("AllChild", ref _all_child);
        node.GetAttr("Duration", ref _duration);

        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        Run_SetRenderer(parent);
    }

    private void Run_SetRenderer(GameObject parent)
    {
        if (string.IsNullOrEmpty(_tag))
            return;

        Animation anim = parent.GetComponent<Animation>();

        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Transform trans = parent.transform.GetChild(i);
            
            // Only immediate children are checked, not deeper descendants. AllChild ignores the
            // tag entirely.
            if (_all_child || trans.CompareTag(_tag))
            {
                // Enabling lets the animation be culled when its renderers are not visible.
                // Disabling keeps it animating even when no renderer is shown.
                if (_enable)
                {
                    anim.cullingType = AnimationCullingType.BasedOnRenderers;
                }
                else
                {
                    anim.cullingType = AnimationCullingType.AlwaysAnimate;
                }
                SetRenderer(trans.gameObject);
            }
        }
    }
    private void SetRenderer(GameObject go)
    {
        SkinnedMeshRenderer skin = go.GetComponent<SkinnedMeshRenderer>();
        MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();

        ParticleSystem pParticleSystem = go.GetComponent<ParticleSystem>();

        // A skinned mesh renderer takes precedence over a mesh renderer, and either takes
        // precedence over a particle system on the same object.
        if (skin)
        {
            // Any Duration above 0.1 gives a fixed 0.5 fade through fcTimer_ObjectAlpha. The
            // Duration value itself is not passed on, so 0.2 and 3 fade alike.
            if (_duration > 0.1f)
            {
                fcTimer_ObjectAlpha.Begin(skin.gameObject, 0.5f, _enable);
            }
            else
            {
                skin.enabled = _enable;
            }
        }
        else if (meshRenderer)
        {
            if (_duration > 0.1f)
            {
                fcTimer_ObjectAlpha.Begin(meshRenderer.gameObject, 0.5f, _enable);
            }
            else
            {
                meshRenderer.enabled = _enable;
            }
        }
        else if (pParticleSystem != null)
        {
            if (_enable)
            {
                pParticleSystem.Play();
            }
            else
            {
                pParticleSystem.Stop();
            }
        }
    }
    public void EndProcess(GameObject parent)
    {
        // EndProcess repeats the same change as Execute rather than reversing it.
        Run_SetRenderer(parent);
    }
    public List<string> GetPreloadList()
    {
        return null;
    }
}
