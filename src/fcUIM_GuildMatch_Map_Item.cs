/*
 * Shows one map row in the guild match list. SetData stores the map info, and SetUpdateUI then
 * chooses which of the request button, cancel button and target mark are visible. It decides from
 * the guild's _continent_key and the player's grade, then writes the row's labels. A request click
 * checks the guild level range before opening the request window, and a cancel click asks for
 * confirmation before sending the cancel packet. _MaxLevel turns a non-positive maximum level into
 * the highest guild level key in the data table.
 */
using UnityEngine;

public class fcUIM_GuildMatch_Map_Item : MonoBehaviour {

    private fcOtherData.fcGuildMatchMapInfo _data;
    private GameObject _go_mark;
    private GameObject _go_btn_request;
    private GameObject _go_btn_cencel;
    public fcOtherData.fcGuildMatchMapInfo p_data {
        get {
            return _data;
        }
        set {
            _data = value;
        }
    }

    private const string _btn_request = "Stage_Request_Btn";
    private const string _btn_cencel = "Stage_Cencel_Btn";

    void Awake() {
        // Keeps the button objects returned by the registration so SetUpdateUI can show or hide
        // them.
        _go_btn_request = fcUIEventButton.EventClick( gameObject, _btn_request, fcE_SOUND_TYPE.Button );
        _go_btn_cencel = fcUIEventButton.EventClick( gameObject, _btn_cencel, fcE_SOUND_TYPE.Button );
        _go_mark = fcGameObject.FindChild( gameObject, "Mark" );
        _go_mark.SetActive( false );
    }

	void Event_Click( string strName ) {
        if(strName == _btn_request) {
            // The level range is inclusive on both ends, and a maximum of 0 or less is resolved
            // through _MaxLevel.
            if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level < _data._min_guild_level ||
                fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.level > _MaxLevel(_data._max_guild_level )) {
                fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_GuildMatch_Error_Level", fcE_MESSAGE_BOX_TYPE.OK, null );
                return;
            }
            // Opens the request window with this map's number and its _use_guild_point as the
            // cost.
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_request_game.ShowRequestWindow(_data._no, _data._use_guild_point);
        } else if(strName == _btn_cencel) {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_GuildMatch_Request_Cencel_Content", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, ( type ) => {
                if(type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) {
                    // The cancel packet carries no map number.
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_GuildMatch.Packet_CancelGuildWarReq();
                }
            } );
        }
    }

    public void SetData(fcOtherData.fcGuildMatchMapInfo data) {
        _data = data;
    }

    public void SetUpdateUI() {
        // All three elements are hidden first, so a refresh after the guild's state changes does
        // not leave stale buttons showing.
        _go_btn_request.SetActive( false );
        _go_btn_cencel.SetActive( false );
        _go_mark.SetActive( false );
        // A nonzero _continent_key is compared with each map's number. The matching row shows the
        // mark, and masters and staff also get a cancel button there. With a zero key, masters and
        // staff see a request button on every row.
        if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key != 0) {
            if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._continent_key == _data._no) {
                _go_mark.SetActive( true );
                if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER || fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.STAFF) {
                    _go_btn_cencel.SetActive( true );
                }
            }
        } else {
            if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.MASTER || fcSingleton<fcPlayerInfo>.Instance.p_guild_info._grade == fcE_GUILD_MEMBER_GRADE.STAFF) {
                _go_btn_request.SetActive( true );
            }
        }
        _SetUILabel();
    }


    private void _SetUILabel() {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Stage_Name_Label", "GT_GuildMatch_Stage_Name_" + _data._no, true );
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_request, "GT_GuildMatch_Request", true );
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_cencel, "GT_GuildMatch_Request_Cencel", true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Mark_Label", "GT_GuildMatch_Target", true );
        fcGameText.SetText( "GT_GuildMatch_GuildPoint" );
        // The point label reads its value through GetGuildMatchUseGuildPoint by map number, while
        // the request click passes _use_guild_point.
        fcGameText.Append( " : " + fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcDataManager>.Instance._other_data.GetGuildMatchUseGuildPoint( _data._no ) ) );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Stage_Point_Label", fcGameText.p_temp_text, false);
        fcGameText.SetText( "GT_GuildMatch_Condition_Level" );
        // With a minimum of 10, a maximum of 0 and a highest guild level key of 30, this produces
        // " : Lv.10 ~ Lv.30".
        fcGameText.Append( " : Lv." + _data._min_guild_level + " ~ Lv." + _MaxLevel(_data._max_guild_level) );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Stage_Level_Label", fcGameText.p_temp_text, false);
    }


    /// <summary>
    /// Returns a positive max unchanged; otherwise it scans the GuildLevel table for the largest
    /// _key, giving 0 when the table is empty.
    /// </summary>
    private int _MaxLevel(int max) {
        if(max > 0) {
            return max;
        }
        int max_lev = 0;
        foreach(var v in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.GuildLevel].Values) {
            fcDataInfoGuildLevel info = (fcDataInfoGuildLevel)v;
            if(max_lev <= info._key) {
                max_lev = info._key;
            }
        }
        return max_lev;
    }
}
