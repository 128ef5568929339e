/*
 * Creates, positions and destroys effect instances, and owns the two tables that map effect enums
 * to prefab names. LoadDataEffectList must run first: it reads the common effect sheet into
 * _effect_list, indexed by fcE_EFFECT_TYPE, and the abnormal sheet into _abnormal_effect_list,
 * indexed by fcE_ABNORMAL_TYPE. Enum-based CreateEffect calls look up the file name, load the
 * prefab through fcResourceManager, instantiate it and attach an fcEffectObject that later removes
 * itself through DestroyEffect. PreloadBattleResource reads the same tables to list assets tagged
 * for the battle scene.
 */
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

public class fcEffectManager : fcSingleton<fcEffectManager>
{

    const string EFFECT_LIST_LOAD_NAME = "EffectList.txt";
    const string ABNORMAL_EFFECT_LIST_LOAD_NAME = "AbnormalEffectList.txt"; //이건 툴에서 바꿔 설정해지지 않아서 건드리면 다 틀어져서.. 그냥 시트 하나 파서 읽게 했습니다.

    //----- 멤버변수 -----
    fcEffectListInfo[] _effect_list = new fcEffectListInfo[110];
    /// <summary>
    /// Like _effect_list, this table is indexed by the integer enum value; slots whose type never
    /// appears in the abnormal sheet stay null.
    /// </summary>
    fcAbnormalEffctInfo[] _abnormal_effect_list = new fcAbnormalEffctInfo[68];

    /// <summary>
    /// When false, every CreateEffect path returns null without instantiating anything, because all
    /// overloads end in the positioned GameObject overload that checks this flag.
    /// </summary>
    public bool _is_create = true;

    public void Clear()
    {
    }

    // 이펙트 생성
    public fcEffectObject CreateEffect(GameObject go_effect, Vector3 position, Quaternion rotation, float scale = 1f, bool active = true)
    {
        if (_is_create == false)
        {
            return null;
        }

        if (go_effect == null)
        {
            return null;
        }

        GameObject go_instance = MonoBehaviour.Instantiate(go_effect, position, rotation) as GameObject;
        if (go_instance == null)
        {
            return null;
        }
        // Instantiate names the copy after the prefab with a "(Clone)" suffix; restoring the
        // prefab name keeps the instance name equal to the source.
        go_instance.name = go_effect.name;

        // A prefab that already carries an fcEffectObject reuses it; otherwise one is added, so
        // every returned effect tracks its own lifetime.
        fcEffectObject effect_object = go_instance.GetComponent<fcEffectObject>();
        if (effect_object == null)
        {
            effect_object = go_instance.AddComponent<fcEffectObject>();
        }
        // The prefab itself, not the instance, is stored, so callers can read back the source
        // asset through p_go_effect.
        effect_object.Create(go_effect, scale);
        return effect_object;
    }
    public fcEffectObject CreateEffect(GameObject go_effect, float scale = 1f, bool active = true)
    {
        if (go_effect == null)
        {
            return null;
        }
        return CreateEffect(go_effect, Vector3.zero, Quaternion.identity, scale, active);
    }

    /// <summary>
    /// Spawns at the origin with identity rotation.
    /// </summary>
    public fcEffectObject CreateEffect(string effectName, float fScale = 1f, bool active = true)
    {
        return CreateEffect(effectName, Vector3.zero, Quaternion.identity, fScale, active);
    }
    public fcEffectObject CreateEffect(string effectName, Vector3 position, Quaternion rotation, float fScale = 1f, bool active = true)
    {
        // A name fcResourceManager cannot resolve to a prefab ends the call with null.
        GameObject obj_effect = fcSingleton<fcResourceManager>.Instance.LoadPrefab(effectName);
        if (obj_effect == null)
        {
            return null;
        }

        return CreateEffect(obj_effect, position, rotation, fScale, active);
    }


