/*
 * Pop-up listing the guild members taking part in the guild match. Awake finds the scroll view and
 * tween and registers the two close targets. SetData sets the title, rebuilds the list from the
 * given array and plays the open tween. Close plays the tween in reverse and deactivates the
 * window in its callback.
 */
using UnityEngine;
using System;

public class fcUIM_GuildMatch_MemberListWindow : MonoBehaviour {

    private const string _btn_back = "Btn_back";
    private const string _back_bg = "BlackBG";
    
    private fcUIM_GuildMatch_MemberList_Scrollview _scr;
    protected fcUITween _ts;

    void Awake() {
        fcGameObject.FindComponent( gameObject, "ScrollView", ref _scr );
        _ts = fcGameObject.FindComponent( gameObject, "BG", ref _ts, true );
        fcUIEventButton.EventClick( gameObject, _btn_back, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _back_bg, fcE_SOUND_TYPE.Button );
    }

    void Event_Click( string strName ) {
        if(strName == _btn_back || _back_bg == strName) {
            Close();
        }
    }

    /// <summary>
    /// A null or empty array gives an empty list, and the window still opens.
    /// </summary>
    public void SetData( GuildWarMember[] data ) {
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", "GT_GuildMatch_MemberList", true );
        _scr.CreateMemberList( data );
        if(_ts != null) {
            _ts.Forward();
        }
    }

    public void Close() {
         _ts.Reverse( () => {
            gameObject.SetActive( false );
        } );
    }
}
