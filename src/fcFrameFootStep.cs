/*
 * A frame action that places a footstep effect and a footprint under a named bone, and only when
 * the graphics quality is High. On other quality settings both _Load and Execute return early, so
 * the attributes are never read. Execute finds and caches the bone on first use. It then spawns
 * the effect prefab and the footprint supplied by fcIBL.Instance at the bone's ground position.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameFootStep : fcFrameEdit
    , fcFrameBase
{
    private float _fTime;
    private bool _mirror_texture;
    private string _bone_name = string.Empty;

    private float _scale = 1.0f;
    private GameObject _bone_object;

    public fcFrameFootStep(string name, fcXmlNode node)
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
        // On lower quality every field keeps its default; Time stays 0.
        if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode != fcE_GRAPHIC_QUALITY_MODE.High)
            return true;

        node.GetAttr("Time", ref _fTime);
        node.GetAttr("BoneName", ref _bone_name);
        node.GetAttr("MirrorTexture", ref _mirror_texture);
        node.GetAttr("ScaleFootPrint", ref _scale);
        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_mode != fcE_GRAPHIC_QUALITY_MODE.High)
            return;
        
        // Nothing is created when the owner is not visible or no fcIBL instance exists.
        if (is_visible && fcIBL.Instance)
        {
            // The bone is looked up once and cached, so it belongs to the first parent it was
            // found under. If it is not found, the lookup repeats on each call.
            if (_bone_object == null)
            {
                _bone_object = fcGameObject.FindChild(parent, _bone_name);
            }

            if (_bone_object)
            {
                // X and Z come from the bone and Y from the parent's root, placing the mark at the
                // owner's base level, e.g. bone at (1, 0.3, 2) and parent at y 0 give (1, 0, 2).
                Vector3 pos = new Vector3(_bone_object.transform.position.x, parent.transform.position.y, _bone_object.transform.position.z);

                if (fcIBL.Instance.p_go_footeffect)
                {
                    fcEffectObject effect  = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcIBL.Instance.p_go_footeffect, _scale, true);
                    if (effect != null)
                    {
                        effect.transform.position = pos;
                        effect.transform.rotation = parent.transform.rotation;
                    }
                }
                if (fcIBL.Instance.p_go_footprint)
                {
                    // Footprints come from a pool with a uniform scale, and MirrorTexture is
                    // passed through unchanged.
                    fcFootPrint_ObjectPool.Instance.CreateFootPrint(fcIBL.Instance.p_go_footprint, pos, parent.transform.rotation, new Vector3(_scale, _scale, _scale), _mirror_texture);
                }
            }
        }
    }
    public void EndProcess(GameObject parent)
    {
        
    }

    public List<string> GetPreloadList()
    {
        return null;
    }
}