    // 출돌 이펙트
    public void CreateHitEffect(fcE_EFFECT_TYPE type, Vector3 attacker_position, fcCharacter target)
    {
        // Vector3.zero as attacker_position means no direction: the effect sits at the target's
        // center with identity rotation. Otherwise the flattened direction to the attacker pushes
        // it out to 80% of the target radius and turns it to face the attacker. Example: target at
        // the origin with center (0,1,0) and radius 1, attacker at (3,5,4): dir becomes
        // (0.6,0,0.8), so the effect lands at (0.48,1,0.64).
        Vector3 effect_pos = target.p_ObjectCenter;
        Quaternion rot = Quaternion.identity;
        if (attacker_position != Vector3.zero)
        {
            Vector3 dir = attacker_position - target.p_Position;
            dir.y = 0;
            dir.Normalize();
            effect_pos = target.p_ObjectCenter + dir * (target.p_fRadiusSize * 0.8f);
            rot.SetLookRotation(dir);
        }

        CreateEffect(type, effect_pos, rot);
    }
    public void CreateHitEffect(fcDataInfoSkill data_skill, Vector3 attacker_position, fcCharacter target)
    {
        // Like the type-based version, except the skill data picks the base height (center or
        // position) and whether the radius offset applies; with any distance type other than Bound
        // the effect stays on that point and only rotates.
        Vector3 effect_pos = (data_skill._hit_effect_height_pos_type == fcE_Effect_Height_Pos_Type.Center) ? target.p_ObjectCenter : target.p_Position;
        Quaternion rot = Quaternion.identity;
        if (attacker_position != Vector3.zero)
        {
            Vector3 dir = attacker_position - target.p_Position;
            dir.y = 0;
            dir.Normalize();

            float distance = data_skill._hit_effect_distance_pos_type == fcE_Effect_Distance_Pos_Type.Bound ? target.p_fRadiusSize * 0.8f : 0;
            effect_pos += dir * distance;
            rot.SetLookRotation(dir);
        }

        CreateEffect(data_skill._hitEffect, effect_pos, rot);
    }

    // 이펙트 생성
    public fcEffectObject CreateEffect(fcE_EFFECT_TYPE type, Vector3 position, Quaternion rotation, float fScale = 1.0f)
    {
        // The enum value indexes _effect_list directly; a type with no loaded row yields null.
        fcEffectListInfo effect_info = _effect_list[(int)type];
        if (effect_info == null)
        {
            return null;
        }

        return CreateEffect(effect_info.file_name, position, rotation, fScale);
    }

    /// <summary>
    /// Identity-rotation variant with the default scale.
    /// </summary>
    public fcEffectObject CreateEffect(fcE_EFFECT_TYPE type, Vector3 position)
    {
        fcEffectListInfo effect_info = _effect_list[(int)type];
        if (effect_info == null)
        {
            return null;
        }

        return CreateEffect(effect_info.file_name, position, Quaternion.identity);
    }

    public fcEffectObject CreateEffect(fcE_EFFECT_TYPE type, GameObject attach_obj)
    {
        fcEffectListInfo effect_info = _effect_list[(int)type];
        if (effect_info == null)
        {
            return null;
        }

        // Created at the anchor's world position and then parented, so it keeps that position and
        // follows attach_obj afterward.
        fcEffectObject effect_object = CreateEffect(effect_info.file_name, attach_obj.transform.position, Quaternion.identity);
        if (effect_object == null)
        {
            return null;
        }

        effect_object.transform.parent = attach_obj.transform;

        return effect_object;
    }

    public fcEffectObject CreateUIEffect(fcE_EFFECT_TYPE type, GameObject attach_obj, int render_queue)
    {
        // Unlike the attach overload, scale is reset to 1 after parenting and the anchor's layer
        // is copied onto the whole effect.
        fcEffectObject effect_object = CreateEffect(type, attach_obj.transform.position);
        if(effect_object != null)
        {
            effect_object.gameObject.transform.parent = attach_obj.transform;
            effect_object.gameObject.transform.localScale = new Vector3(1, 1, 1);

            foreach (Transform child in effect_object.gameObject.transform)
            {
                // Only direct children are touched here. Children without a Renderer are
                // skipped. 3000 is the Transparent queue base, so render_queue orders the effect
                // among transparent UI.
                Renderer child_renderer = child.gameObject.GetComponent<Renderer>();
                if (child_renderer != null)
                    child_renderer.material.renderQueue = 3000 + render_queue;
            }

            // Only recursed when the layers differ; Changelayer then walks the entire hierarchy.
            if (effect_object.gameObject.layer != attach_obj.layer)
                Changelayer(effect_object.gameObject, attach_obj.layer);
        }

        return effect_object;
    }

