/*
 * Runs the hero selection scene, where the player picks, deletes or sets a leader hero. Slot items
 * write select_hero when clicked and leader_hero_info when they find the leader. The button
 * handler checks those two fields before sending a change, delete or leader request to the server.
 * Entering the scene clears the selection and rebuilds the slot list, and leaving it clears the
 * hero model in the main scene. Dragging on the scene turns that model.
 */
using UnityEngine;

public class fcUIM_SelectHero : fcUIScene
{
	#region Member Variable
	
	// @ Button Name
	private const string _main_button = "BTN_Close";
	private const string _select_button = "BTN_CharacterSelect";
	private const string _delete_button = "BTN_Delete";
	private const string _back_button = "BTN_Back";
	private const string _leader_select_button = "BTN_LeaderSelect";

	// @ Public
	public fcHeroSimpleInfo select_hero;					// @ Click 한 hero Data
	/// <summary>
	/// Leader hero, set by the slot item whose hero number matches the player's leader number.
	/// </summary>
	public fcHeroSimpleInfo leader_hero_info;
	
	// @ Private
	private fcUIM_SelectHero_ScrollView _sv_hero_list;

	#endregion

	/// <summary>
	/// Scroll view holding one slot per hero, filled by its Init method.
	/// </summary>
	public fcUIM_SelectHero_ScrollView	p_sv_hero_list	{	get { return _sv_hero_list;	}	}
	#region MonoBehaviour Function

	void Awake()
	{
		// @ Event
		fcUIEventButton.EventClick( this.gameObject, _back_button, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _main_button, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _delete_button, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _select_button, fcE_SOUND_TYPE.Button );
		fcUIEventButton.EventClick( this.gameObject, _leader_select_button, fcE_SOUND_TYPE.Button );

		// @ Get Other Object
		fcGameObject.FindComponent<fcUIM_SelectHero_ScrollView>( this.gameObject, "Scroll_View", ref _sv_hero_list );

		// @ Set Design User Language
		ResetUILabel();

	}

	public void ResetUILabel()
	{
		// The final true argument is passed with a text key, so these labels are set from game
		// text keys.
		fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "SelectTitle", "GT_Hero_Select_Title", true );

		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _select_button, "GT_Hero_Select_Button", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _delete_button, "GT_Hero_Select_Delete", true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject, _leader_select_button, "GT_Select_Leader", true );


	}
	#endregion

	#region Function
	
	// ChangeScene
	public override void _ChangeScene( int iPartType )
	{
		// @ Clear Old Data And UI
		ResetScene();
	}

	// OnBack	
	public override bool OnBack()				
	{
		// Reports the back press as not handled by this scene.
		return false;
	}
	
	// ResetScene
	public void ResetScene()
	{
		select_hero = null;
		// Clears the selection before Init, which then selects the current hero again if one is
		// found.
		p_sv_hero_list.Init();
	}

	// CloseScene
	public override void _CloseScene()
	{		
		// @ MainScene 이 있으면
		if( fcSingleton<fcUIManager>.Instance.p_main_scene_object != null )
		{
			// Removes the hero model shown while browsing, but only if the main scene object
			// exists.
			fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.ClearHero();
		}
	}

	#endregion
	
	#region Event
	
	// Event_Click
	private void Event_Click( string name )
	{		
		if( name == _back_button )
		{
			// The back button only calls OnBack, which returns false in this class.
			OnBack();
		}
		else if( name == _main_button )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Main );
		}
		else if( name == _select_button )
		{
			// @ Check Error
			if( select_hero == null )
				return;

			// @ 같은 캐릭보다면
			if( select_hero._no == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid )
			{
				// Picking the hero already in play just returns to the main scene, with no request
				// sent.
				fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Main );
				return;
			}

			// Change Hero Req
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ChangeHeroReq( select_hero._key, select_hero._no );
		}
		else if( name == _delete_button )
		{
			// @ Check Error
			if( select_hero == null )
				return;

			// The leader hero cannot be deleted, and neither can the hero in play (checked next).
			if( leader_hero_info != null && leader_hero_info._no == select_hero._no )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Leader_Delete_Error", fcE_MESSAGE_BOX_TYPE.OK, null );
				return;
			}

			if( select_hero._no == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_Cant_Delete_Reader", fcE_MESSAGE_BOX_TYPE.OK, null );
				return;
			}
			
			// @ Confirm
			fcSingleton<fcUIManager>.Instance.p_Input_box.ShowMessageFromGameTextString( "GT_Delete_Confirm", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, ConfirmDeleteHero );
		}
		else if( name == _leader_select_button )
		{
			// @ Check Error
			if( select_hero == null )
				return;

			// 자기 자신을 선택
			if( leader_hero_info != null && leader_hero_info._no == select_hero._no )
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Leader_Error_1", fcE_MESSAGE_BOX_TYPE.OK, null);
				return;
			}
			
			// 레벨이 낮은 캐릭터 선택
			if( leader_hero_info != null && leader_hero_info._level > select_hero._level )
			{
				// A leader with a higher level than the selected hero blocks the change, but an
				// equal level is allowed.
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Leader_Error_2", fcE_MESSAGE_BOX_TYPE.OK, null);
				return;
			}
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SetLeaderHeroReq(select_hero._key, select_hero._no);
		}
	}
	
	// ConfirmDeleteHero
	private void ConfirmDeleteHero(string key)
	{
		if( select_hero == null )
			return;
		
		// @ OK
		string ok = fcSingleton<fcGameText>.Instance.GetText( "GT_OK" );
		// The pressed button text is compared with the localized OK text, so any other button
		// cancels the delete.
		if( key== ok )
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_DeleteHeroReq( select_hero._no );
	}
	
	// OnDrage
	void OnDrag( Vector2 delta )
	// From UICamera
	{
		if( fcSingleton<fcUIManager>.Instance.p_main_scene_object == null
				|| fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view == null )
		{
			return;
		}
		
		// Turns the model by half of the horizontal drag, in the opposite direction: a 10 pixel
		// drag to the right gives -5.
		fcSingleton<fcUIManager>.Instance.p_main_scene_object.p_hero_view.Rotation(-delta.x * 0.5f);
	}
	
	#endregion
}
