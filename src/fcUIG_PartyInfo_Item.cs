/*
 * Drives one row of the party list for a single mission, in one of two forms chosen by which
 * SetData overload is called: an entry row whose Btn_Enter starts raid party creation, or an
 * option row whose toggle stores a per-mission on/off flag in the game config. Both forms share
 * _SetUI for labels and the boss icon, and _mi must be set through SetData before a click or
 * toggle change can act on it.
 */
using UnityEngine;

public class fcUIG_PartyInfo_Item : MonoBehaviour
{
    const string                    _btn_enter                = "Btn_Enter";
    
    private UIToggle                _toggle;
    private fcDataInfoMission       _mi;

    //--------------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        fcUIEventButton.EventClick( gameObject, _btn_enter, fcE_SOUND_TYPE.Button );
        // The toggle is looked up once here, and every later change of its value runs
        // _UpdateToggle, which writes the value back under the mission's config key.
        fcGameObject.FindComponent( gameObject, "Toggle", ref _toggle, false ).onChange.Add( new EventDelegate( _UpdateToggle ) );
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private void Event_Click( string strName )
    {   
        // Each check below returns false to stop the entry, and they run in order, so a failing
        // condition-key check stops before the battle point, stamina and item-slot checks are
        // made.
        if( strName == _btn_enter )
        {
            if( _mi == null )
                return;

            if( fcSingleton<fcBattleRecordManager>.Instance.GetMissionConditionKey( _mi, true ) == false )
                return;

            if( fcSingleton<fcPlayerInfo>.Instance.CheckBattlePoint( _mi ) == false )
                return;

            if( fcSingleton<fcPlayerInfo>.Instance.CheckStaminaAndPurchase( _mi ) == false )
                return;

            if( fcSingleton<fcPlayerInfo>.Instance.CheckItemSlot() == false )
                return;

            // Entry only goes on once the skill selection panel, shown for the mission's deck
            // type, calls back into this callback.
            fcSingleton<fcUIManager>.Instance.p_select_skill.Show( true, _mi._deck_type, () =>
            {
                fcSingleton<fcUIManager>.Instance.p_select_skill.Show( false, fcE_DECK_TYPE.None, null );
                // The party manager and its party info are cleared before the mission is assigned,
                // so the new party carries nothing over from an earlier one; the raid party
                // request is sent last, after the player and party records already name this
                // mission.
                fcSingleton<fcPartyManager>.Instance.Clear();
                fcSingleton<fcPartyManager>.Instance.p_party_info.Clear();

                fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data   = _mi;
                fcSingleton<fcPartyManager>.Instance.p_party_info._mission = _mi;

                fcSingleton<fcUIManager>.Instance.p_partyinfo_window.p_select_mission = true;
                fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo( _mi );
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CreateRaidPartyReq( _mi._key );
            } );
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private void _SetUI()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Count_Label", _mi._stamina_value.ToString(), false );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Mission_Label", _mi.p_name, false );
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, _btn_enter, "GT_Enter" );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Label_On", "GT_PartyInfo_On", true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Label_Off", "GT_PartyInfo_OFF", true );

        UITexture tx = null;
        fcGameObject.FindComponent( gameObject, "Icon", ref tx, false );

        if( tx != null )
        {
            // A boss icon is loaded only for a positive mission key with a non-empty icon name;
            // otherwise mainTexture is set to null so the row shows no icon.
            if( _mi._key > 0 && _mi._boss_icon.Length > 0 )
            {
                fcSingleton<fcUIManager>.Instance.CreateTexture(tx, _mi._boss_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
            }
            else tx.mainTexture = null;            
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------
    public void SetData( fcDataInfoMission mi, int count )
    {
        _mi = mi;
        _SetUI();

        // The overload that takes a count builds the entry form, so the option part of the row is
        // hidden.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "OptionItem", false );
    }
    //--------------------------------------------------------------------------------------------------------------------------
    public void SetData( fcDataInfoMission mi )
    {
        _mi = mi;
        _SetUI();

        // This overload builds the option form, so the enter part is hidden and the toggle is set
        // from the saved flag.
        fcSingleton<fcUIManager>.Instance.SetGameObjectActive( gameObject, "EnterItem", false );

        bool res = true;
        // The key joins the player's save-option prefix, PartyReqActive_ and the mission key, so
        // mission 1203 gives prefix + PartyReqActive_1203; when Get finds no stored value the
        // toggle defaults to on.
        if( fcGameConfig.Get( fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PartyReqActive_" + _mi._key.ToString(), ref res ) == false )
        {
            _toggle.Set( true );
        }
        else 
        {
            _toggle.Set( res );
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private void _UpdateToggle()
    {
        // Uses the same key as SetData, so the value saved here is what the next SetData reads
        // back for this mission.
        fcGameConfig.Set( fcSingleton<fcPlayerInfo>.Instance.p_save_option_key + "PartyReqActive_" + _mi._key.ToString(), _toggle.value );
    }
}
