/*
 * Options menu for the battle screen. Awake sets up click events for every named child button,
 * fills in the localized labels and hides the panel. Show(true) sets each toggle group from
 * fcUserConfig, and sets whether the zoom and quit buttons are enabled from the camera and the
 * current mission. It also stops the battle speed when the mission is not multiplayer and plays
 * the optional open tween; Show(false) undoes those effects. Event_Click dispatches on the button
 * name, writes each setting straight to fcUserConfig and applies it at once; SaveBattleOption runs
 * only when the close button is pressed.
 */
using UnityEngine;
using System;

// 前提設定 : 特定の条件でこのオブジェクトが存在しない場合を考慮して
// 内部処理はすべてスクリプト管理側での処理とする
//--------------------------------------------------------------------------
// バトル画面のゲームメニュー
//--------------------------------------------------------------------------
public class fcUIB_GameMenu : MonoBehaviour {

    //--------------
    // 列挙
    //--------------
    private enum fcE_GAME_OPTION_TYPE : int
    {
        /// <summary>
        /// Each value is used directly as a UIToggle group number, both in CheckToggleGroup and in
        /// SetNoneToggleGroup's comparison with toggle.group, so the numbers must match the groups
        /// set on the toggles.
        /// </summary>
        UI_Pos = 1,
        VirtualPad = 2,
        Hot_Key = 3, // 追加(2021/01/21-2021)
        Target_Use = 4, // 追加(2023/11/16)
        Camera_Zoom_Distance = 5,
    }

    //-------------------------
    // プライベートメンバ変数
    //-------------------------
    private const string	_BTN_Reconnect		= "BTN_Reconnection";
    private const string	_BTN_Quit			= "BTN_Quit";
	private const string	_BTN_Close			= "BTN_Close";
	private const string	_BTN_Right			= "Right";
    private const string	_BTN_Left			= "Left";
    private const string	_BTN_Bottom			= "Bottom";
	private const string	_BTN_Pad_On			= "VirtualPadOn";
	private const string	_BTN_Pad_Off		= "VirtualPadOff";
	private const string    _BTN_TargetUse_On   = "TargetUseOn";
	private const string    _BTN_TargetUse_Off  = "TargetUseOff";
    private const string	_BTN_zoom_in     	= "ZoomIn";
    private const string	_BTN_zoom_out		= "ZoomOut";
    private const string	_BTN_zoom_auto		= "ZoomAuto";

	// 追加(2021/01/21-2021)
	private const string	_BTN_hot_key_on		= "HotKeyOn";
	private const string	_BTN_hot_key_off	= "HotKeyOff";

