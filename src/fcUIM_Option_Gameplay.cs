/*
 * Gameplay options panel. Six message toggles each write their own boolean into the user config's
 * option info through a lambda listener, and Awake loads the toggles from that config once. On the
 * Korea webplayer build, a game-grade info button opens a rating popup whose close button hides it
 * again; on other builds the info button is hidden. The popup starts hidden, and ChangePart hides
 * it again.
 */
using UnityEngine;

public class fcUIM_Option_Gameplay : fcUIPart 
{
	/// <summary>
	/// Toggle names do not always match the fields they drive: the raid toggle stores
	/// _use_message_stamina_endless_deungeon and the battle-zone toggle stores _battle_end_alarm.
	/// </summary>
	private UIToggle _game_message_stock;
	private UIToggle _game_message_stamina_normal;
	private UIToggle _game_message_stamina_raid;
	private UIToggle _game_message_stamina_battlezone;
	private UIToggle _game_message_freebox;
	private UIToggle _game_message_rankingmatch_cooltime;

	/// <summary>
	/// Rating popup, found and hidden in Awake before any click can open it.
	/// </summary>
	private GameObject _go_game_grade_infopopup;
	
	string _btn_game_grade_info = "BTN_GameGradeInfo";
	string _btn_game_grade_info_popup = "BTN_GameGradeInfoPopup";
	
