/*
 * Spawns and animates reward pickups dropped in battle until they reach the character who collects
 * them. DropItem builds a record with a start point, a random nearby landing point and a raised
 * control point. It creates the item visuals through CreateEffect and queues the record. Update,
 * called each frame, steps every queued record through timed phases: a high arc to the landing
 * point, a small bounce, a rest during which high grades show a light beam, and a flight to the
 * getter once one is set. Finished records are destroyed after the loop, and Clear removes
 * everything at once.
 */
using UnityEngine; 
using System.Collections.Generic; 


public class fcDropitemManager : fcSingleton<fcDropitemManager> 
{
    /// <summary>
    /// One queued drop: the item visual and grade effect, an optional light beam, the three curve
    /// points, the collector, and the time since the drop.
    /// </summary>
    private class fcDropItemPosInfo
    {
        public fcEffectObject item;
        public fcEffectObject effect;
        public fcEffectObject light_line;
        public Vector3 s_pos;
        public Vector3 e_pos;
        public Vector3 h_pos;
        public fcCharacter getter;
        public string item_name;
        public fcRewardData data;
        public float time;
        public bool first_done;
        public fcE_ITEM_GRADE grade;
        /// <summary>
        /// Moves the item and its grade effect together; the light beam stays where it was created.
        /// </summary>
        public void SetPos(Vector3 pos)
        {
            if(item != null)
                item.gameObject.transform.position = pos;
            if(effect)
                effect.gameObject.transform.position = pos;
        }
    };

    Vector3 _cross = Vector3.zero;
    /// <summary>
    /// Records to remove are gathered here during the update loop and removed after it, because
    /// removing from _drop_item_pos inside its foreach would throw.
    /// </summary>
    List<fcDropItemPosInfo> _delete_pos = new List<fcDropItemPosInfo>();
	List<fcDropItemPosInfo> _drop_item_pos = new List<fcDropItemPosInfo >();

	public void Update () 
    {
        if (_drop_item_pos.Count > 0)
        {
            Update_DropItem_Pos();
        }
	}

    /// <summary>
    /// Gold is not spawned as an object; the amount only appears as a Gold-type entry in the battle
    /// damage text.
    /// </summary>
    public void DropGold(fcCharacter getter, int value = 0)
    {
        fcUIB_DamageInfo info = new fcUIB_DamageInfo();
        info.target = getter;
        info.damage = value;
        info.eType = fcE_DAMAGE_TYPE.Gold;
        info.is_skill = false;
        fcSingleton<fcUIManager>.Instance.p_battle_ui.p_damageUIMgr.Add(info);
    }
    public void DropItem(fcCharacter getter, fcRewardData data, Vector3 drop_pos)
    {
        fcDropItemPosInfo info = new fcDropItemPosInfo();
        info.getter = getter;
        info.s_pos = drop_pos;
        info.data = data;

        if (_cross == Vector3.zero)
        {
            Vector3 vDirect = Camera.main.gameObject.transform.position - drop_pos;
            _cross = Vector3.Cross(vDirect, Vector3.up);
            _cross.Normalize();
        }
        // The landing point is up to 1.5 units off on X and Z, then snapped to the terrain. The
        // control point sits 3 units above the midpoint, which gives the high first arc.
        info.e_pos = drop_pos + new Vector3(Random.Range(-1.5f, 1.5f), 0, Random.Range(-1.5f, 1.5f));
        
        fcSingleton<fcStageManager>.Instance.GetTerrainPosition(info.e_pos, out info.e_pos);

        info.h_pos = ( info.s_pos + info.e_pos ) / 2;
        info.h_pos.y += 3.0f;
        // The record is queued even when CreateEffect made no item; Update then drops it after 0.5
        // s.
        CreateEffect(info);
        
        _drop_item_pos.Add(info);
    }
    public void DropPotion(Vector3 drop_pos)
    {
        DropItem(fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero, new fcRewardData(fcE_REWARD_TYPE.Potion, 0, 0), drop_pos);
    }
    /// <summary>
    /// Assigns the collector to the first queued drop whose reward value equals key. Its time is
    /// set to 3.3, so the flight to the getter starts about 0.5 s later, when time passes 3.8,
    /// whatever phase the drop was in.
    /// </summary>
    public void SetGetter(int key, fcCharacter getter)
    {
        fcDropItemPosInfo info = _drop_item_pos.Find( ( fcDropItemPosInfo item )=>{ return item.data.value == key;});
        if (info != null)
        {
            info.getter = getter;

            info.time = 3.3f;
        }

    }

