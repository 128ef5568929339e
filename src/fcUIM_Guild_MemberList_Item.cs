/*
 * One row of the guild member list: it shows a member's name with level and VIP colouring, grade,
 * flag, hero icon, frame and online state, and opens a member popup when another player's row is
 * clicked. SetData does a full fill and marks the player's own row; UpdateData and ChangeGrade
 * refresh parts of it. While labelling, a master row writes the master's name onto the guild info
 * panel, and the player's own row reports its grade there.
 */
using UnityEngine;

public class fcUIM_Guild_MemberList_Item : MonoBehaviour
{
    const string _btn_item = "BG";

    GuildMemberInfo _item_info = null;

    UILabel _name;
    UILabel _grade;
	UILabel last_access_time;

    UISprite _bg;

    GameObject _select;
    GameObject _master;
    UITexture  _flag;

    GameObject _go_player_level = null;
    UITexture _frame = null;

    public GuildMemberInfo p_item_info
    {
        get { return _item_info; }
    }

    void Awake()
    {
        fcUIEventButton.EventClick(gameObject, _btn_item, fcE_SOUND_TYPE.Button);

        fcGameObject.FindComponent(gameObject, "PlayerNickName_Label", ref _name);
        fcGameObject.FindComponent(gameObject, "Grade_Label", ref _grade);
		fcGameObject.FindComponent(gameObject, "LastAccess_Label", ref last_access_time);
        fcGameObject.FindComponent(gameObject, "BackBG", ref _bg);
        fcGameObject.FindComponent(gameObject, "Flag", ref _flag);
        fcGameObject.FindComponent(gameObject, "PlayerBG", ref _frame);

        // The online icon, selection highlight and master icon start hidden and are switched by
        // later calls.
        fcGameObject.FindChild(gameObject, "AccessIconOn").SetActive(false);
        _select = fcGameObject.FindChild(gameObject, "SelectBG");
        _select.SetActive(false);
        _master = fcGameObject.FindChild(gameObject, "Master_Icon");
        _master.SetActive(false);

        _go_player_level = fcGameObject.FindChild(gameObject, "FameBG");
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_item)
        {
            // The player's own row opens no popup.
            if (_item_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
                return;

            fcUIM_Guild_Popup popup = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_Guild_Popup>(gameObject.transform, "UIM_Guild_Popup_Item");
            // The popup is a child of this row, 240 to the right; the row's highlight is
            // registered with the guild info panel as its selected item.
            popup.gameObject.transform.localPosition = new Vector3(240,0,0);
            _select.SetActive(true);
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_select_item = _select;
            popup.AddData(_item_info, false);
        }
    }

    public void SetData(GuildMemberInfo Data)
    {
        _SetData(Data);
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Fame_Label", Data.player_level.ToString());

        // The fame badge shows only for a player level above zero.
        _go_player_level.SetActive(Data.player_level > 0 ? true : false);

        // The player's own row gets a fixed background colour.
        if (_item_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
            _bg.color = new Color((float)48/255, (float)38/255, (float)26/255, (float)255/255f);
    }

    public void UpdateData(GuildMemberInfo Data)
    {
        _SetData(Data);
    }

    private void _SetData(GuildMemberInfo data)
    {
        _item_info = data;

        _SetLabel();
        _SetIcon();

        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)data.nation_code);
    }

    public void ChangeGrade(byte grade_type)
    {
        _item_info.grade = grade_type;

        _SetLabel();
    }

    private void _SetLabel()
    {
        fcE_GUILD_MEMBER_GRADE e_grade = (fcE_GUILD_MEMBER_GRADE)_item_info.grade;

        _name.text = "Lv."+_item_info.leader_hero_level+" "+fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point);


        // Grade 0 shows no text; other grades look up a text key built from the enum name.
        _grade.text = (int)e_grade == 0 ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("GT_Guild_" + e_grade.ToString());

		if(_item_info.login)
		{
            fcGameObject.FindChild(gameObject, "AccessIconOn").SetActive(true);
			last_access_time.text = fcSingleton<fcGameText>.Instance.GetText("GT_Online");
		}
        else
		{
			last_access_time.text = string.Empty;
            fcGameObject.FindChild(gameObject, "AccessIconOn").SetActive(false);

            // Logout time is shown only to the master or staff of the player's own guild; other
            // viewers see an empty label for offline members.
            if (fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.p_guild_info.public_info.no == fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_no)
            {
                if (fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER ||
                    fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.STAFF)
                {
                    fcGameObject.FindChild(gameObject, "AccessIconOn").SetActive(false);
                    fcGameText.SetText("GT_Guild_LastTime");

                    // The logout timestamp is shifted by the local UTC offset, passed through the
                    // player's local time conversion and subtracted from now to get seconds since
                    // logout.
                    System.DateTime currentTime = fcSingleton<fcGameText>.Instance.FromTimestamp((int)_item_info.logout_time_seconds);
                    int gmtOffSet = (int)System.TimeZone.CurrentTimeZone.GetUtcOffset((System.DateTime.Now)).TotalSeconds;
                    System.DateTime currentlogoutTime = currentTime.AddSeconds(gmtOffSet);

                    System.DateTime in_data = fcSingleton<fcPlayerInfo>.Instance.GetTransLocalTime(currentlogoutTime);

                    System.TimeSpan oof = System.DateTime.Now - in_data;

                    int logoutime = (int)oof.TotalSeconds;

                    // 604800 seconds is seven days; longer absences show a red over-time text,
                    // shorter ones a green elapsed time on a new line.
                    if (logoutime > 604800)
                    {
                        fcGameText.Append("  [FF0000]" + fcSingleton<fcGameText>.Instance.GetText("GT_Logout_OverTime"));
                    }
                    else
                    {
                        fcGameText.Append("  [7FFF00]\n" + fcSingleton<fcGameText>.Instance.GetOnePartTimeString(logoutime));
                    }

                    last_access_time.text = fcGameText.p_temp_text;
                }
            }
		}

        if (e_grade == fcE_GUILD_MEMBER_GRADE.MASTER)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.gameObject, "GuildMasterName_Label", fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_item_info.name), (int)_item_info.vip_point));
        }

        _master.SetActive(e_grade == fcE_GUILD_MEMBER_GRADE.MASTER ? true : false);

        SearchMyGrade(e_grade);
    }

    public void SearchMyGrade(fcE_GUILD_MEMBER_GRADE Grade)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no == _item_info.player_no)
            fcSingleton<fcUIManager>.Instance.p_guild_ui.p_guild_info.AddMyGradeType(Grade);
    }

    private void _SetIcon()
    {
        GameObject _go_icon = fcGameObject.FindChild(gameObject, "PlayerIcon");

        // The hero icon is set only when a name is found; the frame is set either way.
        string icon_name = fcDataManager.GetHeroIconName(_item_info.leader_hero_key);

        if (icon_name != string.Empty)
        {
            fcSingleton<fcUIManager>.Instance.CreateTexture(_go_icon, icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
        }

        
        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)_item_info.frame_no);
    }
}
