/*
 * A frame action that either instantiates a prefab under the given object or, when Active is not
 * 1, destroys every fcLine_LightningBolt beneath it. EndProcess runs that same destruction, so
 * bolts beneath the object are removed when the frame ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameLightning : fcFrameEdit
    , fcFrameBase
{
    private float _fTime;

    private int _active = 1;
    private string _prefab_name = string.Empty;
    private string _bone_name = string.Empty;
    private Vector3 _local_position = Vector3.zero;

    public fcFrameLightning(string name, fcXmlNode node)
        :base(name, node)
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
        node.GetAttr("Active", ref _active);
        node.GetAttr("PrefabName", ref _prefab_name);
        node.GetAttr("BoneName", ref _bone_name);
        node.GetAttr("LocalPosition", ref _local_position);

        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        // Only Active equal to 1 spawns; any other value, such as 0, clears instead.
        if (_active == 1)
        {
            GameObject target = fcGameObject.FindChild(parent, _bone_name);
            GameObject obj = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(_prefab_name);
            // The bone is only checked for existence. The instance is attached to parent itself,
            // not to the bone, at LocalPosition. If either lookup fails, the object is not
            // reparented.
            if (target != null && obj != null)
            {
                obj.transform.parent = parent.transform;
                obj.transform.localPosition = _local_position;
            }
        }
        else
        {
            _Disable(parent);
        }
    }
    private void _Disable(GameObject parent)
    {
        // The search includes parent itself and, by default, covers only active objects.
        fcLine_LightningBolt[] bolt_lines = parent.GetComponentsInChildren<fcLine_LightningBolt>();
        foreach (fcLine_LightningBolt line in bolt_lines)
        {
            GameObject.Destroy(line.gameObject);
        }
    }
    public void EndProcess(GameObject parent)
    {
        _Disable(parent);
    }

    public List<string> GetPreloadList()
    {
        List<string> names = new List<string>() { _prefab_name + ".prefab" };
        return names;
    }
}
