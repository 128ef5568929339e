/*
 * Main guild match request panel: it owns the map list scroll view and the enter window. Awake
 * registers the tip and member-list buttons, finds both children, hides the enter window and
 * writes the fixed labels. UpdateUI builds or refreshes the map list and the guild's win, lose and
 * point figures. Map rows call ShowRequestWindow, which opens the enter window for a chosen map.
 */
using UnityEngine;

public class fcUIM_GuildMatch_RequestGame : MonoBehaviour {

    private const string _tip_btn = "Btn_Tip";
    private const string _member_btn = "Req_MemberList_Btn";

    private fcUIM_GuildMatch_MapList_Scrollview _scr;
    public fcUIM_GuildMatch_MapList_Scrollview p_scr {
        get {
            return _scr;
        }
        set {
            _scr = value;
        }
    }
    private fcUIM_GuildMatch_EnterWindow _req_window;
    public fcUIM_GuildMatch_EnterWindow p_req_window {
        get {
            return _req_window;
        }
        set {
            _req_window = value;
        }
    }

    void Awake() {
        fcUIEventButton.EventClick( gameObject, _member_btn, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _tip_btn, fcE_SOUND_TYPE.Button );
        fcGameObject.FindComponent( gameObject, "ScrollView", ref _scr );
        fcGameObject.FindComponent( gameObject, "EnterWindow", ref _req_window );
        // The enter window starts hidden, and ShowRequestWindow is what opens it.
        _req_window.gameObject.SetActive( false );
        ResetUILabel();
    }

    public void ResetUILabel() {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _member_btn, "GT_GuildMatch_MemberList", true );        
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "GuildPoint_Label", "GT_Guild_GuildPoint", true);
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "RequestContents_Label", "GT_GuildMatch_Request_Contents", true);
        UpdateUILabel();
    }

    void Event_Click( string strName ) {
        if(strName == _tip_btn) {
            fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip( fcSingleton<fcGameText>.Instance.GetText( "GT_Help_Tip_GuildMatch_Contents", true ), string.Empty );
        } else if(strName == _member_btn) {
            // The member list is requested through the guild match UI; the window itself is not
            // opened here.
            fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.ReqMemberList();
        }
    }

    public void UpdateUI() {
        _scr.CreateMapList();
        UpdateUILabel();
    }

    public void UpdateUILabel() {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Win_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_win ), false);
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Lose_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guildmatch_lose ), false);
        // Without guild info the point value shows "0", while the win and lose counts are read
        // from p_guild_info either way.
        if(fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info != null ) {
            fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "GuildPoint_Value_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_info.public_info.point ), false );
        } else {
            fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "GuildPoint_Value_Label", "0",false );
        }
    }
    public void ShowRequestWindow(int no, int guild_point) {
        // Activated before SetData, which uses child references set in the window's Awake; Unity
        // runs Awake no later than an object's first activation.
        _req_window.gameObject.SetActive(true);
        _req_window.SetData(no,guild_point);
    }
}
