/*
 * Shows a level-up popup. Show(true) spawns two UI effects under the "UI" child, sets the level
 * label and stores the callback. Show(false) runs close, which destroys the effects, fires the
 * callback through OnClose or after a reward popup, and deactivates the object.
 */
using UnityEngine;

public class fcUIB_Result_LevelUp : MonoBehaviour {
	fcEffectObject _eo1;
	fcEffectObject _eo2;
	
	GameObject _go_ui;
	
	Callback _on_close;
	
	bool _show_reward;
	
	void Awake(){
		_go_ui = fcGameObject.FindChild( this.gameObject, "UI" );
	}
	
	public void Show( bool show, Callback cb = null ){
		if( show )
		{
			this.gameObject.SetActive( show );
			_eo1 = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( 
				fcE_EFFECT_TYPE.Mission_clear, _go_ui, 1000 );
			_eo2 = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( 
				fcE_EFFECT_TYPE.ResultUILevelUp, _go_ui, 1000 );
			
			int level = 0;
			
			// Below the maximum hero level, the hero's level is shown and a reward is allowed;
			// otherwise the base info level is shown with no reward.
			if( fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level < 
				fcSingleton<fcDataManager>.Instance._other_data._max_hero_level ){ // 최대 레벨보다 낮으면
				level = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;
				
				_show_reward = true;
			}else{ // 아니면
				level = fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_level;
				
				_show_reward = false;
			}
			
			fcSingleton<fcUIManager>.Instance.SetUILabel( this.gameObject, "Level", level.ToString(), false );
			
			_on_close = cb;
		}else{
			_show_reward = false;
			
			close();
		}
	}
	
	void close(){
		if( _eo1 != null ){
			GameObject.Destroy(_eo1.gameObject);
			_eo1 = null;
		}
		
		if( _eo2 != null ){
			GameObject.Destroy(_eo2.gameObject);
			_eo2 = null;
		}
		
		if( _show_reward ){
			fcRewardData reward_data = fcSingleton<fcDataManager>.Instance._other_data.GetHeroLevelUpAngelstoneReward( 
					fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_data_character._character_type, 
				fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level );
			
			if( reward_data != null ){
				// The reward popup's close handler calls OnClose, so the caller's callback waits
				// until that popup is dismissed.
				fcSingleton<fcUIManager>.Instance.p_reward_popup.Show( reward_data, 
					() => { OnClose(); }, string.Empty, null );
				
				fcSingleton<fcUIManager>.Instance.p_talk_box.SetData( "GT_LevelUP_Reward_Message", null, true, false, 0 );
				fcSingleton<fcUIManager>.Instance.p_talk_box.DisableCollisionBG();
			}else{
				OnClose();
			}
		}else{
			OnClose();
		}
		
		// Deactivation happens at once, even while a reward popup is still pending.
		this.gameObject.SetActive( false );
	}
	
	void OnClose(){
		// The callback is cleared after it runs, so it fires at most once per Show, and the talk
		// box is hidden only in that case.
		if( _on_close != null ){
			_on_close();
			_on_close = null;
			
			fcSingleton<fcUIManager>.Instance.p_talk_box.Hide();
		}
	}
}