    void Update_DropItem_Pos()
    {
        // Phase ends in seconds since the drop: arc until 0.5, bounce until 0.8, rest until 3.8,
        // then collection.
        float time1 = 0.5f;
        float time2 = 0.3f + time1;
        float time3 = 3 + time2;
        foreach(fcDropItemPosInfo info in _drop_item_pos)
        {
            info.time += Time.deltaTime;

            // A drop with no item visual has nothing to animate and is removed once 0.5 s have
            // passed.
            if (info.item == null)
            {
                if (info.time > time1)
                    _delete_pos.Add(info);
            }
            else if (info.time < time1)
            {
                float t = (info.time / time1);
                // Near the end of the first arc (time past 0.45 s) the arc is cut short. Time is
                // pinned to 0.5, and a new small curve runs from the current position to 0.3 units
                // further along the landing direction, peaking 0.5 units up. The next phase plays
                // that curve as the bounce.
                if (t > 0.9f)
                {
                    t = 1.0f;
                    info.time = time1;
                    Vector3 vDir = info.e_pos - info.s_pos;
                    info.s_pos = info.item.gameObject.transform.position;
                    info.e_pos = info.item.gameObject.transform.position + vDir.normalized * 0.3f;
                    info.h_pos = (info.s_pos + info.e_pos) / 2;
                    info.h_pos.y += 0.5f;
                }

                float t_zegop = (1.0f - t) * (1.0f - t);
                float tjegop = 2.0f * t * (1.0f - t);
                float t_jegop = t * t;
                info.SetPos((info.s_pos * t_zegop) + (info.h_pos * tjegop) + (info.e_pos * t_jegop));
            }
            else if (info.time < time2)
            {
                // t runs from 0 to 1 over the 0.3 s bounce; for example, time 0.65 gives t = 0.5.
                float t = (info.time - time1) / (time2 - time1);
                float t_zegop = (1.0f - t) * (1.0f - t);
                float tjegop = 2.0f * t * (1.0f - t);
                float t_jegop = t * t;
                info.SetPos((info.s_pos * t_zegop) + (info.h_pos * tjegop) + (info.e_pos * t_jegop));
            }
            else if (info.time < time3)
            {
                // The light beam is made once, only for grade R and above: SR and SSR get their
                // own beams and every other such grade uses the R beam.
                if (info.first_done == false)
                {
                    info.first_done = true;
                    if (info.grade >= fcE_ITEM_GRADE.Grade_R)
                    {
                        fcE_EFFECT_TYPE eType = fcE_EFFECT_TYPE.DropItemGradeRLight;
                        switch(info.grade)
                        {
                        case fcE_ITEM_GRADE.Grade_SR:   eType = fcE_EFFECT_TYPE.DropItemGradeSRLight; break;
                        case fcE_ITEM_GRADE.Grade_SSR:  eType = fcE_EFFECT_TYPE.DropItemGradeSSRLight; break;
                        }

                        info.light_line = fcSingleton<fcEffectManager>.Instance.CreateEffect(eType, info.item.transform.position, Quaternion.identity, 1);
                        if (info.light_line != null)
                        {
                            info.light_line.transform.forward = Vector3.up;
                        }
                    }
                }
            }
            else
            {
                if (info.getter == null)
                {
                    // No getter yet: this drop waits here while later drops and the delete pass
                    // carry on.
                    continue;
                }
                else
                {
                    // Once a getter exists, the light beam is removed before the item flies.
                    if (info.light_line != null)
                    {
                        GameObject.Destroy(info.light_line.gameObject);
                    }
                }
                
                if (info.item == null)
                {
                    _delete_pos.Add(info);
                }
                else
                {
                    // The item flies at 12 units per second toward the getter's position, raised
                    // by half the player hero's height. It counts as collected within 0.1 units.
                    Vector3 dest_pos = info.getter.p_Position;
                    dest_pos.y += fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_fHeightSize / 2;
                    info.SetPos(Vector3.MoveTowards(info.item.gameObject.transform.position, dest_pos, 12.0f * Time.deltaTime));

                    if ((info.item.gameObject.transform.position - dest_pos).magnitude < 0.1f)
                    {
                        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.GetItem, true, 1.0f);
                        
                        _delete_pos.Add(info);
                        fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.DropItemGetEffect, info.item.transform.position, Quaternion.identity, 1.0f);

                        // Potions get only the sound and pickup effect; other rewards also play
                        // the drop box animation and add a pickup message with the name in the
                        // grade's color.
                        if (info.data != null && info.data.type != fcE_REWARD_TYPE.Potion)
                        {
                            fcSingleton<fcUIManager>.Instance.p_battle_ui.DropBoxAni(info.grade);
                            fcGameText.Replace("GT_Item_Get_Message", "{name}", fcItemManager.GetItemGradeColorString(info.grade, false) + "[" + info.item_name + "][-]");
                            fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_message.AddMessage(fcGameText.p_temp_text);
                        }
                    }
                }
            }
        }

        // The item and grade effect are destroyed before the record leaves the queue.
        foreach (fcDropItemPosInfo info in _delete_pos)
        {
            if (info.item != null)
                GameObject.Destroy(info.item.gameObject);
            if(info.effect != null)
                GameObject.Destroy(info.effect.gameObject);
			_drop_item_pos.Remove(info);
        }
        _delete_pos.Clear();
    }

    /// <summary>
    /// Builds the visuals for a drop from its reward data. Items look up their data, which also
    /// sets the name and grade; a missing entry returns early with no item. Visuals are created at
    /// the player hero's position and moved onto the curve by the first update. Reward types other
    /// than Item, AngelStone and Potion get no item visual.
    /// </summary>
    void CreateEffect(fcDropItemPosInfo info)
    {
        if (info.data.type == fcE_REWARD_TYPE.Item)
        {
            fcDataInfoItem dataInfoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(info.data.value, fcE_DATAINFO_TYPE.Item);
            if (dataInfoItem == null)
            {
                return;
            }
            info.item_name = dataInfoItem.p_name;
            info.grade = dataInfoItem.p_item_grade;
            fcE_ITEM_GRADE gradeType = info.grade;

            // In raid missions an item of grade R or higher is also announced to the party chat.
            if (fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == fcE_MISSION_TYPE.Raid)
            {
                if (gradeType >= fcE_ITEM_GRADE.Grade_R)
                {
                    if (info.data != null)
                    {
                        fcSingleton<fcUIManager>.Instance.p_chat.PartyHerald(info.data.value);
                    }
                }
            }

            // The grade effect's name is built from the grade and matches the names returned by
            // PreloadBattleResource.
            info.effect = fcSingleton<fcEffectManager>.Instance.CreateEffect("Eff_Drop_Item_" + gradeType.ToString(), 1.0f, true);

            if(dataInfoItem.p_item_type == fcE_ITEM_TYPE.Equip)
            {
                // Equip visuals are named after the equip type; weapons and sub-weapons also add
                // the player hero's character type.
                string item_name = "Eff_Drop_" + dataInfoItem.p_item_equip_type.ToString();
                if (dataInfoItem.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.Weapon ||
                    dataInfoItem.p_item_equip_type == fcE_ITEM_EQUIP_TYPE.SubWeapon)
                {
                    item_name = item_name + "_" + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type.ToString();
                }
                info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(item_name, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f, true);
            }
            else if(dataInfoItem.p_item_type == fcE_ITEM_TYPE.Avatar)
            {
                string item_name = "Eff_Drop_" + dataInfoItem.p_item_avatar_type.ToString();
                if (dataInfoItem.p_item_avatar_type == fcE_ITEM_AVATAR_TYPE.Weapon ||
                    dataInfoItem.p_item_avatar_type == fcE_ITEM_AVATAR_TYPE.SubWeapon)
                {
                    item_name = item_name + "_" + fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type.ToString();
                }
                info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(item_name, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f, true);
            }
            else if (dataInfoItem.p_is_artifact == true)
            {
                // Artifacts of the default grade use the first artifact effect, and any other
                // grade the second.
                if (gradeType == default(fcE_ITEM_GRADE))
                {
                    info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.DropItem_Artifact1, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f);
                }
                else
                {
                    info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.DropItem_Artifact2, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f);
                }
            }
            else
            {
                info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.DropItem_Normal, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f);
            }
            // Tints each direct child's material with the grade color at full alpha, setting only
            // the color properties that the shader has. Reading .material gives each renderer its
            // own material instance, so the shared asset is not changed.
            if (info.item != null)
            {
                Color vc = fcItemManager.GetItemGradeColor(gradeType);
                vc.a = 1.0f;
                foreach (Transform child in info.item.gameObject.transform)
                {
                    Material material = child.gameObject.GetComponent<Renderer>().material;
                    if (material.HasProperty("_FresnelColor"))
                    {
                        material.SetColor("_FresnelColor", vc);
                    }
                    if (material.HasProperty("_Color"))
                    {
                        material.SetColor("_Color", vc);
                    }
                }
            }
        }
        else if ( info.data.type == fcE_REWARD_TYPE.AngelStone )
        {
            // Skill stones take the skill's name and pick the active, passive or ultimate effect
            // by stone type; their grade stays at the default.
            fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(info.data.value, fcE_DATAINFO_TYPE.Skill);
            if (skill == null)
            {
                return;
            }
            info.item_name = skill.p_name;
            fcE_EFFECT_TYPE effect_type = fcE_EFFECT_TYPE.DropItem_Stone_Active;
            if ( skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Passive)
            {
                effect_type = fcE_EFFECT_TYPE.DropItem_Stone_Passive;
            }
            else if ( skill._item_skillstone_type == fcE_ITEM_SKILLSTONE_TYPE.Ultimate)
            {
                effect_type = fcE_EFFECT_TYPE.DropItem_Stone_Ultimate;
            }

            info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(effect_type, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f);
        }
        else if (info.data.type == fcE_REWARD_TYPE.Potion)
        {
            info.item = fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.DropHp, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Position, Quaternion.identity, 1.0f);
        }
    }

    /// <summary>
    /// Destroys every queued visual, including light beams, and empties both lists.
    /// </summary>
    public void Clear()
    {
        foreach (fcDropItemPosInfo info in _drop_item_pos)
        {
            if(info.item != null)
                UnityEngine.Object.Destroy(info.item.gameObject);
            if(info.light_line != null)
                UnityEngine.Object.Destroy(info.light_line.gameObject);
            if(info.effect != null)
                UnityEngine.Object.Destroy(info.effect.gameObject);
        }
        _drop_item_pos.Clear();
        _delete_pos.Clear();
    }
    
    /// <summary>
    /// Lists the grade effect prefabs from the first grade name through Grade_SSR. It indexes the
    /// names array by enum value, so it relies on the grades being numbered from 0 with no gaps up
    /// to Grade_SSR.
    /// </summary>
    public List<string> PreloadBattleResource()
    {
        List<string> resource_list = new List<string>();
        
        string[] gradeNames = System.Enum.GetNames(typeof(fcE_ITEM_GRADE));
        for (int i = 0; i <= (int)fcE_ITEM_GRADE.Grade_SSR; ++i)
        {
            resource_list.Add("Eff_Drop_Item_" + gradeNames[i] + ".prefab");
        }
        
        return resource_list;
    }
}
