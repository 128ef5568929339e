/*
 * Runs the quick-menu popup that lists mission shortcuts for either PVE or PVP and lets the player
 * jump into one. Show opens the Base tween and builds slots from the data manager's menu list for
 * the chosen mode, Next and Prev rebuild it for the other mode, and Close plays the tween backward
 * before destroying the slots. Each slot's mission can be swapped by _ChangeMission for one that
 * suits the player. A slot's click ends in EnterMission, which picks the UI part, changes scene
 * and closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIM_QuickMenu : MonoBehaviour
{
    const string    _bg                    = "BackBG";
    const string    _exit                  = "Btn_Exit";
    const string    _next                  = "Btn_Next";
    const string    _prev                  = "Btn_Prev";

    protected fcUITween                         _ts;
    private   UIScrollView                      _scr; 
    private   bool                              _is_pvp   = false;
    private   List<fcUIM_QuickMenu_Item>        _list     = new List<fcUIM_QuickMenu_Item>();
    //--------------------------------------------------------------------------------------------------------------------------
    public bool p_active
    {
        // True while the Base object is active, which is while the popup is open and also while
        // its closing tween still plays.
        get
        {
            return _ts.gameObject.activeSelf;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        fcUIEventButton.EventClick( gameObject, _bg,             fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _exit,           fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _next,           fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _prev,           fcE_SOUND_TYPE.Button );


        fcGameObject.FindComponent<fcUITween>(gameObject, "Base", ref _ts, true);
        fcGameObject.FindComponent<UIScrollView>(gameObject, "ScrollView", ref _scr, false);

        // The popup starts hidden, and Show activates it.
        _ts.gameObject.SetActive(false);
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private void Event_Click( string strName )
    {
        if( _bg == strName
         || _exit == strName )
        {
            Close();
        }
        else if( _next == strName
              || _prev == strName )
        {
            // Next and Prev both switch to the other mode, since _UpdateScene flips _is_pvp.
            StartCoroutine( _UpdateScene() );
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------
    public void Show( bool is_pvp = false )
    {
        // Calling Show while the popup is open acts as a toggle and closes it instead.
        if( _ts.gameObject.activeSelf )
        {
            Close();
            return;
        }

        _ts.gameObject.SetActive( true );
        CreateItem( is_pvp );

        if( _ts != null )
            _ts.Forward();
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private void CreateItem( bool is_pvp )
    {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", ( is_pvp == false ) ? "GT_PVE" : "GT_PVP", true );

        _is_pvp = is_pvp;

        GameObject                      item       = fcGameObject.FindChild(gameObject, "Items");

        foreach( fcOtherData.fcQuickMenuInfo q in ( is_pvp == false ) ? fcSingleton<fcDataManager>.Instance._other_data.p_pve_menu_list : fcSingleton<fcDataManager>.Instance._other_data.p_pvp_menu_list )
        {
            fcDataInfoMission           mi     = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>( q._map_key, fcE_DATAINFO_TYPE.Mission );
            if( mi == null )
                continue;

            // The menu entry itself takes the replacement mission's key, so the slot created next
            // reads that mission and the entry keeps the new key for later builds.
            q._map_key = _ChangeMission( mi )._key;

            fcUIM_QuickMenu_Item        m      = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_QuickMenu_Item>( item.transform, "UIM_QuickMenu_Item" , true );
            m.SetData( q );

            if( _list.Contains( m ) == false )
            _list.Add( m );
        }

        int count   = 0;
        float x     = 0f;
        float y     = 0f;
        // Children are laid out four per row, 300 apart across and 360 down per row; six slots
        // land at x 0, 300, 600 and 900 on y 0, then at x 0 and 300 on y -360.
        foreach( Transform i in item.transform )
        {
            if( count >= 4 )
            {
                x = 0f;
                count = 0;
                y -= 360f;
            }

            i.transform.localPosition = new Vector3( x, y, 0f );
            
            x += 300f;
            count ++;
        }

        // After layout the scroll view is reset with a top pivot so the list starts at its first
        // row.
        _scr.contentPivot = UIWidget.Pivot.Top;
        _scr.ResetPosition();
    }
    //--------------------------------------------------------------------------------------------------------------------------
    private IEnumerator _UpdateScene()
    {
        // Object.Destroy only takes effect after the current Update loop, so waiting one frame
        // keeps the old slots out of the layout loop in CreateItem.
        _DeleteItemAll();
        yield return null;
        // Rebuilds for the opposite of the current mode.
        CreateItem( ( _is_pvp == false ) ? true : false );
    }
    //-------------------------------------------------------------------------------------------------------
    private fcDataInfoMission   _ChangeMission( fcDataInfoMission mi )
    {
        //레벨보다 높은 캄페인이 있는지 확인 하여 있다면 변경 한다.
        if( mi._mission_type == fcE_MISSION_TYPE.BattleZone
         && mi._sub_mission_type == fcE_SUB_MISSION_TYPE.BattleZone )
        {
            // A PVP battle zone is replaced by the first mission in the list returned for the
            // hero's current level, if that list is not empty.
            List<fcDataInfoMission> hero_level_list = new List<fcDataInfoMission>();

            if( fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList( fcE_SUB_MISSION_TYPE.BattleZone, ref hero_level_list, fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level ) )
            {
                if( hero_level_list.Count > 0 )
                    return hero_level_list[0];
            }
        }
        
        // An endless dungeon is replaced by the endless-dungeon mission whose index matches the
        // player's current endless step; with no match the original mission is kept.
        if( mi._mission_type == fcE_MISSION_TYPE.EndlessDungeon )
        {
            List<fcDataInfoMission> hero_level_list = new List<fcDataInfoMission>();

            if( fcSingleton<fcDataManager>.Instance._other_data.GetMapKeyByHeroLevelList( fcE_SUB_MISSION_TYPE.EndlessDungeon, ref hero_level_list, 0 ) )
            {
                foreach( fcDataInfoMission m in hero_level_list )
                {
                    if( fcSingleton<fcPlayerInfo>.Instance.p_endless_dungeon_step == m._mission_index )
                    {
                        return m;
                    }
                }
            }
        }
        
        return mi;
    }
    //-------------------------------------------------------------------------------------------------------
    public void EnterMission( fcDataInfoMission data )
    {
        fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data = data;

        // The UI part is first derived from the mission type's name, then overridden for battle
        // zones (Normal for non-PVP zones, BattleZone otherwise), for treasure (Goblin) and for
        // raid (Normal).
        fcE_UI_PART     part = fcUIScene.GetUIPartType( data._mission_type.ToString() );
        if( data._mission_type == fcE_MISSION_TYPE.BattleZone )
        {
            if( data._sub_mission_type == fcE_SUB_MISSION_TYPE.NonePVPZone )
                 part = fcE_UI_PART.Normal;
            else part = fcE_UI_PART.BattleZone;
        }
        else if( data._mission_type == fcE_MISSION_TYPE.Treasure )
        {
            part = fcE_UI_PART.Goblin;
        }
        else if( data._mission_type == fcE_MISSION_TYPE.Raid )
        {
            part = fcE_UI_PART.Normal;
        }
            
        // Mission info is set from the selection stored above before the scene change, so the
        // stage scene sees the chosen mission.
        fcSingleton<fcPlayerInfo>.Instance.SetMissionInfo( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data );
        fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Stage, ( int )part );

        // 창을 닫는다.
        Close();
    }
    //-------------------------------------------------------------------------------------------------------
    private void _DeleteItemAll()
    {
        List<GameObject>    list   = new List<GameObject>();
        fcGameObject.FindChilds( gameObject, "UIM_QuickMenu_Item", ref list );

        foreach( GameObject o in list )
            UnityEngine.Object.Destroy( o );
    }
    //-------------------------------------------------------------------------------------------------------
    public void Close()
    {
        // Cleanup runs only when the reverse tween finishes: the slots are destroyed, the list is
        // cleared, the tween is reset and Base is hidden, which is the state p_active and the next
        // Show check.
        _ts.Reverse( () =>
        {
            _DeleteItemAll();
            _list.Clear();
            _ts.ResetBeginnig( false );
            _ts.gameObject.SetActive( false );
        } );
    }
}
