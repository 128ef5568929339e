/*
 * Describes an attack event's bullet. fcBulletInfo gathers the effect, attach bone, scale, offset,
 * target types, hit effect, and an optional shake camera and decal, read from XML attributes and
 * child nodes in _Load. Execute and EndProcess do nothing here; fcFrameData collects these events
 * per clip, and p_bullet_info exposes the data. GetPreloadList reports the prefab names needed for
 * the bullet, the hit effect and the decal.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Plain data holder; _shake_camera and _decal stay null when their XML child nodes are absent.
/// </summary>
public class fcBulletInfo
{
    public fcE_Bullet_Target_Type _target_type;
    public fcE_Bullet_Target_Type _hit_target_type;

    public fcFrameShakeCamera _shake_camera = null;
    public fcFrameDecal _decal = null;

    public string _effect_name = string.Empty;
    public string _attach_bone = string.Empty;
    public float _effect_scale = 1f;
    public Vector3 _local_position = Vector3.zero;

    public string _hit_effect_name = string.Empty;
};


// 공격
public class fcFrameAttack : fcFrameEdit, fcFrameBase
{
    private float _fTime;

    private fcBulletInfo _bullet_info = new fcBulletInfo();


    public fcFrameAttack(string name, fcXmlNode node)
        : base(name, node)
    {
    }


    public float p_fTime
    {
        get { return _fTime; }
        set { _fTime = value; }
    }

    public fcBulletInfo p_bullet_info
    {
        get { return _bullet_info; }
    }


    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }


    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);

        node.GetAttr("BulletEffectName", ref _bullet_info._effect_name);
        node.GetAttr("BulletAttachBone", ref _bullet_info._attach_bone);
        node.GetAttr("BulletEffectScale", ref _bullet_info._effect_scale);
        node.GetAttr("BulletLocalPosition", ref _bullet_info._local_position);
        // The enum's current value is passed in as text, and Enum.Parse converts the result back.
        // Enum.Parse throws if the attribute holds a name that fcE_Bullet_Target_Type does not
        // define.
        string str = _bullet_info._target_type.ToString();
        node.GetAttr("BulletTargetType", ref str);
        _bullet_info._target_type = (fcE_Bullet_Target_Type)System.Enum.Parse(typeof(fcE_Bullet_Target_Type), str);

        node.GetAttr("BulletHitEffectName", ref _bullet_info._hit_effect_name);
        string hit_type = _bullet_info._hit_target_type.ToString();
        node.GetAttr("BulletHitTargetType", ref hit_type);
        _bullet_info._hit_target_type = (fcE_Bullet_Target_Type)System.Enum.Parse(typeof(fcE_Bullet_Target_Type), hit_type);


        // Optional child nodes become full frame objects and are loaded immediately, so their
        // attributes and preload lists are ready with the attack.
        fcXmlNode shake_node = node.GetChild("ShakeCamera");
        if (shake_node != null)
        {
            _bullet_info._shake_camera = new fcFrameShakeCamera("ShakeCamera", shake_node);
            _bullet_info._shake_camera.Load();
        }

        fcXmlNode decal_node = node.GetChild("Decal");
        if (decal_node != null)
        {
            _bullet_info._decal = new fcFrameDecal("Decal", decal_node);
            _bullet_info._decal.Load();
        }

        return true;
    }


    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
    }


    public void EndProcess(GameObject parent)
    {
    }


    public List<string> GetPreloadList()
    {
        List<string> preload_names = new List<string>();

        // Empty names are skipped, and each entry gets ".prefab" appended, e.g. "Fire" becomes
        // "Fire.prefab".
        if (_bullet_info._effect_name.Length > 0) preload_names.Add(_bullet_info._effect_name + ".prefab");
        if (_bullet_info._hit_effect_name.Length > 0) preload_names.Add(_bullet_info._hit_effect_name + ".prefab");

        // The decal's preload names are merged in; the shake camera adds nothing here.
        if (_bullet_info._decal != null)
        {
            List<string> buffer_preload = _bullet_info._decal.GetPreloadList();
            if (buffer_preload != null && buffer_preload.Count > 0) preload_names.AddRange(buffer_preload);
        }

        return preload_names;
    }
}
