/*
 * Fills one row of a ranking list from either a player RankingInfo or a guild GuildRankingInfo,
 * and opens a small popup when the row is tapped. Awake hides both the Player and Guild subtrees
 * and blanks their labels; the SetData overload that runs turns one of them back on and stores the
 * numbers Event_Click later tests. A tap creates the popup, registers its buttons and records this
 * item in the ranking scene's p_select_popup. The popup's info button requests hero info, shows
 * local dummy data or switches to the guild scene, and both popup buttons end in Close, which
 * plays the tween backwards before destroying the popup.
 */
using UnityEngine;

public class fcUIM_RankItem : MonoBehaviour {

	/// <summary>
	/// Name of the popup's info button; Event_Click compares the clicked object's name against it.
	/// </summary>
	private const string	_btn_info = "Btn_Info";
	/// <summary>
	/// Name of the row's tappable background, registered in Awake; a click on it opens the popup.
	/// </summary>
	private const string	_Visit = "ClickBG";
	/// <summary>
	/// Name of the popup's background collider; a click on it only closes the popup.
	/// </summary>
	private const string	_bg = "TouchCollider";
	
	// ------------------------------------------------------------------------------
	// (mark)Private Var.
	// ------------------------------------------------------------------------------
	private ulong	    _player_no;
	/// <summary>
	/// _player_no, _guild_no and _hero_no stay 0 unless the matching SetData overload writes them,
	/// so Event_Click treats a value above 0 as the sign of a player, guild or hero row.
	/// </summary>
	private ulong		_guild_no;
	private ulong		_hero_no;
	private UISprite 	_flag;
	private UITexture	_flag_icon;
	/// <summary>
	/// Four textures for the player's guild mark, looked up in Awake as Player_Icon00 to
	/// Player_Icon03 and filled through SetGuildIcon with the four marks from the data.
	/// </summary>
	private UITexture[]	_player_guild_icon = new UITexture[4];
	private UITexture	_guild_flag;
	/// <summary>
	/// The guild layout's four mark textures, Guild_Icon00 to Guild_Icon03, filled by the guild
	/// SetData overload.
	/// </summary>
	private UITexture[]	_guild_icon = new UITexture[4];
	
	/// <summary>
	/// Text shown as the popup title: the VIP-coloured player name, the guild name, or the
	/// GT_DummyName text when dummy data replaces the player.
	/// </summary>
	private string		_name = string.Empty;
	/// <summary>
	/// Tween found on the popup's BG child; Forward plays when the popup opens and Reverse in
	/// Close.
	/// </summary>
	protected fcUITween		_ts;
	/// <summary>
	/// Created on each tap that opens the popup; the Close callback destroys it and sets this back
	/// to null.
	/// </summary>
	private GameObject	_popup;
	private GameObject	_go_player_level;
	
	private UITexture	_frame;
	
	//--------------------------------------------------------------------
	private RankingInfo _data;
	//--------------------------------------------------------------------
	private fcCharacter	_dummy_data; //허수 데이타
	
	/// <summary>
	/// Kept from SetData so the info button can choose the Ranking hero info view for ranking-match
	/// types.
	/// </summary>
	private fcE_RANKING_TYPE _type;
	
	/// <summary>
	/// Both subtrees start hidden, so a row shows nothing until a SetData overload enables one of
	/// them.
	/// </summary>
	private void Awake()
	{
		fcGameObject.FindChild(gameObject, "Player").SetActive(false);
		fcGameObject.FindChild(gameObject, "Guild").SetActive(false);
		
		for(int i = 0; i < 4; ++i)
		{
			// With i from 0 to 3 the names run Player_Icon00 to Player_Icon03; for example i = 2
			// looks up Player_Icon02.
			fcGameObject.FindComponent<UITexture>(gameObject, "Player_Icon0" + (i), ref _player_guild_icon[i]);
		}
		
		for(int i = 0; i < 4; ++i)
		{
			fcGameObject.FindComponent<UITexture>(gameObject, "Guild_Icon0" + (i), ref _guild_icon[i]);
		}
		
		fcGameObject.FindComponent<UISprite>(gameObject,"RankFlag", ref _flag);
		fcGameObject.FindComponent<UITexture>(gameObject,"Flag", ref _flag_icon);
		
		fcGameObject.FindComponent<UITexture>(gameObject,"Guild_Flag", ref _guild_flag);
		
		fcGameObject.FindComponent<UITexture>(gameObject, "Frame", ref _frame);
		
		// Registers the row background so taps reach Event_Click with the name ClickBG.
		fcUIEventButton.EventClick(gameObject, _Visit);
		
		_go_player_level = fcGameObject.FindChild(gameObject, "FameBG");
		
		// Clears the labels so no text already on them shows before data arrives.
		_SetLabel();
	}
	
