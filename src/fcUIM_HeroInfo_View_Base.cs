/*
 * Builds the hero-info tab bar: six tab buttons that switch between the equipment, skill stone,
 * smithing, artifact, warehouse and costume scenes, each with a selection highlight and a
 * notification badge. Awake wires the buttons and child objects by name, hides the costume tab
 * when that content is off, and shifts the tabs below it to close the gap. A pair of static flags,
 * shared by every instance, drive a slide-in tween on enable and a slide-out tween on exit that
 * returns to the previous scene once it finishes. While the exit tween runs, tab and exit clicks
 * are ignored. SceneChange refreshes the badges and the smithing event marker.
 */
using UnityEngine;

public class fcUIM_HeroInfo_View_Base : MonoBehaviour
{
	// Button Name
	private static readonly string _btn_equip = "Btn_Equip";
	private static readonly string _btn_skill = "Btn_Skill";
	private static readonly string _btn_smithing = "Btn_Smithing";
	private static readonly string _btn_artifact = "Btn_Artifact";
	private static readonly string _btn_warehouse = "Btn_Warehouse";
	private static readonly string _btn_avatar = "Btn_Costume";

	/// <summary>
	/// Vertical distance between neighbouring tabs; Awake moves the smithing and warehouse tabs up
	/// by this much when the costume tab is hidden.
	/// </summary>
	private static readonly float _interval_btn_tab_y = 134.0f;
	
	/// <summary>
	/// Local Y offset that the enter tween starts from and the exit tween slides back to.
	/// </summary>
	private static float m_fTween_Height_Size = 1000;

	// Item GameObject
	private GameObject _go_equip = null;
	private GameObject _go_skill = null;
	private GameObject _go_smithing = null;
	private GameObject _go_artifact = null;
	private GameObject _go_warehouse = null;
	private GameObject _go_avatar = null;

	private GameObject _select_equip = null;
	private GameObject _select_skill = null;
	private GameObject _select_smithing = null;
	private GameObject _select_artifact = null;
	private GameObject _select_warehouse = null;
	private GameObject _select_avatar = null;

	private GameObject _go_notify_equip = null;
	private GameObject _go_notify_skill = null;
	private GameObject _go_notify_smithing = null;
	private GameObject _go_notify_artifact = null;
	private GameObject _go_notify_warehouse = null;
	private GameObject _go_notify_avatar = null;
	
	/// <summary>
	/// Both animation flags are static, so they are shared by every instance; SetTweemAnimation
	/// sets them and the instance that is next enabled or exited consumes them.
	/// </summary>
	static private bool _start_animation = false;
    /// <summary>
    /// Gates Event_Click and OnClick_Exit. It starts false, so clicks do nothing until
    /// SetTweemAnimation runs; OnClick_Exit clears it again so that repeated clicks cannot restart
    /// the exit tween.
    /// </summary>
    static private bool _end_animation = false;

	private GameObject _control_pos = null;

	// Tween
	private TweenPosition _tween_position = null;

	private GameObject _smithing_event = null;

	void Awake()
	{
		// Button
		_go_equip = fcUIEventButton.EventClick( this.gameObject, _btn_equip, fcE_SOUND_TYPE.Button );
			// Each tab's badge is a child named "Notify" under its button, so it moves when the
			// button moves.
			_go_notify_equip = fcGameObject.FindChild( _go_equip, "Notify" );
		_go_skill = fcUIEventButton.EventClick( this.gameObject, _btn_skill, fcE_SOUND_TYPE.Button );
			_go_notify_skill = fcGameObject.FindChild( _go_skill, "Notify" );
		_go_smithing = fcUIEventButton.EventClick( this.gameObject, _btn_smithing, fcE_SOUND_TYPE.Button );
			_go_notify_smithing = fcGameObject.FindChild( _go_smithing, "Notify" );
		_go_artifact = fcUIEventButton.EventClick( this.gameObject, _btn_artifact, fcE_SOUND_TYPE.Button );
			_go_notify_artifact = fcGameObject.FindChild( _go_artifact, "Notify" );
		_go_warehouse = fcUIEventButton.EventClick( this.gameObject, _btn_warehouse, fcE_SOUND_TYPE.Button );
			_go_notify_warehouse = fcGameObject.FindChild( _go_warehouse, "Notify" );
		_go_avatar = fcUIEventButton.EventClick( this.gameObject, _btn_avatar, fcE_SOUND_TYPE.Button );
			_go_notify_avatar = fcGameObject.FindChild( _go_avatar, "Notify" );

		_select_equip = fcGameObject.FindChild( this.gameObject, "Select_Equip" );
		_select_skill = fcGameObject.FindChild( this.gameObject, "Select_Skill" );
		_select_smithing = fcGameObject.FindChild( this.gameObject, "Select_Smithing" );
		_select_artifact = fcGameObject.FindChild( this.gameObject, "Select_Artifact" );
		_select_warehouse = fcGameObject.FindChild( this.gameObject, "Select_Warehouse" );
		_select_avatar = fcGameObject.FindChild( this.gameObject, "Select_Costume" );

		_control_pos = fcGameObject.FindChild( this.gameObject, "Control_Pos" );

		// Tween
		_tween_position = _control_pos.GetComponent< TweenPosition >();

		// SmithingEvent
		_smithing_event = fcGameObject.FindChild( this.gameObject, "SmithingEvent" );

		// 새로 추가되는 하단 탭.
		float move_smithing_y = 0.0f;
		// With the costume content off, its tab is hidden and move_smithing_y becomes 134; for
		// example, a smithing tab at y = -300 ends up at y = -166. With the content on, the offset
		// stays 0 and the positions don't change.
		if ( fcSingleton< fcDataManager >.Instance._other_data.IsGameContentsOn( fcE_GAME_CONTENTS_TYPE.Avatar ) == false )
		{
			_go_avatar.SetActive( false );
			move_smithing_y += _interval_btn_tab_y;
		}
		_go_smithing.transform.localPosition = new Vector3( _go_smithing.transform.localPosition.x, _go_smithing.transform.localPosition.y + move_smithing_y, _go_smithing.transform.localPosition.z );
		_go_warehouse.transform.localPosition = new Vector3( _go_warehouse.transform.localPosition.x, _go_warehouse.transform.localPosition.y + move_smithing_y, _go_warehouse.transform.localPosition.z );

		ResetUILabel();
	}

