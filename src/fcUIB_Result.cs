/*
 * Runs the end-of-battle sequence. Show activates this object and starts c_Show, which waits,
 * plays result animations depending on mission type and outcome, chooses whether drop-item info
 * shows, and then opens the result UI, created lazily by p_ui. Tutorial missions skip all of this
 * and only fade out.
 */
using UnityEngine;
using System.Collections;


public class fcUIB_Result : MonoBehaviour 
{
	fcUIB_Result_UI _ui;
	int run_count = 0;

	fcE_BATTLEROOM_STATE _result_type = fcE_BATTLEROOM_STATE.GameOver;

	public fcUIB_Result_UI p_ui{
		get{
			if( _ui == null ){
				_ui = 
					fcSingleton<fcUIManager>.Instance.CreateUI<fcUIB_Result_UI>( 
						this.gameObject.transform, "UIB_RewardUI", true );
			}
			return _ui; 
		}
	}
	
	public void Show( bool show, 
		fcE_BATTLEROOM_STATE result_type = fcE_BATTLEROOM_STATE.GameClear )
	{
		// For tutorials the object is not activated and _result_type keeps its previous value.
		if(fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null &&
			fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data._mission_type == 
			fcE_MISSION_TYPE.Tutorial){
			fcSingleton<fcUIManager>.Instance.p_fade.RunOut( 0.5f, null );
			
			return;
		}
		
		fcSingleton<fcUIManager>.Instance.p_Notify.Clear();
		
		// Activation comes before StartCoroutine below, because Unity cannot start a coroutine on
		// an inactive GameObject.
		this.gameObject.SetActive( show );  
		
		_result_type = result_type;
		
		if( show == true )
		{
			// run_count counts overlapping Show(true) calls; each coroutine checks it after a wait
			// and bows out while a newer call is pending, and the survivor resets it to 0.
			++run_count;
			
			// The battle UI is notified on each Show(true), including calls whose coroutine later
			// bows out.
			fcSingleton<fcUIManager>.Instance.p_battle_ui.OnGameResultShow();
			
			this.StartCoroutine( c_Show() );
		}
	}
	
	void TutorialFinish()
	{
		// Sends the battle-finish request through the battle packet handler.
		fcSingleton<fcNetManager>.Instance.
			m_PacketHandler_Battle.Packet_FinishBattleReq();
	}

	/// <summary>
	/// Timeline: 1.5 s, then for animated results a 3 s animation, which for non-clears may follow
	/// another 1.5 s when DropItem returns true. The overlap check is repeated after each wait.
	/// </summary>
	IEnumerator c_Show()
	{
		yield return new WaitForSeconds(1.5f);
		
		if( run_count > 1 ){
			--run_count;
			yield break;
		}
		
		if( fcSingleton<fcPlayerInfo>.Instance.p_select_mission_data != null ){
			fcE_MISSION_TYPE mission_type = 
				fcSingleton<fcPlayerInfo>.
				Instance.p_select_mission_data._mission_type;
			
			// Normal missions always animate, while Daily and Endless dungeons animate only when
			// not cleared; other missions, or no mission data, just hide the macro chat.
			if( mission_type == fcE_MISSION_TYPE.Normal || 
				(( _result_type != fcE_BATTLEROOM_STATE.GameClear ) &&
				 ( mission_type == fcE_MISSION_TYPE.DailyDungeon ||
				   mission_type == fcE_MISSION_TYPE.EndlessDungeon
				 )
				)
			)
			{
				if( _result_type == fcE_BATTLEROOM_STATE.GameClear )
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowGameResultAni( true, _result_type );
					
					yield return new WaitForSeconds(3.0f);
				}
				else
				{
					if( fcSingleton<fcPlayerInfo>.Instance.DropItem(true) ){
						yield return new WaitForSeconds(1.5f);
					}
					
					if( run_count > 1 ){
						--run_count;
						yield break;
					}
					
					fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowGameResultAni( true, _result_type );
					
					yield return new WaitForSeconds(3.0f);
				}
				
				if( run_count > 1 ){
					--run_count;
					yield break;
				}
				
				fcSingleton<fcUIManager>.Instance.p_battle_ui.ShowGameResultAni( false, _result_type );
			}else{
				fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat( false );
			}
		}else{
			fcSingleton<fcUIManager>.Instance.p_chat.ShowMacroChat( false );
		}
		
		// Drop-item info is shown with true except on GameClear, and on TimeOver in a
		// GuildBattleZone sub-mission.
		if( _result_type == fcE_BATTLEROOM_STATE.GameClear )
		{
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show( false, true );
		}else if( _result_type == fcE_BATTLEROOM_STATE.TimeOver )
		{
			if(fcSingleton<fcBattleManager>.Instance._mission_data._sub_mission_type == 
				fcE_SUB_MISSION_TYPE.GuildBattleZone){
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show( false, true );
			}else {
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show( true, true );
			}
		}else{
			fcSingleton<fcUIManager>.Instance.p_battle_ui.p_drop_item_info.Show( true, true );
		}

		p_ui.Show( true, _result_type );
		
		run_count = 0;
	}
	
	public void ResultUIShow(){
		p_ui.Show( true, _result_type );
	}
	
	public void InitHeroInfo(){
		p_ui.Init();
	}
	
	public void UpdateObserverButtonUI(){
		p_ui.UpdateObserverButtonUI();
	}
	
	public void DeadObserverPlayer( GameObject dead_observer ){
		p_ui.DeadObserverPlayer( dead_observer );
	}
}