    /// <summary>
    /// Depth-first: sets the layer on go and on every descendant.
    /// </summary>
    void Changelayer(GameObject go, int layer)
    {
        if (go == null)
            return;

        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            child.gameObject.layer = layer;
            Changelayer(child.gameObject, layer);
        }

    }

    //🐼🐼어빌리티 이펙트
    public fcEffectObject CreateAbnormalEffect(fcE_ABNORMAL_TYPE type, float scale = 1f)
    {
        // Uses the buff_effect prefab at the origin with identity rotation; a type with no sheet
        // row returns null.
        fcAbnormalEffctInfo info = _abnormal_effect_list[(int)type];
        if (info == null)
        {
            return null;
        }

        return CreateEffect(info.buff_effect, scale);
    }
    /// <summary>
    /// Destroys the whole instance GameObject; a null argument does nothing.
    /// </summary>
    public void DestroyEffect(fcEffectObject effect_object)
    {
        if (effect_object == null)
        {
            return;
        }
        GameObject.Destroy(effect_object.gameObject);
    }

    //⭐⭐⭐⭐⭐⭐⭐컨피그⭐⭐⭐⭐⭐⭐⭐⭐⭐⭐⭐⭐
    public bool LoadDataEffectList()
    {
        // Both sheets share one loader; common effects load first and the first failure stops the
        // chain.
        fcDataLoader data_loader = new fcDataLoader();

        if (this.LoadCommonEffect(data_loader) == false)
        {
            return false;
        }

        if (this.LoadAbnormalEffect(data_loader) == false)
        {
            return false;
        }

        return true;
    }

    public fcE_EFFECT_TYPE GetEffectType(string strType)
    {
        // Matches by enum name over the values 0 to 109; an unknown name returns
        // fcE_EFFECT_TYPE.count.
        for (int i = 0; i < 110; i++)
        {
            fcE_EFFECT_TYPE tempType = (fcE_EFFECT_TYPE)i;
            if (tempType.ToString() == strType)
            {
                return tempType;
            }
        }

        return fcE_EFFECT_TYPE.count;
    }

// 일반 이펙트
    bool LoadCommonEffect(fcDataLoader data_loader)
    {
        if (data_loader.LoadText(EFFECT_LIST_LOAD_NAME) == false)
        {
            return false;
        }

        // The sheet is found under the same name the text was loaded with.
        fcDataSheet data_sheet = data_loader.FindSheet(EFFECT_LIST_LOAD_NAME);
        if (data_sheet == null)
        {
            return false;
        }

        data_sheet.Begin();
        // Row results are ignored, so a bad row is skipped, and a later row with the same Name
        // overwrites an earlier one.
        while (data_sheet.Next() == true)
        {
            this.SetEffectData(data_sheet);
        }

        // Loading fails unless every slot from 0 to 109 got a row, so the sheet must name every
        // effect type.
        for (int i = 0; i < 110; i++)
        {
            if (_effect_list[i] == null)
            {
                return false;
            }
        }

        return true;
    }

    bool SetEffectData(fcDataSheet data_sheet)
    {
        string strTempName = string.Empty;
        string strTempFileName = string.Empty;
        string loadScene = string.Empty;

        // Name, FileName and LoadScene must all be present, or the row is rejected; each value is
        // trimmed before matching.
        if (data_sheet.GetData("Name", ref strTempName, false) == false)
        {
            return false;
        }
        strTempName = strTempName.Trim();

        if (data_sheet.GetData("FileName", ref strTempFileName, false) == false)
        {
            return false;
        }
        strTempFileName = strTempFileName.Trim();

        if (data_sheet.GetData("LoadScene", ref loadScene, false) == false)
        {
            return false;
        }
        loadScene = loadScene.Trim();


        bool DoSetting = false;
        for (int i = 0; i < 110; i++)
        {
            fcE_EFFECT_TYPE effectType = (fcE_EFFECT_TYPE)i;
            if (strTempName == effectType.ToString())
            {
                fcEffectListInfo new_info = new fcEffectListInfo();

                new_info.file_name = strTempFileName;
                // A LoadScene text matching no fcE_GAMESCENE_TYPE name leaves load_scene at the
                // enum's default value.
                foreach (fcE_GAMESCENE_TYPE scene_type in Enum.GetValues(typeof(fcE_GAMESCENE_TYPE)))
                {
                    if (loadScene == scene_type.ToString())
                    {
                        new_info.load_scene = scene_type;
                        break;
                    }
                }

                _effect_list[i] = new_info;
                DoSetting = true;
                break;
            }
        }

        // False when Name matched no effect type, in which case the row is not stored.
        if (DoSetting == false)
        {
            return false;
        }

        return true;
    }


