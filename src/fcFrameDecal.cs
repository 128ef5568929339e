/*
 * A decal event that spawns a prefab through the resource manager. The frame-driven Execute places
 * it relative to the parent, using the parent's position, rotation and scale, and only when the
 * parent is visible. The Vector3 overload places it at a world point and needs no parent. Both
 * return early when the effect manager's _is_create flag is off. GetPreloadList reports the
 * prefab.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭터 프레임 정보
public class fcFrameDecal : fcFrameEdit, fcFrameBase
{
    private float _fTime;


    private string _prefab_name = string.Empty;

    private Vector3 _local_position = Vector3.zero;

    private Vector3 _local_angle = Vector4.zero;


    public fcFrameDecal(string name, fcXmlNode node)
        : base(name, node)
    {
    }


    public float p_fTime
    {
        get { return _fTime; }
        set { _fTime = value; }
    }


    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }


    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);

        node.GetAttr("PrefabName", ref _prefab_name);

        node.GetAttr("LocalPosition", ref _local_position);
        node.GetAttr("LocalAngle", ref _local_angle);

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (is_visible == false)
        {
            return;
        }

        if (fcSingleton<fcEffectManager>.Instance._is_create == false)
        {
            return;
        }


        GameObject set_go = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(_prefab_name);
        if (set_go != null)
        {
            // The offset is transformed by the parent's matrix: a parent at (10,0,0) with no
            // rotation and unit scale, plus offset (0,1,0), gives (10,1,0).
            Matrix4x4 mat = parent.transform.localToWorldMatrix;

            set_go.transform.localPosition = mat.MultiplyPoint(_local_position);
            // The parent's world rotation is applied first, then the configured Euler angles.
            set_go.transform.localRotation = parent.transform.rotation * Quaternion.Euler(_local_angle);

            // Copies the parent's local scale, not its world scale.
            set_go.transform.localScale = parent.transform.localScale;

            set_go.SetActive(true);
        }
    }


    public void Execute(Vector3 world_pos)
    {
        if (fcSingleton<fcEffectManager>.Instance._is_create == false)
        {
            return;
        }


        GameObject set_go = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(_prefab_name);
        if (set_go == null)
        {
            return;
        }
        
        // The offset is set first and world_pos is added after it. For an object with no parent,
        // it lands at world_pos plus _local_position.
        set_go.transform.localPosition = _local_position;
        set_go.transform.localRotation = Quaternion.Euler(_local_angle);

        set_go.transform.position += world_pos;

        set_go.SetActive(true);
    }


    public void EndProcess(GameObject parent)
    {
    }


    public List<string> GetPreloadList()
    {
        List<string> preload_list = new List<string>();

        if(_prefab_name.Length > 0)
        {
            preload_list.Add(_prefab_name + ".prefab");
        }

        return preload_list;
    }
}