	private const string	_BTN_tip			= "Btn_Tip";
	/// <summary>
	/// These three zoom button objects are kept from the EventClick return values in Awake so that
	/// Show can grey them out or enable them without looking them up again.
	/// </summary>
	GameObject              _go_btn_zoom_in  	= null;
	GameObject              _go_btn_zoom_out  	= null;
	GameObject              _go_btn_zoom_auto  	= null;
	/// <summary>
	/// Optional open/close tween found under "Ani". When it is null, the panel is shown and hidden
	/// instantly.
	/// </summary>
	fcUITween               _ts					= null;
	/// <summary>
	/// Starts at creation time, so a reconnect press within the first 10 seconds of this object's
	/// life shows the wait message instead of reconnecting.
	/// </summary>
	DateTime				_reconnect_time 	= DateTime.Now;

	
	//------------
	// 初期化
	//------------
	void Awake(){
		// 初期化
		fcUIEventButton.EventClick(base.gameObject, _BTN_Reconnect);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Quit);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Close);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Right);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Left);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Bottom);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Pad_On);
		fcUIEventButton.EventClick(base.gameObject, _BTN_Pad_Off);
		fcUIEventButton.EventClick(base.gameObject, _BTN_TargetUse_On);
		fcUIEventButton.EventClick(base.gameObject, _BTN_TargetUse_Off);

		fcUIEventButton.EventClick(base.gameObject, _BTN_hot_key_on);	// 追加(2021/01/21-2021)
		fcUIEventButton.EventClick(base.gameObject, _BTN_hot_key_off);	// 追加(2021/01/21-2021)

		fcUIEventButton.EventClick(base.gameObject, _BTN_tip);
		// Only the zoom buttons keep the returned GameObject, because they are the only buttons
		// whose enabled state changes on each Show.
		_go_btn_zoom_in = fcUIEventButton.EventClick(base.gameObject, _BTN_zoom_in);
		_go_btn_zoom_out = fcUIEventButton.EventClick(base.gameObject, _BTN_zoom_out);
		_go_btn_zoom_auto = fcUIEventButton.EventClick(base.gameObject, _BTN_zoom_auto);

		// UIドロー
		ResetUILabel();

		// 非表示
		gameObject.SetActive(false);

		fcGameObject.FindComponent<fcUITween>(this.gameObject, "Ani", ref _ts, true);
	}



	//------------
	// UIラベル反映
	//------------
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( base.gameObject, "Title", "GT_GameMenu" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Reconnect, "GT_GM_Reconnection" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Quit, "GT_GM_Quit" );
		fcSingleton<fcUIManager>.Instance.SetUILabel( base.gameObject, "SwitchLabel", "GT_GameMenu_Switch_UI" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Right, "GT_GameMenu_Switch_UI_Right" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Left, "GT_GameMenu_Switch_UI_Left" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Bottom, "GT_GameMenu_Switch_UI_Bottom" );
		fcSingleton<fcUIManager>.Instance.SetUILabel( base.gameObject, "VirtualPadLabel", "GT_GameMenu_VirtualPad" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Pad_On, "GT_On" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_Pad_Off, "GT_Off" );
		fcSingleton<fcUIManager>.Instance.SetUILabel( base.gameObject, "TargetUseLabel", "GT_GameMenu_TargetUse" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_TargetUse_On, "GT_On" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_TargetUse_Off, "GT_Off" );
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_CamZoom", "GT_Option_GameCamZoom" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_zoom_in, "GT_Option_GameCamZoom_In" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_zoom_out, "GT_Option_GameCamZoom_Out" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_zoom_auto, "GT_Option_GameCamZoom_Auto" );

		// 追加(2021/01/21-2021)
		fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "HotKeyLabel", "GT_Option_Hot_Key" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_hot_key_on, "GT_On" );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( base.gameObject, _BTN_hot_key_off, "GT_Off" );
	}
	
	
	
	//-----------
	// 表示切替 :
	//-----------
	public void Show( bool show )
	{
		// Returning when the state already matches keeps the stop and restore speed packets, and
		// the chat and drop-info changes, from being sent twice for one open or close.
		if( base.gameObject.activeSelf == show ) return;

		// Macro chat is hidden while the menu is open and shown again when it closes.
		fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat( !show );

		if(show)
		{
			// ズーム設定があるか？
			if( fcCameraBattleZoom._instant == null )
			{
                // With no fcCameraBattleZoom instance the three zoom buttons are shown disabled.
                // Otherwise they are re-enabled on every open.
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_zoom_in, false, true);
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_zoom_out, false, true);
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_zoom_auto, false, true);
            }
			else
			{
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_zoom_in, true, true);
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_zoom_out, true, true);
                fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_go_btn_zoom_auto, true, true);
            }

			// 表示
			gameObject.SetActive(true);

			// ゲーム内のメンバーが自分だけだったら時間は止めれるので止める
			if(fcSingleton<fcBattleManager>.Instance._mission_data._is_multy_play_mission == false)
			{
				// Time is stopped only for missions that are not multiplayer. The matching Init
				// request is sent in the hide branch under the same check.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq( fcE_BATTLE_SPEED_TYPE.Stop );
			}

			// コンフィグ状況からトグルを反映させる
			if( fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos == 0 )
			{
				// p_skill_button_right_pos 0 selects Right and 1 selects Left; any other value,
				// not only 2, selects Bottom.
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.UI_Pos, _BTN_Right );
			}
			else if( fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos == 1)
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.UI_Pos, _BTN_Left );
			}
			else
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.UI_Pos, _BTN_Bottom );
			}

			// コンフィグの反映
			if( fcSingleton<fcUserConfig>.Instance._cam_zoom_mode == fcE_CAM_ZOOM_TYPE.Auto )
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Camera_Zoom_Distance, _BTN_zoom_auto );
			}
			else if( fcSingleton<fcUserConfig>.Instance._cam_zoom_mode == fcE_CAM_ZOOM_TYPE.ZoomOut )
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Camera_Zoom_Distance, _BTN_zoom_out );
			}
			else if( fcSingleton<fcUserConfig>.Instance._cam_zoom_mode == fcE_CAM_ZOOM_TYPE.ZoomIn )
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Camera_Zoom_Distance, _BTN_zoom_in );
			}
			else
			{
				// A zoom mode other than Auto, ZoomOut or ZoomIn leaves no zoom toggle selected.
				// SetNoneToggleGroup clears every toggle in that group.
				SetNoneToggleGroup( fcE_GAME_OPTION_TYPE.Camera_Zoom_Distance );
			}

			// 仮想ジョイパッドの設定
			if( fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad == true )
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.VirtualPad, _BTN_Pad_On );
			}
			else
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.VirtualPad, _BTN_Pad_Off );
			}

			if( fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run == true)
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Target_Use, _BTN_TargetUse_On );
			}
			else
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Target_Use, _BTN_TargetUse_Off );
			}

			// 追加(2021/01/21-2021)
			if(fcSingleton<fcUserConfig>.Instance.p_enable_hot_key)
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Hot_Key, _BTN_hot_key_on );
			}
			else
			{
				CheckToggleGroup( fcE_GAME_OPTION_TYPE.Hot_Key, _BTN_hot_key_off );
			}

			if( _ts != null )
			{
				// The open animation starts after the panel is activated and all toggles are set.
				_ts.Forward( null );
			}

			// 吹出削除
			fcSingleton<fcUIManager>.Instance.p_chat.ClearBubble();

			//　アイテム情報表示
			if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.TrainingZone &&
				fcSingleton<fcBattleManager>.Instance._mission_data._mission_type != fcE_MISSION_TYPE.DeathMatch )
			{
				// The drop item info panel is not shown in TrainingZone or DeathMatch. The hide
				// branch hides it in every mission type.
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show( true, false );
			}
            
            // ゲーム終了
            bool is_tutorial = true;
			GameObject btn_quit = fcGameObject.FindChild(gameObject, _BTN_Quit);
			if( fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.DeathMatch ||
                fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.BattleZone || 
                fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.GuildMatch ||
                fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.RankingMatch ||
                fcSingleton<fcBattleManager>.Instance._mission_data._mission_type == fcE_MISSION_TYPE.Tutorial ||
                ( fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type  == fcE_SUB_MISSION_TYPE.Normal &&
                    fcSingleton<fcBattleManager>.Instance._mission_data._difficulty_type == fcE_MISSION_DIFFICULTY_TYPE.Normal &&
                    fcSingleton<fcBattleManager>.Instance._mission_data._stage_level == 1 &&
                    fcSingleton<fcBattleManager>.Instance._mission_data._mission_index == 1 &&
                    fcSingleton<fcBattleRecordManager>.Instance.GetMissionGrade(fcSingleton<fcBattleManager>.Instance._mission_data._key) == 0 ))//-2022/03/24-
			{
                // Any of the listed mission types, or the first Normal-difficulty stage (sub type
                // Normal, stage level 1, mission index 1) while its grade is still 0, sets the
                // flag to false. That shows the quit button disabled; in all other missions it
                // stays enabled.
                is_tutorial = false;
            }
            fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(btn_quit, is_tutorial, true);
		}
		else
		{
			// 非表示
			gameObject.SetActive(false);
			if(fcSingleton<fcBattleManager>.Instance._mission_data._is_multy_play_mission == false)
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_SetBattleSpeedReq( fcE_BATTLE_SPEED_TYPE.Init );
			}
			// The drop item info is hidden on every close, including mission types where
			// Show(true) never displayed it.
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show( false, false );
		}
	}
	/// <summary>
	/// Used as the tween's Reverse callback, so the panel deactivates only after the close
	/// animation ends.
	/// </summary>
	private void _Close(){
		Show(false);
	}
	
	
	
	
	//-------------------
	// 仮想ジョイパッドの反映
	//-------------------
	void ResetVirtualPad( bool show )
	{
		// The virtual pad is optional, so both links in the chain are checked before calling Show.
		if( fcSingleton<fcUIManager>.Instance.p_battle_ui != null &&
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_virtual_pad != null )
		{
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_virtual_pad.Show( show );
		}
	}


	//-------------------
	// プレハブの押下イベント
	//-------------------
	void Event_Click( string name )
	{
		if( name == _BTN_Reconnect )
		{
			// Elapsed time since the last reconnect press, or since creation if there has been
			// none.
			TimeSpan span = DateTime.Now - _reconnect_time;
			if (span.TotalSeconds > 10) {
				// The current connection is closed before the load-balance reconnect to the
				// player's world number starts.
				fcSingleton<fcNetManager>.Instance.NetClose ( 0 );
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance( fcSingleton<fcPlayerInfo>.Instance.p_world_no );
			} else {
				string message = fcSingleton<fcGameText>.Instance.GetText("GT_Reconnect_message");
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( message, fcE_MESSAGE_BOX_TYPE.OK );
			}
			// The timestamp updates on every press, including refused ones. A press at 0s
			// reconnects, a press at 5s is refused, and a press at 12s is also refused, because
			// only 7s have passed since the refused press.
			_reconnect_time = DateTime.Now;
		}
		// ズーム
		else if( name == _BTN_zoom_in )
		{
			// UpdateZoomMode is static, so it is called even when no zoom instance exists. It is
			// skipped only when the configured mode already matches.
			if( fcSingleton<fcUserConfig>.Instance._cam_zoom_mode != fcE_CAM_ZOOM_TYPE.ZoomIn )
			{
				fcCameraBattleZoom.UpdateZoomMode( fcE_CAM_ZOOM_TYPE.ZoomIn );
			}
		}
		else if( name == _BTN_zoom_auto )
		{
			if( fcSingleton<fcUserConfig>.Instance._cam_zoom_mode != fcE_CAM_ZOOM_TYPE.Auto )
			{
				fcCameraBattleZoom.UpdateZoomMode( fcE_CAM_ZOOM_TYPE.Auto );
			}
		}
		else if( name == _BTN_zoom_out )
		{
			if( fcSingleton<fcUserConfig>.Instance._cam_zoom_mode != fcE_CAM_ZOOM_TYPE.ZoomOut )
			{
				fcCameraBattleZoom.UpdateZoomMode( fcE_CAM_ZOOM_TYPE.ZoomOut );
			}
		}
		// アイコン位置の変更
		else if( name == _BTN_Right )
		{
			// Pressing the already selected layout does nothing. Any other layout applies the new
			// UI type and re-applies the virtual pad setting.
			if( fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos == 0 )
			{
				return;
			}
			fcSingleton<fcUIManager>.Instance.p_battle_ui.SetUIType( 0 );
			ResetVirtualPad( fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad );
		}
		else if( name == _BTN_Left )
		{
			if( fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos == 1 )
			{
				return;
			}
			// Same pattern as Right: SetUIType(1) is applied only when the layout changes, and the
			// pad setting is re-applied afterwards.
			fcSingleton<fcUIManager>.Instance.p_battle_ui.SetUIType( 1 );
			ResetVirtualPad( fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad );
		}
		else if( name == _BTN_Bottom )
		{
			if( fcSingleton<fcUserConfig>.Instance.p_skill_button_right_pos == 2 )
			{
				return;
			}
			fcSingleton<fcUIManager>.Instance.p_battle_ui.SetUIType( 2 );
	
			// 仮想ジョイパッドの設定を反映
			ResetVirtualPad( fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad );

		}
		// 仮想ジョイパッド有効
		else if( name == _BTN_Pad_On )
		{
			if( fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad == true )
			{
				return;
			}
			
			// The config value is written and the pad shown or hidden by EnableVirtualPad. Both
			// pad buttons return early when the setting would not change.
			EnableVirtualPad( true );
		}
		// 仮想ジョイパッド無効
		else if( name == _BTN_Pad_Off )
		{
			if( fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad == false )
			{
				return;
			}
			EnableVirtualPad( false );
		}
		// ターゲット補正ON
        else if (name == _BTN_TargetUse_On)
        {
        	if( fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run == true )
			{
				return;
			}
			// Target use is only stored in the config. Nothing on screen is refreshed here.
			fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run = true;
        }
		// ターゲット補正OFF
        else if (name == _BTN_TargetUse_Off)
        {
        	if( fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run == false )
			{
				return;
			}
			fcSingleton<fcUserConfig>.Instance.p_target_use_skill_run = false;
        }
		// ホットキーON 追加(2021/01/21-2021)
        else if (name == _BTN_hot_key_on)
        {
        	if( fcSingleton<fcUserConfig>.Instance.p_enable_hot_key == true )
			{
				return;
			}
			fcSingleton<fcUserConfig>.Instance.p_enable_hot_key = true;

			// After the config flag changes, the battle UI is told to redraw its hot key display.
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.UpdateHotKey();
        }
		// ホットキーOFF 追加(2021/01/21-2021)
        else if (name == _BTN_hot_key_off)
        {
        	if( fcSingleton<fcUserConfig>.Instance.p_enable_hot_key == false )
			{
				return;
			}
			fcSingleton<fcUserConfig>.Instance.p_enable_hot_key = false;

			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.UpdateHotKey();
        }
        else if( name == _BTN_Quit )
        {
            // Quitting needs confirmation: the OK/CANCEL box calls ConfirmGameQuit with the button
            // the player picked.
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText( "GT_BattleQuit", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, new Callback_1( ConfirmGameQuit ) );
        }
		else if( name == _BTN_Close )
		{
			if( _ts != null )
			{
				// When the panel is already inactive, nothing is reversed or closed, but the save
				// below still runs.
				if( this.gameObject.activeSelf )
				{
					_ts.Reverse(() => {
						_Close ();
					});
				}
			}
			else
			{
				_Close();
			}
            // 追加(2023/06/01)
            fcSingleton<fcUserConfig>.Instance.SaveBattleOption();
		}
		else if (name == _BTN_tip)
		{
			// The tip button only shows help text and changes no settings.
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_BattleMenu"));
		}
	}
    private void ConfirmGameQuit( fcE_MESSAGE_BOX_CONFIRM_TYPE type )
    {
        // Cancel does nothing. Only OK sends the finish-battle request.
        if( type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK )
        {
            // ゲーム終了
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq();

			// 参照しているので終了時にはチュートリアル回っていない
			if( fcSingleton<fcTutorialManager>.Instance.p_is_running )
			{
				// A running tutorial is reset after the finish request is sent.
				fcSingleton<fcTutorialManager>.Instance.ResetTutorial();
			}

        }
    }
	
	
	/// <summary>
	/// 仮想ジョイパッドの有効状態をセットする
	/// </summary>
	public void EnableVirtualPad( bool enable )
	{
		// The setting is stored in the config before the pad is shown or hidden. This is the one
		// path both pad buttons use.
		fcSingleton<fcUserConfig>.Instance.p_enable_virtual_pad = enable;
		ResetVirtualPad( enable );
	}
	
	//-----------------------
	// トグルのグループを押した時の表記
	//-----------------------
	void CheckToggleGroup( fcE_GAME_OPTION_TYPE group, string name )
	{
		// Forwards the enum as the toggle group number. fcUIManager selects the toggle named here
		// within that group.
		fcSingleton<fcUIManager>.Instance.CheckToggleGroup( (int)group, name );
	}
	
	
	//-----------------------
	// トグルをなしにする
	//-----------------------
	void SetNoneToggleGroup( fcE_GAME_OPTION_TYPE group )
	{
		// UIToggle.list holds every UIToggle, not only this menu's toggles, so the group number
		// alone decides which ones are cleared.
		for( int i = 0; i < UIToggle.list.size; ++i )
		{
			UIToggle toggle = UIToggle.list[ i ];
			if( toggle.group == (int) group )
			{
				toggle.value = false;
			}
		}
	}
	
	//-----------------------
	// ボタン使用不可
	//-----------------------
	void EnableButtons( bool enabel, string name1, string name2 )
	{
		// Finds two child buttons by name and applies the same enabled state and color to both.
		GameObject btn;
		btn = fcGameObject.FindChild( gameObject, name1 );
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( btn, enabel, true );
		btn = fcGameObject.FindChild( gameObject, name2 );
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( btn, enabel, true );
	}
}