// 어빌리티 이펙트
    bool LoadAbnormalEffect(fcDataLoader data_loader)
    {
        // Same flow as LoadCommonEffect but without the completeness check, so abnormal slots may
        // stay null.
        if (data_loader.LoadText(ABNORMAL_EFFECT_LIST_LOAD_NAME) == false)
        {
            return false;
        }

        fcDataSheet data_sheet = data_loader.FindSheet(ABNORMAL_EFFECT_LIST_LOAD_NAME);
        if (data_sheet == null)
        {
            return false;
        }

        data_sheet.Begin();
        while (data_sheet.Next() == true)
        {
            this.SetAbnormalEffectData(data_sheet);
        }
        
        return true;
    }

    bool SetAbnormalEffectData(fcDataSheet data_sheet)
    {
        string strTempName = string.Empty;
        string strTempBuff = string.Empty;
        string strTempIcon = string.Empty;
        string strTempPos = string.Empty;

        // Name, BuffEffect, Icon and Pos must all be present, or the row is rejected.
        if (data_sheet.GetData("Name", ref strTempName, false) == false)
        {
            return false;
        }
        strTempName = strTempName.Trim();

        if (data_sheet.GetData("BuffEffect", ref strTempBuff, false) == false)
        {
            return false;
        }
        strTempBuff = strTempBuff.Trim();

        if (data_sheet.GetData("Icon", ref strTempIcon, false) == false)
        {
            return false;
        }
        strTempIcon = strTempIcon.Trim();

        if (data_sheet.GetData("Pos", ref strTempPos, false) == false)
        {
            return false;
        }
        strTempPos = strTempPos.Trim();

        // A Name matching no fcE_ABNORMAL_TYPE falls back to None, so all such rows land in the
        // None slot and the last one wins.
        fcE_ABNORMAL_TYPE abnormal_type = fcE_ABNORMAL_TYPE.None;
        foreach (fcE_ABNORMAL_TYPE type in Enum.GetValues(typeof(fcE_ABNORMAL_TYPE)))
        {
            if(strTempName == type.ToString())
            {
                abnormal_type = type;
                break;
            }
        }
        fcAbnormalEffctInfo new_info = new fcAbnormalEffctInfo();
        new_info.buff_effect = strTempBuff;
        // Pos stays at its default Top when the text matches no eMarkingPosition name.
        foreach (fcEffectMarker.eMarkingPosition pos_type in Enum.GetValues(typeof(fcEffectMarker.eMarkingPosition)))
        {
            if (strTempPos == pos_type.ToString())
            {
                new_info.pos = pos_type;
            }
        }
        new_info.icon = strTempIcon;

        _abnormal_effect_list[(int)abnormal_type] = new_info;
        
        return true;
    }

    public fcAbnormalEffctInfo GetAbnormalEffectInfo(fcE_ABNORMAL_TYPE type)
    {
        // Types at or past 68 return null instead of indexing beyond the table.
        if((int)type >= 68)
        {
            return null;
        }
        return _abnormal_effect_list[(int)type];
    }

    public List<string> PreloadBattleResource()
    {
        List<string> preload_list = new List<string>();

        // Reads load_scene of each common entry without a null check, so it expects
        // LoadCommonEffect to have filled every slot.
        foreach(var effect_info in _effect_list)
        {
            if(effect_info.load_scene == fcE_GAMESCENE_TYPE.BattleScene)
            {
                // Folder and extension are dropped and the asset suffix added: "Fx/Hit_01" becomes
                // "Hit_01.prefab"; icons get ".png" instead.
                preload_list.Add(Path.GetFileNameWithoutExtension(effect_info.file_name) + ".prefab");
            }
        }
        foreach(var abnormal_info in _abnormal_effect_list)
        {
            if (abnormal_info == null)
                continue;

            // Empty buff or icon names add nothing; each non-empty one adds an entry, even when
            // repeated across types.
            if (abnormal_info.buff_effect.Length > 0)
                preload_list.Add(Path.GetFileNameWithoutExtension(abnormal_info.buff_effect) + ".prefab");

            if (abnormal_info.icon.Length > 0)
                preload_list.Add(Path.GetFileNameWithoutExtension(abnormal_info.icon) + ".png");
        }

        return preload_list;
    }
}
