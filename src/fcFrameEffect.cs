/*
 * A frame action that spawns an effect prefab on an object, optionally on a named bone, with
 * offset, rotation and scale read from XML. _Load parses the attributes, including slash-separated
 * position and rotation triples. Execute loads and caches the prefab, picks the object to attach
 * to, creates the effect through fcEffectManager, then parents or detaches it. The last effect
 * created is kept in _effect_obj, which both the OnlyOne check in Execute and EndProcess read.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameEffect : fcFrameEdit
    , fcFrameBase
{
    private float _fTime;
    private float _fLifeTime;

    private string _strBoneName = string.Empty;
    private Vector3 _vLocalPosition = Vector3.zero;
    private Quaternion _qLocalRotation = Quaternion.identity;
    private bool _bFollow = true;
    private string _effect_name = string.Empty;
    private float _scale = 1.0f;
    private GameObject _goEffect;

    private fcE_Frame_Effect_Target_Type _target_type;
    private fcEffectObject _effect_obj;
    private bool _is_only_one;

    public fcFrameEffect(string name, fcXmlNode node)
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
        node.GetAttr("ResName", ref _effect_name);
        node.GetAttr("Bone", ref _strBoneName);
        node.GetAttr("Life", ref _fLifeTime);

        string strFollow = string.Empty;
        if (node.GetAttr("Follow", ref strFollow))
        {
            // The comparison ignores case, so "True" or "TRUE" also turn following on. Any other
            // text turns it off.
            _bFollow = string.Compare(strFollow, "true", true) == 0;
        }

        string strPosition = string.Empty;
        if (node.GetAttr("Pos", ref strPosition))
        {
            // Pos is written as x/y/z, e.g. "0/1.5/0" gives (0, 1.5, 0). Any other number of parts
            // keeps the zero default. The invariant culture makes '.' the decimal mark whatever
            // the device locale.
            string[] arrValue = strPosition.Split(new char[] { '/' });
            if (arrValue.Length == 3)
            {
                _vLocalPosition = new Vector3(
                    System.Convert.ToSingle(arrValue[0], System.Globalization.CultureInfo.InvariantCulture),
                    System.Convert.ToSingle(arrValue[1], System.Globalization.CultureInfo.InvariantCulture),
                    System.Convert.ToSingle(arrValue[2], System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        string strRotation = string.Empty;
        if (node.GetAttr("Rot", ref strRotation))
        {
            string[] arrValue = strRotation.Split(new char[] { '/' });
            if (arrValue.Length == 3)
            {
                // Rot holds Euler angles in degrees, in the same x/y/z form, and is converted into
                // the stored quaternion.
                _qLocalRotation.eulerAngles = new Vector3(
                    System.Convert.ToSingle(arrValue[0], System.Globalization.CultureInfo.InvariantCulture),
                    System.Convert.ToSingle(arrValue[1], System.Globalization.CultureInfo.InvariantCulture),
                    System.Convert.ToSingle(arrValue[2], System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        node.GetAttr("Scale", ref _scale);

        // The current enum value's name is the fallback, so an absent TargetType keeps it. Text
        // that is not a member name makes Enum.Parse throw.
        string target_type = _target_type.ToString();
        node.GetAttr("TargetType", ref target_type);
        _target_type = (fcE_Frame_Effect_Target_Type)System.Enum.Parse(typeof(fcE_Frame_Effect_Target_Type), target_type);
        node.GetAttr("OnlyOne", ref _is_only_one);

        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        // With OnlyOne set, once an effect has been stored in _effect_obj, later calls create
        // nothing.
        if (_is_only_one)
        {
            if (_effect_obj != null){
                return;
            }
        }

        // The prefab is loaded on first use and reused afterwards. If loading fails, each later
        // call tries again and returns.
        if (_goEffect == null)
        {
            _goEffect = fcSingleton<fcResourceManager>.Instance.LoadPrefab(_effect_name);
        }

        if (_goEffect == null)
            return;

        Vector3 effect_offset = Vector3.zero;
        // For any target type other than Root, the effect goes on the battle target of the
        // character behind this object when one exists; otherwise it stays on parent.
        if (_target_type != fcE_Frame_Effect_Target_Type.Root)
        {
            fcAnimationController control = parent.GetComponent<fcAnimationController>();
            if (control != null)
            {
                fcCharacter character = fcSingleton<fcBattleManager>.Instance.GetCharacter(control.p_BattleUid);
                if (character != null && character.p_Target != null)
                {
                    parent = character.p_Target.m_GameObject;
                }
            }

            if (parent == null)
                return;

            if (_target_type == fcE_Frame_Effect_Target_Type.Center)
            {
                // Center lifts the effect by half the capsule height, e.g. height 2 gives an
                // offset of (0, 1, 0). A collider that is not a capsule adds no offset.
                CapsuleCollider coll = parent.GetComponent<Collider>() as CapsuleCollider;
                if (coll != null)
                {
                    effect_offset = Vector3.up * coll.height * 0.5f;
                }
            }
        }

        Transform transParent = parent.transform;
        // The first transform in the hierarchy with the bone's name is used, parent itself
        // included. With no match the effect sits on the parent's own transform.
        if (_strBoneName.Length > 0)
        {
            Transform[] trans = parent.GetComponentsInChildren<Transform>();
            foreach (Transform trans_item in trans)
            {
                if (trans_item.name != _strBoneName)
                    continue;

                transParent = trans_item;
                break;
            }
        }

        // The scale is multiplied by the attach object's local x scale, e.g. Scale 2 on an object
        // scaled 1.5 gives 3.
        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateEffect(
            _goEffect,
            transParent.position,
            transParent.rotation,
            _scale * parent.transform.localScale.x,
            false);

        if (effect == null)
            return;

        // During a cut scene, every particle system under the effect is moved to the layer given
        // by fcLayer's p_boss.
        if (fcSingleton<fcCutSceneManager>.Instance.p_is_cut_scene)
        {
            ParticleSystem[] ps_array = effect.gameObject.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in ps_array)
            {
                ps.gameObject.layer = fcSingleton<fcLayer>.Instance.p_boss;
            }
        }
            
        // The effect is parented first so that localPosition and localRotation are relative to the
        // bone. With Follow off it is then unparented and keeps the world pose it has just been
        // given.
        effect.gameObject.transform.parent = transParent;
        effect.gameObject.transform.position = transParent.position;
        effect.gameObject.transform.rotation = transParent.rotation;
        effect.gameObject.transform.localPosition = _vLocalPosition + effect_offset;
        effect.gameObject.transform.localRotation = _qLocalRotation;
        if (!_bFollow)
        {
            effect.gameObject.transform.parent = null;
        }
        effect.gameObject.SetActive(true);

        // A positive Life schedules the end through SetDestroyLoop. A Life of zero leaves ending
        // to EndProcess.
        if (_fLifeTime > 0f)
        {
            effect.SetDestroyLoop(_fLifeTime);
        }

        _effect_obj = effect;
    }
    public void EndProcess(GameObject parent)
    {
        // Only a looping effect with no Life set is ended here, with 0.1 passed to SetDestroyLoop.
        // Effects that have a Life end on their own schedule.
        if (_effect_obj != null && _effect_obj.p_is_loop_effect && _fLifeTime == 0f)
        {
            _effect_obj.SetDestroyLoop(0.1f);
        }
    }

    public List<string> GetPreloadList()
    {
        List<string> names = new List<string>() { _effect_name + ".prefab" };
        return names;
    }
}
