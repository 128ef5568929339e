/*
 * Fills one member row from a GuildWarMember. The name is colored by VIP points, and the icon
 * comes from the leader hero key. Frame and flag come from their numbers, and Level_Label and
 * Fame_Label show the hero level and player level. The fame background is shown only when
 * player_level is above 0.
 */
using UnityEngine;

public class fcUIM_GuildMatch_MemberListWindow_Item : MonoBehaviour {

    private UITexture _flag;
    private GameObject _go_player_level;
    private UITexture _frame;

    void Awake() {
        fcGameObject.FindComponent( gameObject, "Flag", ref _flag );
        fcGameObject.FindComponent( gameObject , "Frame", ref _frame );
        _go_player_level = fcGameObject.FindChild( gameObject, "FameBG" );
    }

    public void SetData( GuildWarMember data ) {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Name_Label", fcSingleton<fcUIManager>.Instance.GetVIPNameColor( fcNetManager.ConvertString( data.player_name ), ( int )data.player_vip_point ), false );
        GameObject icon = fcGameObject.FindChild( gameObject, "PlayerIcon" );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Level_Label", data.player_leader_hero_level.ToString(), false );
        string hero_icon = fcDataManager.GetHeroIconName( data.player_leader_hero_key );
        // An empty icon name skips texture creation, so the row keeps whatever texture it already
        // had.
        if(hero_icon != string.Empty) {
            fcSingleton<fcUIManager>.Instance.CreateTexture( icon, hero_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant );
        }
        fcSingleton<fcUIManager>.Instance.SetFrameDataUI( _frame, ( int )data.player_frame_no);
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Fame_Label",  data.player_level.ToString(), false);
        _go_player_level.SetActive( data.player_level > 0 ? true : false );
        fcSingleton<fcUIManager>.Instance.SetFlagDataUI( _flag, ( int )data.player_nation_code );
    }
}
