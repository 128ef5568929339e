/*
 * One guild skill card: it shows the skill's icon, name, points out of its level count and effect
 * text, and offers a plus button for raising the skill. SetData binds a data entry once, and
 * SetSkill re-reads the point count from the player's guild skill list or the visited guild's
 * list, so the parent panel calls it again to refresh. Pressing plus hands this item and a
 * level-up callback to the guild skill panel's popup.
 */
using UnityEngine;

public class fcUIM_Guild_GuildSkill_Item : MonoBehaviour
{
    const string _btn_plus = "Btn_Plus";

    fcDataInfoGuildSkill _data = null;
    UITexture _icon = null;
    UILabel _disable_label = null;
    /// <summary>
    /// Points spent on this skill, which is also the number of levels already taken; 0 when the
    /// list has no entry for the skill's type.
    /// </summary>
    int _point = 0;

    GameObject _go_disable = null;
    GameObject _go_plus = null;
    UISprite _bg = null;

    public fcDataInfoGuildSkill p_data
    {
        get { return _data; }
    }

    public int p_size_width
    {
        get { return _bg.width; }
    }

    public int p_size_height
    {
        get { return _bg.height; }
    }

    public int p_point
    {
        get { return _point; }
    }

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_plus, fcE_SOUND_TYPE.Button);

        _go_disable = fcGameObject.FindChild(gameObject, "BtnDisable_Plus");
        _go_plus = fcGameObject.FindChild(gameObject, "Plus");

        fcGameObject.FindComponent(gameObject, "BG", ref _bg);
        fcGameObject.FindComponent(gameObject, "Image", ref _icon);

        fcGameObject.FindComponent(gameObject, "Disable_Label", ref _disable_label);
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_plus)
        {
            // With the lock overlay hidden, open the confirm popup; its callback checks guild
            // points again before sending the request and shows a message when they fall short.
            if (!_go_disable.activeSelf)
            {
                fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_skill.SetPopupData(this, delegate()
                {
                    int cost = _data.GetLevelUpCost(_point);
                    
                    if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point >= cost)
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_GuildSkillLevelUpReq(_data._key);
                    else
                        fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_Faild_UseGuildPoint", fcE_MESSAGE_BOX_TYPE.OK);
                });
            }
            else
            {
                // Locked card: at full points nothing happens, otherwise the next level needs a
                // higher guild level and an error is shown.
                if (_point >= _data._level_list.Count)
                    return;

                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Guild_SkillUp_Error", fcE_MESSAGE_BOX_TYPE.OK);
            }
        }
    }

    public void SetData(fcDataInfoGuildSkill data)
    {
        _data = data;
        fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, _data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", _data.p_name);

        SetSkill();
    }

    public void SetSkill()
    {
        if (fcSingleton<fcUIManager>.Instance.p_guild_ui != null)
        {
            // Points come from the player's own list when the shown guild is the player's guild,
            // and from the other guild's list otherwise.
            if (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
            {
                _point = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list.ContainsKey(_data._type) ? fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_skill_list[_data._type]._point : 0;
            }
            else
            {
                _point = fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_skill_list.ContainsKey(_data._type) ? fcSingleton<fcPlayerInfo>.Instance.p_guild_info._other_guild_skill_list[_data._type]._point : 0;
            }
        }

        _go_plus.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER ? true : false);

        // Plus is for the master only and is hidden in visit mode; the lock overlay is recomputed
        // only for the master.
        if (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_is_visite)
            _go_plus.SetActive(false);

        if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER)
        {
            _go_disable.SetActive(_CheckDisable());
        }

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Count_Label", _point + " / " + _data._level_list.Count.ToString());

        fcGameText.Reset();

        fcGameText.Append(_data._contents);

        float now_value = _point * _data._value;
        fcGameText.Replace("{Value}", now_value.ToString("F1"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "SkillContents_Label", fcGameText.p_temp_text);
    }

    /// <summary>
    /// Entries up to _point are skipped and the first one left is compared with the guild level;
    /// e.g. _point 2, list 1,3,5,7, guild level 4: entry 5 exceeds 4, so the card locks and shows
    /// Lv 5. At full points the card locks with the label hidden.
    /// </summary>
    private bool _CheckDisable()
    {
        bool disable = false;

        int count = 0;

        if (_point < _data._level_list.Count)
        {
            foreach (int level in _data._level_list)
            {
                count++;

                if (_point >= count)
                    continue;

                if (level > fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level)
                {
                    disable = true;

                    _disable_label.gameObject.SetActive(true);
                    _disable_label.text = "Lv " + level;
                }

                break;
            }
        }
        else
        {
            disable = true;
            _disable_label.gameObject.SetActive(false);
        }
        return disable;
    }
}
