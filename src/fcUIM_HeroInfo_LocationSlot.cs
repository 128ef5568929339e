/*
 * Shows one place where something can be obtained, either a mission or a shop, as an icon and a
 * label, and moves to that place when clicked. SetLocationInfo sets the label text and a lock flag
 * from stage progress or hero level. OnClick reads the same flag to either show a restriction
 * message or change scene. The flag is reset to locked on every SetLocationInfo call and only
 * unlocked branches clear it, so an unhandled shop type stays locked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_HeroInfo_LocationSlot : MonoBehaviour
{
    UISprite _location_icon;
    UILabel _location_label;
    fcUIM_HeroInfo_Scene_SkillPopup.fcLocation_info _location_data;

    bool _is_lock = true;


    private void Awake()
    {
        fcGameObject.FindComponent<UISprite>(gameObject, "LocationIcon", ref _location_icon);
        fcGameObject.FindComponent<UILabel>(gameObject, "LocationLabel", ref _location_label);
    }

    public void SetLocationInfo(fcUIM_HeroInfo_Scene_SkillPopup.fcLocation_info location_data)
    {
		_location_data	= location_data;
        _is_lock = true;

        string set_label_text = string.Empty;
        // Mission locations carry a fcDataInfoMission in _location_data and shop locations carry
        // the enum value itself; other location types leave the label empty.
        switch (_location_data._location_type)
        {
            case fcUIM_HeroInfo_Scene_SkillPopup.fcE_Location_Type.Mission:
                set_label_text = _SetMissionType(_location_data._location_data as fcDataInfoMission);
                break;
            case fcUIM_HeroInfo_Scene_SkillPopup.fcE_Location_Type.Shop:
                set_label_text = _SetShopType((fcE_RANDOMSHOP_BUY_TYPE)_location_data._location_data);
                break;
        }
        _location_label.text = set_label_text;
    }



    string _SetMissionType(fcDataInfoMission mission_data)
    {
        if (mission_data == null)
            return string.Empty;

        string set_label_text = string.Empty;
        string desc_text = string.Empty;
        string mission_name = string.Empty;
        switch (mission_data._sub_mission_type)
        {
            case fcE_SUB_MISSION_TYPE.Normal:
			// Normal missions use the mission icon name with the stage level appended.
			_location_icon.spriteName = fcUIManager.GetMissionIconName(mission_data._sub_mission_type) + mission_data._stage_level.ToString();

                int stage = fcSingleton<fcBattleRecordManager>.Instance.GetEnableStage();
                int mission = fcSingleton<fcBattleRecordManager>.Instance.GetEnableMission(stage);
                // Locked when the stage is at or past the playable stage; on that same stage it is
                // locked only beyond the playable mission index. With stage 3 and mission 2
                // playable, stage 2 is open, stage 3 mission 2 is open, and stage 3 mission 3 and
                // all of stage 4 are locked.
                _is_lock = mission_data._stage_level >= stage;
                if (_is_lock && mission_data._stage_level == stage)
                    _is_lock = mission_data._mission_index > mission;

                // Locked missions show the lock text; open ones show the playable count over the
                // maximum clear count, for example 2/5.
                if (_is_lock)
                    desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Lock");
                else
                    desc_text = string.Format("{0}/{1}"
                        , fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(mission_data._key)
                        , mission_data._max_clear_count);


                break;




            case fcE_SUB_MISSION_TYPE.MaxLevelMission:
                _location_icon.spriteName = fcUIManager.GetMissionIconName(mission_data._sub_mission_type);

                // Unlocks by hero level against the mission's start level rather than by stage
                // progress, and shows the count when open.
                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < mission_data._start_enter_level)
                {
                    desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Lock");
                }
                else
                {
                    desc_text = string.Format("{0}/{1}"
                        , fcSingleton<fcBattleRecordManager>.Instance.GetMissionPlayableCount(mission_data._key)
                        , mission_data._max_clear_count);

                    _is_lock = false;
                }
                break;

            // Other sub types are level gated the same way but show no count when open, so the
            // label is just the name.
            default:
                _location_icon.spriteName = fcUIManager.GetMissionIconName(mission_data._sub_mission_type);

                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < mission_data._start_enter_level)
                {
                    desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Lock");
                }
                else
                    _is_lock = false;
                break;
        }

        // Raid and endless dungeon take a localized name built from the sub type name; all others
        // use the mission's own name.
        if (mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.Raid ||
            mission_data._sub_mission_type == fcE_SUB_MISSION_TYPE.EndlessDungeon)
        {
            mission_name = fcSingleton<fcGameText>.Instance.GetText("GT_" + mission_data._sub_mission_type.ToString());
        }
        else
        {
            mission_name = mission_data.p_name;
        }

        // The description is added in brackets only when one was set.
        if (desc_text.Length > 0)
            set_label_text = string.Format("{0} ({1})", mission_name, desc_text);
        else set_label_text = mission_name;

        return set_label_text;
    }

    string _SetShopType(fcE_RANDOMSHOP_BUY_TYPE random_shop)
    {
        string set_label_text = string.Empty;
        string mission_name = string.Empty;
        string desc_text = string.Empty;

        // Only WorldBossPoint is handled, using the world boss icon and its sub mission level
        // restriction; other values give an empty label and stay locked.
        switch (random_shop)
        {
            case fcE_RANDOMSHOP_BUY_TYPE.WorldBossPoint:

                _location_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.WorldBoss);

                mission_name = fcSingleton<fcGameText>.Instance.GetText("GT_Shop_Name_WorldBoss");

                if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss))
                    desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Lock");
                else
                    _is_lock = false;

                break;
        }

        if (desc_text.Length > 0)
            set_label_text = string.Format("{0} ({1})", mission_name, desc_text);
        else set_label_text = mission_name;

        return set_label_text;
    }


    private void OnClick()
    {
        // While the player is in a party with a nonzero number, only a message is shown and
        // nothing else happens.
        if (fcSingleton<fcPartyManager>.Instance.p_party_info != null && fcSingleton<fcPartyManager>.Instance.p_party_info._no != 0)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Unable_During_Party", fcE_MESSAGE_BOX_TYPE.OK);
            return;
        }

        // SetReservationScene is called only for unlocked slots, and before the type handlers
        // change scene.
        if (!_is_lock)
        {
            fcSingleton<fcUIManager>.Instance.SetReservationScene();
        }

        switch (_location_data._location_type)
        {
            case fcUIM_HeroInfo_Scene_SkillPopup.fcE_Location_Type.Mission:
                _ClickMissionType(_location_data._location_data as fcDataInfoMission);
                break;
            case fcUIM_HeroInfo_Scene_SkillPopup.fcE_Location_Type.Shop:
                _ClickShopType((fcE_RANDOMSHOP_BUY_TYPE)_location_data._location_data);
                break;
        }


    }



    bool _ClickMissionType(fcDataInfoMission mission_data)
    {
        if (mission_data == null)
            return false;

        fcE_UI_PART set_ui_part = fcE_UI_PART.Normal;
        string desc_text = string.Empty;
        // The default message for a locked slot is the level restriction with {Value} set to the
        // start level, so a start level of 30 puts 30 into the text; some sub types replace it
        // below.
        if (_is_lock)
        {
            desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Restriction_Level");
            desc_text = desc_text.Replace("{Value}", mission_data._start_enter_level.ToString());
        }

        switch (mission_data._sub_mission_type)
        {
            case fcE_SUB_MISSION_TYPE.Normal:
                // Normal missions are gated by stage progress, so the level message is replaced by
                // the cannot-enter text.
                if (_is_lock)
                {
                    desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Cannot_Enter");
                }
                break;

            case fcE_SUB_MISSION_TYPE.BattleZone:
                set_ui_part = fcE_UI_PART.BattleZone;
                break;

            case fcE_SUB_MISSION_TYPE.WorldBoss:
                set_ui_part = fcE_UI_PART.WorldBoss;
                break;

            case fcE_SUB_MISSION_TYPE.DeathMatch:
                set_ui_part = fcE_UI_PART.DeathMatch;
                break;

            case fcE_SUB_MISSION_TYPE.TrainingZone:
                set_ui_part = fcE_UI_PART.TrainingZone;
                break;

            case fcE_SUB_MISSION_TYPE.MaxLevelMission:
                //max mission은 start_enter_level을 안씀.
                break;

            case fcE_SUB_MISSION_TYPE.Raid:
                // A locked raid whose level requirement is already met gets a different message
                // instead of the level text.
                if (_is_lock && fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level >= mission_data._start_enter_level)
                    desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_DeathMatch_Diabel_Time");
                break;

            case fcE_SUB_MISSION_TYPE.DailyDungeon:
                set_ui_part = fcE_UI_PART.DailyDungeon;
                break;
        }

        // Every locked slot stops here; the message box appears only when the text is not empty.
        if (_is_lock)
        {
            if (desc_text.Length > 0)
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(desc_text, fcE_MESSAGE_BOX_TYPE.OK);
            return false;
        }


        //어둠의 탑이면 마지막 층수 체크
        if (mission_data._mission_type == fcE_MISSION_TYPE.EndlessDungeon)
        {
            // The target becomes the list entry whose mission index equals the player's endless
            // dungeon step, with the last match winning. If none matches or the list cannot be
            // fetched, the clicked mission is kept. The UI part comes from the mission type name.
            fcDataInfoMission set_mission_data = mission_data;
            List<fcDataInfoMission> mission_list = new List<fcDataInfoMission>();
            if (fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList(fcE_SUB_MISSION_TYPE.EndlessDungeon, ref mission_list) == false)
            {
                set_mission_data = mission_data;
            }

            foreach (fcDataInfoMission data in mission_list)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step == data._mission_index)
                    set_mission_data = data;
            }

            mission_data = set_mission_data;

            set_ui_part = fcUIScene.GetUIPartType(set_mission_data._mission_type.ToString());
        }

        // The chosen mission is stored on the player info before the stage scene opens with that
        // UI part.
        fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo(mission_data);
        fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Stage, (int)set_ui_part);
        return true;
    }


    bool _ClickShopType(fcE_RANDOMSHOP_BUY_TYPE random_shop)
    {
        switch (random_shop)
        {
            case fcE_RANDOMSHOP_BUY_TYPE.WorldBossPoint:
                // A locked world boss shop shows the restriction level and stays put; otherwise
                // the shop scene opens and then switches to the world boss shop part.
                if (_is_lock)
                {
                    string desc_text = fcSingleton<fcGameText>.Instance.GetText("GT_Hero_Info_View_Skill_Restriction_Level");
                    desc_text = desc_text.Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data.GetSubMissionRestrictionLevel(fcE_SUB_MISSION_TYPE.WorldBoss).ToString());
                    fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(desc_text, fcE_MESSAGE_BOX_TYPE.OK);
                    return false;
                }

                fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop);
                fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart(fcE_SHOP_TYPE.WorldBoss));
                break;
        }

        return true;

    }


}