	public void SceneChange()
	{
		Check_Notify();

		_SetEvent();
	}

	/// <summary>
	/// Re-parents go under the Control_Pos anchor and centres it there, so it slides together with
	/// the tab bar tween.
	/// </summary>
	public void SetCenterPos( GameObject go )
	{
		go.transform.parent = _control_pos.transform;
		go.transform.localPosition = Vector3.zero;
	}

	public void ResetUILabel()
	{
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_TItle", "GT_ITEM_BASEVIEW_TITLE", true );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Equip", "GT_ITEM_BASEVIEW_EQUIP", true );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Skill", "GT_ITEM_BASEVIEW_SKILLSTONE", true );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Smithing", "GT_ITEM_BASEVIEW_SMITHING", true );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Artifact", "GT_ITEM_BASEVIEW_ARTIFACT", true );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Warehouse", "GT_ITEM_BASEVIEW_WAREHOUSE", true );
		fcSingleton< fcUIManager >.Instance.SetUILabel( this.gameObject, "Label_Costume", "GT_ITEM_BASEVIEW_AVATAR", true );
	}

	/// <summary>
	/// Arms the enter animation for the next OnEnable and unlocks tab clicks; it must run before
	/// the view is enabled for the slide-in to play.
	/// </summary>
	static public void SetTweemAnimation()
	{
        _start_animation = true;
        _end_animation = true;
	}

	void OnEnable()
	{
		// The enter tween plays only once per SetTweemAnimation call; later enables just snap the
		// anchor back to the origin.
		if( _start_animation == true )
		{
			// Sound
			fcSingleton< fcSoundManager >.Instance.PlaySound( fcE_SOUND_TYPE.Chains, true, 1.0f );

			// Callbacks are cleared first because the same TweenPosition is shared with the exit
			// animation, which registers a different finish handler.
			_tween_position.onFinished.Clear();
			_tween_position.SetOnFinished( TweenFinishedStart );
			_tween_position.from = new Vector3( 0.0f, 0.0f, 0.0f );
			_tween_position.to = new Vector3( 0.0f, fcUIM_HeroInfo_View_Base.m_fTween_Height_Size, 0.0f );

			// Rewinds before playing so the tween always starts at 'from', even if it was left
			// halfway.
			_tween_position.ResetToBeginning();
			_tween_position.PlayForward();

			_start_animation = false;
		}
		else
		{
			_control_pos.transform.localPosition = Vector3.zero;
		}
		
	}

	// Event
	void Event_Click( string event_name )
	{
		if( _end_animation == false )
			return;

		if( event_name == _btn_equip ) // 장비
		{
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_Equip );
		}
		else if( event_name == _btn_skill ) // 스킬스톤
		{
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_SkillStone );
		}
		else if( event_name == _btn_smithing ) // 연금
		{
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_Smithing );
		}
		else if( event_name == _btn_artifact ) // 성물
		{
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_Artifact );
		}
		else if( event_name == _btn_warehouse ) // 창고
		{
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_Warehouse );
		}
		else if( event_name == _btn_avatar ) // 아바타
		{
			fcSingleton< fcUIManager >.Instance.ChangeScene( fcE_UI_TYPE.M_HeroInfo_Avatar );
		}
	}

	// 하단 5번째 버튼까지 최초로 하이라이트
	public void UpdateSelect( int index )
	{
		_select_equip.SetActive( false );
		_select_skill.SetActive( false );
		_select_smithing.SetActive( false );
		_select_artifact.SetActive( false );
		_select_warehouse.SetActive( false );
		_select_avatar.SetActive( false );

		if( index == 0 )
		{
			_select_equip.SetActive( true );
		}
		else if( index == 1 )
		{
			_select_skill.SetActive( true );
		}
		else if( index == 2 )
		{
			_select_smithing.SetActive( true );
		}
		else if( index == 3 )
		{
			_select_artifact.SetActive( true );
		}
		else if( index == 4 )
		{
			_select_warehouse.SetActive( true );
		}
		else if( index == 5 )
		{
			_select_avatar.SetActive( true );
		}
	}

	/// <summary>
	/// Closes the smithing and skill-stone UIs if they exist, then plays the slide-out tween. The
	/// previous scene is restored only in TweenFinishedExit.
	/// </summary>
	public void OnClick_Exit()
	{
		if( _end_animation == false )
			return;
	
		if( fcSingleton< fcUIManager >.Instance.p_smithing_ui )
		{
			fcSingleton< fcUIManager >.Instance.p_smithing_ui.OnClick_Exit();
		}

		if( fcSingleton< fcUIManager >.Instance.p_s_skillstone_ui )
		{
			fcSingleton< fcUIManager >.Instance.p_s_skillstone_ui.ClosePopup();
		}

		// Sound
		fcSingleton< fcSoundManager >.Instance.PlaySound( fcE_SOUND_TYPE.Chains, true, 1.0f );

		// Tween
		_tween_position.onFinished.Clear();
		_tween_position.SetOnFinished( TweenFinishedExit );
		// Runs the opposite way to the enter tween: from the 1000 offset back to the origin.
		_tween_position.from = new Vector3( 0.0f, fcUIM_HeroInfo_View_Base.m_fTween_Height_Size, 0.0f );
		_tween_position.to = new Vector3( 0.0f, 0.0f, 0.0f );

		_tween_position.ResetToBeginning();
		_tween_position.PlayForward();

		// Blocks further tab and exit clicks until SetTweemAnimation is called again.
		_end_animation = false;

		fcSingleton< fcPlayerInfo >.Instance.p_inven_item_manamger.ResetNewItemValue();

		// 창고도 Notify를 꺼줍니다.
		fcSingleton< fcPlayerInfo >.Instance.p_warehouse_item_manamger.ResetNewItemValue();
	}

	/// <summary>
	/// Snaps the anchor back to the origin once the slide-in completes.
	/// </summary>
	void TweenFinishedStart()
	{
		_control_pos.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Leaving the scene waits until the exit tween has finished.
	/// </summary>
	void TweenFinishedExit()
	{
		fcSingleton< fcUIManager >.Instance.MovePrevScene();
	}

	/// <summary>
	/// Clears all six badges, then turns on only equipment, warehouse, skill and smithing according
	/// to their sources. The artifact and costume badges always stay off here.
	/// </summary>
	public void Check_Notify()
	{
		_go_notify_equip.SetActive( false );
		_go_notify_skill.SetActive( false );
		_go_notify_smithing.SetActive( false );
		_go_notify_artifact.SetActive( false );
		_go_notify_warehouse.SetActive( false );
		_go_notify_avatar.SetActive( false );
		

		if( fcSingleton< fcPlayerInfo >.Instance.p_inven_item_manamger.checkNewItemValue() )
		{
			_go_notify_equip.SetActive( true );
		}

		if( fcSingleton< fcPlayerInfo >.Instance.p_warehouse_item_manamger.checkNewItemValue() )
		{
			_go_notify_warehouse.SetActive( true );
		}

		if( fcUIM_HeroInfo_Scene_SkillStone.IsSkillNotify() == true)
		{
			_go_notify_skill.SetActive( true );
		}

		if( fcSingleton< fcPlayerInfo >.Instance.GetAlchemyItem() == true )
		{
			_go_notify_smithing.SetActive( true );
		}
	}

	/// <summary>
	/// Hides the smithing event marker, then shows it if either the reinforcement discount event or
	/// the artifact reinforcement discount event is active. event_data is passed by ref and is not
	/// read afterwards.
	/// </summary>
	private void _SetEvent()
	{
		_smithing_event.SetActive( false );
		EventComposition event_data = null;
		if( fcSingleton< fcEventManager >.Instance.GetEvent( fcE_EVENT_REWARD_TYPE.ReinforcementDiscount, ref event_data ) == true )
		{
			_smithing_event.SetActive( true );
		}

		if( fcSingleton< fcEventManager >.Instance.GetEvent( fcE_EVENT_REWARD_TYPE.ArtifactReinforcementDiscount, ref event_data ) == true )
		{
			_smithing_event.SetActive( true );
		}
	}	
}