	/// <summary>
	/// Sets every text label of both the player and the guild layout to an empty string.
	/// </summary>
	private void _SetLabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", string.Empty);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildName_Label", string.Empty);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Player_Point_Label", string.Empty );
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Guild_Point_Label", string.Empty );
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Guild_GuildName_Label", string.Empty);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "WorldBossRank_Label", string.Empty);
	}
	
	
	/// <summary>
	/// Dispatches on the name of the clicked child: ClickBG opens the popup, Btn_Info acts on the
	/// row and closes, TouchCollider only closes.
	/// </summary>
	private void Event_Click( string strName )
	{
		if(strName == _Visit)
		{
			// Tapping the local player's own row does nothing; the _player_no > 0 test keeps a
			// guild row, whose player number is 0, from matching.
			if(_player_no > 0 && _player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
			{
				return;
			}
			
			// A row with neither number set, such as one that never received data, opens no popup.
			if(_player_no > 0 || _guild_no > 0)
			{
				// The popup is created as a child of this row; the button registrations below are
				// made against this row's gameObject before the popup is moved under the ranking
				// UI.
				_popup = fcSingleton<fcUIManager>.Instance.CreateUI(this.gameObject.transform,"UIM_Rank_Popup");
				
				_ts = fcGameObject.FindComponent<fcUITween>(_popup, "BG", ref _ts, true);
				fcSingleton<fcUIManager>.Instance.SetUILabelButton(_popup, _btn_info, "GT_OtherPlayer_Info");
				fcSingleton<fcUIManager>.Instance.SetUILabel(_popup, "Name_Label", _name);
				
				fcUIEventButton.EventClick(gameObject, _btn_info);
				fcUIEventButton.EventClick(gameObject, _bg);
				
				_popup.transform.parent = fcSingleton<fcUIManager>.Instance.p_ranking_ui.transform;
				
				// Forward is skipped when no tween was found on BG.
				if(_ts != null)
				{
					_ts.Forward();	
				}
				
				// Recording this item lets the ranking scene close the popup from its back and
				// close-scene handling.
				fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_select_popup = this;
			}
		}
		else if(strName == _btn_info)
		{
			// A player row with a hero number asks the server for that hero's info; the two
			// ranking-match types request the Ranking view, every other type the Normal view.
			if(_player_no > 0 && _hero_no > 0)
			{
				fcE_HERO_INFO_TYPE info_type = fcE_HERO_INFO_TYPE.Normal;
				if(_type == fcE_RANKING_TYPE.RankingMatchPointTotal || _type == fcE_RANKING_TYPE.RankingMatchTotal)
					info_type = fcE_HERO_INFO_TYPE.Ranking;
				
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetHeroInfoReq(_player_no, _hero_no, info_type, fcE_PLAYER_INFO_TYPE.InfoPopup);
			}
			else if(_player_no > 0 && _hero_no <= 0)
			{
				if(_dummy_data != null)
				{
					fcSingleton<fcUIManager>.Instance.p_titlebar.SetOtherHeroInfo(_dummy_data, _player_no );
				}
			}
			else if(_guild_no > 0)
			{
				// For a guild row the current UI type and part are saved through
				// SetReservationScene before switching to the guild scene, which is then pointed
				// at this guild number.
				fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)(fcSingleton<fcUIManager>.Instance.m_iCurUIType), fcSingleton<fcUIManager>.Instance.m_iCurPart);
				fcSingleton<fcUIManager>.Instance.ChangeScene(global::fcE_UI_TYPE.M_Guild, 44);
				fcSingleton<fcUIManager>.Instance.p_guild_ui.SetSceneType( (long)_guild_no );
			}
			
			// Closes the popup whichever branch ran, including when none matched.
			Close();
			
		}
		else if(_bg == strName)
		{
			Close();
		}
	}
	
	/// <summary>
	/// Fills the player layout. The name is computed before the dummy check so
	/// _SetRankingMatchDummyData can overwrite it, and the dummy's hero key is written into _data
	/// before the hero icon is built from it.
	/// </summary>
	public void SetData(RankingInfo data, fcE_RANKING_TYPE type)
	{
		_data = data;
		_type = type;
		
		_name = fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(_data._player_name), (int)_data._vip );
		 
		//----------------------------------------------------------------------------
		if(_type == fcE_RANKING_TYPE.RankingMatchTotal && data._hero_no <= (ulong)0x00)
		{
			_SetRankingMatchDummyData( );
		}
		
		fcGameObject.FindChild(gameObject, "Player").SetActive(true);
		
		_player_no = _data._player_no;
		_hero_no = _data._hero_no;

		_flag.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRankingType((int)_data._rank);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Fame_Label", _data._player_level.ToString());
		// The level badge stays hidden for a level of 0.
		_go_player_level.SetActive(_data._player_level > 0);

		// 랭킹
		fcGameText.SetText("GT_Th");
		// The GT_Th text gets the rank in place of {Value}; the result is read from the shared
		// static buffer fcGameText.p_temp_text.
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._rank) );
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcGameText.p_temp_text );

		// 이름.
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", _name);
		
		// Reset runs after the rank text has been read and before the score text is built, because
		// both use the same static buffer; the Append cases add to whatever Reset leaves.
		fcGameText.Reset();
		
		// RankingMatchTotal and any type not listed build no score text, so Player_Point_Label
		// gets the buffer as Reset left it.
		switch(_type)
		{
		case fcE_RANKING_TYPE.WorldBoss1		:
		case fcE_RANKING_TYPE.WorldBoss2		:
		case fcE_RANKING_TYPE.WorldBoss3		:
		case fcE_RANKING_TYPE.WorldBoss4		:
		case fcE_RANKING_TYPE.WorldBossTotal	:
		case fcE_RANKING_TYPE.GuildPointTotal	:	
		case fcE_RANKING_TYPE.DeathMatchTotal	:	
			fcGameText.SetText("GT_Point");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._score) );
			break;
			
		case fcE_RANKING_TYPE.RankingMatchTotal:
			break;
			
		case fcE_RANKING_TYPE.RankingMatchPointTotal	:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._score) + " " +  fcSingleton<fcGameText>.Instance.GetText("GT_Rewrad_Point"));
			break;
			
		case fcE_RANKING_TYPE.EndlessDungeonTotal		:	
			fcGameText.SetText("GT_Endless_Score");
			// EndlessDungeonTotal shows two values: _score_data1 as a plain number in {Value} and
			// _score_data2 through GetTimeString in {Time}; for example _score_data1 = 37 puts 37
			// in {Value}.
			fcGameText.Replace("{Value}", _data._score_data1.ToString());
			fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString(_data._score_data2));
			break;
		case fcE_RANKING_TYPE.BattleZoneHeroKill:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Kill"));
			break;

		case fcE_RANKING_TYPE.StaminaUseTotal:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Stamina"));
			break;
			
		case fcE_RANKING_TYPE.BattlePointTotal		:
			fcGameText.SetText("GT_Power_Score");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._score));
			break;

		case fcE_RANKING_TYPE.EndlessDungeonAngelStone		:
		case fcE_RANKING_TYPE.AngelStonePointTotal		:
			fcGameText.SetText("GT_EndlessDungeonTip_Recommend");
			fcGameText.Replace("{AngleStonePoint}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score));
			break;

		case fcE_RANKING_TYPE.PlayerLevelTotal :
			// The literal {Value} Lv is appended first and its placeholder then replaced, so a
			// score of 12 yields the formatted 12 followed by Lv.
			fcGameText.Append("{Value} Lv");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)_data._score) );
			break;
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Player_Point_Label", fcGameText.p_temp_text);
		//---------------------------------
		// 케릭 아이콘.
		GameObject hero_icon = fcGameObject.FindChild(gameObject, "PlayerIcon");
		// Uses _data._hero_key, which may already be the dummy's character key.
		fcSingleton<fcUIManager>.Instance.CreateTexture(hero_icon, fcDataManager.GetHeroIconName(_data._hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		//Frame Image
		fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)_data._character_frame);
		
		//--------------------------------------------------
		// 길드 ----------------------------------
		string guild_name = fcNetManager.ConvertString(_data._guild_name);
		
		// An empty guild name shows the None_Guild marker.
		fcGameObject.FindChild(gameObject, "None_Guild").SetActive(guild_name.Length <= 0);
		
		// The nation flag is set before the early return, so guildless players still show it.
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag_icon, _data._nation_code );
		
		if(guild_name.Length <= 0)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildName_Label", "GT_Guild_NotGuild", true);
			// Returning here leaves the four guild mark textures as they were.
			return;
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "GuildName_Label", "Lv "  + _data._guild_level + " " + guild_name );
		}
		
	
		// The four mark fields map in order onto the four icon textures.
		short [] guildIcon = new short[4];
		guildIcon[0] = data._guild_mark1;
		guildIcon[1] = data._guild_mark2;
		guildIcon[2] = data._guild_mark3;
		guildIcon[3] = data._guild_mark4;
		
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_player_guild_icon, guildIcon);
	
	}
	
	/// <summary>
	/// Fills the guild layout; only _guild_no is set here, so _player_no stays 0 and the popup's
	/// info button takes the guild branch.
	/// </summary>
	public void SetData(GuildRankingInfo data, fcE_RANKING_GUILD_TYPE type)
	{
		//----------------------------------------------------------------------------
		fcGameObject.FindChild(gameObject, "Guild").SetActive(true);
		
		_guild_no = (ulong)data._guild_no;
		
		_flag.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRankingType(data._guild_rank);
		
		fcGameText.SetText("GT_Th");
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(data._guild_rank));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcGameText.p_temp_text);
		
		string strName = fcNetManager.ConvertString(data._guild_name);
		
		// The plain guild name, without VIP colouring, becomes the popup title.
		_name = strName;
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Guild_GuildName_Label", "Lv "  + data._guild_level.ToString() + " " + strName );
		
		fcGameText.Reset();
		
		// Any guild type not listed builds no score text, leaving the buffer as Reset left it.
		switch(type)
		{
		case fcE_RANKING_GUILD_TYPE.WorldBossGuild	:	
		case fcE_RANKING_GUILD_TYPE.DeathMatchGuild	:	
			fcGameText.SetText("GT_Point");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score) );
			break;

		case fcE_RANKING_GUILD_TYPE.RankingMatchPointGuild	:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score) + " " +  fcSingleton<fcGameText>.Instance.GetText("GT_Rewrad_Point"));
			break;
		
		case fcE_RANKING_GUILD_TYPE.BattleZoneHeroKillGuild	:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Kill"));
			break;
		
		case fcE_RANKING_GUILD_TYPE.BattlePointGuild :
			fcGameText.SetText("GT_Power_Score");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score));
			break;
		
		case fcE_RANKING_GUILD_TYPE.PlayerLevelGuild :
			fcGameText.Append("{Value} Lv");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score));
			break;

		case fcE_RANKING_GUILD_TYPE.StaminaUseTotalGuild:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Stamina"));
			break;

		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Guild_Point_Label", fcGameText.p_temp_text );
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_guild_flag, data._guild_nation_code );
		
		short [] guildIcon = new short[4];
		guildIcon[0] = data._guild_mark1;
		guildIcon[1] = data._guild_mark2;
		guildIcon[2] = data._guild_mark3;
		guildIcon[3] = data._guild_mark4;
		
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_guild_icon, guildIcon);
	}
	
	
	/// <summary>
	/// The popup is destroyed only inside the Reverse callback, so it stays visible while the tween
	/// plays backwards; the callback also clears the scene's p_select_popup. Uses the _ts found
	/// when the popup opened.
	/// </summary>
	public void Close()
	{
		Callback cb = delegate() {
			fcSingleton<fcUIManager>.Instance.p_ranking_ui.p_select_popup = null;
			Destroy(_popup);
			_popup = null;
			
		};
		
		_ts.Reverse(cb);
	}
	
	/// <summary>
	/// Looks up dummy data by the row's rank. On success the row takes the dummy's character key
	/// for its icon, and both the dummy's name and the row's display name become the GT_DummyName
	/// text; on failure _data and _name are not changed.
	/// </summary>
	private void _SetRankingMatchDummyData( )
	{
		int i_iRankDummyID = 0;
		if(fcSingleton<fcDataManager>.Instance._other_data.GetRankingMatchDummyData((int)_data._rank, ref _dummy_data, ref i_iRankDummyID))
		{
			_data._hero_key = (short)_dummy_data.p_CharacterKey;
			
			_dummy_data.p_name = fcSingleton<fcGameText>.Instance.GetText("GT_DummyName");
			
			_name = fcSingleton<fcGameText>.Instance.GetText("GT_DummyName");
		}
	}
}
