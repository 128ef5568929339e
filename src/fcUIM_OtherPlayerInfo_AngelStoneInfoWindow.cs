/*
 * Popup that shows a character's spare skill decks in a scroll view, opened with a tween and
 * closed by its background or exit button. Show records the character, then starts the tween and a
 * coroutine that fills the scroll view one frame later. Close plays the tween back and hides the
 * background and window when it ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIM_OtherPlayerInfo_AngelStoneInfoWindow : MonoBehaviour
{
	#region Member var...
	
	//-------------------------------------------------------------------------
	
	private const string _btn_bg = "FullBG";
	private const string _bnt_exit = "Btn_Exit";
	protected fcUITween _ts;
	

	private fcUIM_OtherPlayerInfo_SpareSkill_ScrollView _scr;
	private fcCharacter _ct;




	#endregion

	#region System...


    public bool p_is_active
    {
        get
        {                        
			// The tween is found lazily and switched off on first access, so the window starts
			// closed; Show reads this property before touching the tween, and that read is what
			// assigns it.
			if( _ts == null )
			{
				_ts = fcGameObject.FindComponent<fcUITween>( this.gameObject, "Window", ref _ts, true );
				_ts.gameObject.SetActive( false );
			}
            return _ts.gameObject.activeSelf;
        }
    }

    public void Show( fcCharacter ct)
    {
		_ct = ct;
        // The character is stored even when the call returns early, and an already open window is
        // left as it is.
        if( p_is_active || _ct == null ) return;

		fcUIEventButton.EventClick( this.gameObject, _btn_bg, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _bnt_exit, fcE_SOUND_TYPE.Button );
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, _btn_bg, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Title_Label", "GT_SkillDeck_Tile",true );

		_ts.gameObject.SetActive( true );
		StartCoroutine( UpdateUI());
        if( _ts != null )
        {
            _ts.Forward( () =>
                {
                });
        }

		
    }
	
	IEnumerator UpdateUI()
	{
		fcGameObject.FindComponent<fcUIM_OtherPlayerInfo_SpareSkill_ScrollView>	( this.gameObject, 	"ScrollView",			ref _scr,		false	);
		// Items are created one frame after the scroll view is looked up.
		yield return null;

		_scr.CreateItem( _ct );
		
	}

    public void Close()
    {
        if( _ts != null )
        {
            _ts.Reverse( () =>
                { 
					fcSingleton<fcUIManager>.Instance.SetGameObjectActive( this.gameObject, _btn_bg, false);
                    _ts.gameObject.SetActive( false );
                });
        }
    }
	
			
	private void Event_Click( string strName )
	{
		if( strName == _btn_bg || strName == _bnt_exit )
		{
			Close();
		}
	}
	#endregion



}
