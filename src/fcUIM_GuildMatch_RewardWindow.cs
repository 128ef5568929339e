/*
 * Reward pop-up for hero kills. The list is built once in Awake, so it reflects the guild's
 * _continent_key at the window's first activation. Show activates the window, sets the title and
 * plays the open tween. Close plays it in reverse and deactivates the window in the callback.
 */
using UnityEngine;

public class fcUIM_GuildMatch_RewardWindow : MonoBehaviour {
    private const string _btn_back = "Btn_back";
    private const string _back_bg = "BlackBG";

    private fcUIM_GuildMatch_Reward_Scrollview _scr;
    protected fcUITween _ts;

    void Awake() {
        fcGameObject.FindComponent( gameObject, "ScrollView", ref _scr);
        _ts = fcGameObject.FindComponent( gameObject, "BG", ref _ts, true );
        fcUIEventButton.EventClick( gameObject, _btn_back, fcE_SOUND_TYPE.Button );
        fcUIEventButton.EventClick( gameObject, _back_bg, fcE_SOUND_TYPE.Button );
        _scr.Create();
    }

    void Event_Click( string strName ) {
        if(strName == _btn_back || _back_bg == strName) {
            Close();
        }
    }

    public void Show() {
        gameObject.SetActive( true );
        fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Title_Label", "GT_GuildMatch_HeroKill_Reward", true );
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