	void Awake()
	{
		_go_game_grade_infopopup = fcGameObject.FindChild( this.gameObject, "GameGradeInfoPopup" );
		_go_game_grade_infopopup.SetActive (false);

		// Both buttons are registered only in this branch; on other builds the info button is
		// switched off instead.
		if (minoNiaerviceType.IsKoreaWebplayer ()) {
			fcUIEventButton.EventClick (this.gameObject, _btn_game_grade_info, fcE_SOUND_TYPE.Button);
			// Right after registration, the popup's close button is moved to world position zero.
			fcUIEventButton.EventClick (this.gameObject, _btn_game_grade_info_popup, fcE_SOUND_TYPE.Button).transform.position = Vector3.zero;

		} else {
			fcGameObject.FindChild( this.gameObject, _btn_game_grade_info ).SetActive (false);
		}
		
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_MessageStock", ref _game_message_stock);
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_MessageStaminaNormal", ref _game_message_stamina_normal);
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_MessageStaminaRaid", ref _game_message_stamina_raid);
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_MessageStaminaBattleZone", ref _game_message_stamina_battlezone);
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_MessageFreeBox", ref _game_message_freebox);
		fcGameObject.FindComponent<UIToggle> (this.gameObject, "Toggle_MessageRankingMatchCoolTime", ref _game_message_rankingmatch_cooltime);

		// Each listener copies its toggle's value straight into the config, so this class stores a
		// change as soon as a toggle flips, with no separate save step here.
		_game_message_stock.onChange.Add (new EventDelegate (() => {
			fcSingleton<fcUserConfig>.Instance._option_info._use_message_stock = _game_message_stock.value;
		}));
		
		_game_message_stamina_normal.onChange.Add (new EventDelegate (() => {
			fcSingleton<fcUserConfig>.Instance._option_info._use_message_stamina_normal = _game_message_stamina_normal.value;
		}));

		_game_message_stamina_raid.onChange.Add (new EventDelegate (() => {
			fcSingleton<fcUserConfig>.Instance._option_info._use_message_stamina_endless_deungeon = _game_message_stamina_raid.value;
		}));
		
		_game_message_stamina_battlezone.onChange.Add (new EventDelegate (() => {
			fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm = _game_message_stamina_battlezone.value;
		}));
		
		_game_message_freebox.onChange.Add (new EventDelegate (() => {
			fcSingleton<fcUserConfig>.Instance._option_info._use_message_freebox = _game_message_freebox.value;
		}));
		
		_game_message_rankingmatch_cooltime.onChange.Add (new EventDelegate (() => {
			fcSingleton<fcUserConfig>.Instance._option_info._use_message_rankingmatch_cooltime = _game_message_rankingmatch_cooltime.value;
		}));
		
		// Called only here, after the listeners are attached; ChangePart does not reload the
		// toggles from the config.
		_SetOption ();
		ResetUILabel ();
	}
	
	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_HideDragObject", "GT_Option_HideDragObject");

		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_MessageStock", "GT_Option_Message_Stock");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_MessageStaminaNormal", "GT_Option_Message_StaminaNormal");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_MessageStaminaRaid", "GT_Option_Message_StaminaEndlessDungeon");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_MessageStaminaBattleZone", "GT_Option_Message_BattleEndAlarm");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_MessageFreeBox", "GT_Option_Message_FreeBox");
		fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_MessageRankingMatchCoolTime", "GT_Option_Message_RankingMatchCoolTime");

		// The rating-board labels are filled only on the Korea webplayer, matching the buttons
		// registered in Awake.
		if (minoNiaerviceType.IsKoreaWebplayer ()) {
			fcSingleton<fcUIManager>.Instance.SetUILabelButton (this.gameObject, _btn_game_grade_info, "GT_KOREA_GameRatingBoard_Btn");
			
			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_GameName", "GT_KOREA_GameRatingBoard_GameTitle");
			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_GameNameLabel", "GT_KOREA_GameRatingBoard_GameTitle_Value");

			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_Producer", "GT_KOREA_GameRatingBoard_Company");
			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_ProducerLabel", "GT_KOREA_GameRatingBoard_Company_Value");

			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_GameGradeInfo", "GT_KOREA_GameRatingBoard_Rank");
			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_GameGradeInfoLabel", "GT_KOREA_GameRatingBoard_Rank_Value");

			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_ProductionDate", "GT_KOREA_GameRatingBoard_Day");
			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_ProductionDateLabel", "GT_KOREA_GameRatingBoard_Day_Value");

			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_ClassificationNumber", "GT_KOREA_GameRatingBoard_Code");
			fcSingleton<fcUIManager>.Instance.SetUILabel (this.gameObject, "Label_ClassificationNumberLabel", "GT_KOREA_GameRatingBoard_Code_Value");
		}
	}

	/// <summary>
	/// Only hides the rating popup; the toggles are not re-read from the config here.
	/// </summary>
	public override void ChangePart()
	{
		_go_game_grade_infopopup.SetActive (false);
	}

	public override void ClosePart()
	{
	}
	
	/// <summary>
	/// Opens or closes the rating popup, depending on which registered button name was clicked.
	/// </summary>
	void Event_Click( string strName )
	{
		if(strName == _btn_game_grade_info)
		{
			_go_game_grade_infopopup.SetActive (true);
		}
		else if(strName == _btn_game_grade_info_popup)
		{
			_go_game_grade_infopopup.SetActive (false);
		}
	}
	
	/// <summary>
	/// Copies the config into the toggles with the same toggle-to-field pairing as the listeners in
	/// Awake.
	/// </summary>
	void _SetOption()
	{
		_game_message_stock.value = fcSingleton<fcUserConfig>.Instance._option_info._use_message_stock;
		_game_message_stamina_normal.value = fcSingleton<fcUserConfig>.Instance._option_info._use_message_stamina_normal;
		_game_message_stamina_raid.value = fcSingleton<fcUserConfig>.Instance._option_info._use_message_stamina_endless_deungeon;
		_game_message_stamina_battlezone.value = fcSingleton<fcUserConfig>.Instance._option_info._battle_end_alarm;
		_game_message_freebox.value = fcSingleton<fcUserConfig>.Instance._option_info._use_message_freebox;
		_game_message_rankingmatch_cooltime.value = fcSingleton<fcUserConfig>.Instance._option_info._use_message_rankingmatch_cooltime;
	}
}
