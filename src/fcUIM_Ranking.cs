/*
 * Runs the ranking screen: four page buttons move the main scroll view, a part scroll view holds
 * the category list, and an Info panel shows the local player's or guild's own entry. SetRanking
 * initialises the main scroll view for one of three ranking kinds and shows that kind's reset
 * time. SetMyLaking and SetMyGuildLaking fill the Info panel with the same score formatting the
 * list rows use. A row that opens its popup registers itself through p_select_popup, and the scene
 * closes that popup when the scene closes or the back action arrives.
 */
using UnityEngine;

public class fcUIM_Ranking : fcUIScene 
{
	/// <summary>
	/// Names of the four paging buttons, registered in Awake and matched in Event_Click.
	/// </summary>
	const string _btn_prev = "Btn_Prev";
	const string _btn_next = "Btn_Next";
	const string _btn_start = "Btn_Start";
	const string _btn_end = "Btn_End";
	
	// ------------------------------------------------------------------------------
	// (mark)Public Var.
	// ------------------------------------------------------------------------------	
	public UILabel 	p_page_label
	{
		get { return _page_label; }
		set { _page_label = value; }
	}
	
	public GameObject p_go_page_ui
	{
		get{ return _go_page_ui; }
		set{ _go_page_ui = value; }
	}
	
	public fcUIM_Ranking_ScrollView p_scr
	{
		get{ return _scr; }
		set{ _scr = value; }
	}
	
	public fcUIM_Ranking_PartScrollView p_part_scr
	{
		get{ return _part_scr; }
		set{ _part_scr = value; }
	}
	
	/// <summary>
	/// Write-only; set by a rank row when its popup opens and cleared in that row's Close callback.
	/// </summary>
	public fcUIM_RankItem	p_select_popup { set { _select_popup = value; } }
	
	public GameObject p_go_my_info
	{
		get{ return _go_my_info; }
		set {_go_my_info = value; }
	}
	
	// ------------------------------------------------------------------------------
	// (mark)Private Var.
	// ------------------------------------------------------------------------------
	private UILabel		_page_label;
	private GameObject	_go_page_ui;	
	private fcUIM_Ranking_ScrollView _scr;
	private fcUIM_Ranking_PartScrollView _part_scr;
	
	private fcUIM_RankItem	_select_popup;
	
	/// <summary>
	/// Last requested type for each of the three ranking kinds; SetRanking resets all three to None
	/// on every call, so only the kinds named in the latest call stay set.
	/// </summary>
	private fcE_RANKING_TYPE _type;
	private fcE_RANKING_GUILD_TYPE _guild_type;
	private fcE_RANKING_GUILDMEMBER_TYPE _guildmember_type;
	
	/// <summary>
	/// The Info panel for the local entry; the Player and Guild layouts below are toggled so only
	/// one of them shows.
	/// </summary>
	private GameObject	_go_my_info;
	//----------------------------------------------
	// 내 정보
	private GameObject _go_player_info;
	private GameObject _go_guild_info;
	
	/// <summary>
	/// _flag is found under Info and serves both layouts, while the flag icon, frame and mark
	/// textures each belong to one layout.
	/// </summary>
	private UISprite 	_flag;
	private UITexture	_flag_icon;
	private UITexture[]	_player_guild_icon = new UITexture[4];
	
	
	private UITexture	_guild_flag;
	private UITexture[]	_guild_icon = new UITexture[4];
	
	private GameObject 	_go_player_level;
	private UITexture	_frame;
	
	/// <summary>
	/// Looks up the page controls, both scroll views and the Info layouts, then hides Info until
	/// one of the SetMy methods fills it.
	/// </summary>
	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_prev);
		fcUIEventButton.EventClick(gameObject, _btn_next);
		fcUIEventButton.EventClick(gameObject, _btn_start);
		fcUIEventButton.EventClick(gameObject, _btn_end);
		
		fcGameObject.FindComponent<UILabel>(gameObject, "Page_Label", ref _page_label);
		fcGameObject.FindComponent<fcUIM_Ranking_ScrollView>(gameObject, "ScrollView", ref _scr);
		fcGameObject.FindComponent<fcUIM_Ranking_PartScrollView>(gameObject, "Part_ScrollView", ref _part_scr);
		
		_go_page_ui = fcGameObject.FindChild(gameObject, "PageUI");
		_go_my_info = fcGameObject.FindChild(gameObject, "Info");
		_go_player_info = fcGameObject.FindChild(gameObject, "Player");
		_go_guild_info = fcGameObject.FindChild(gameObject, "Guild");
		
		for(int i = 0; i < 4; ++i)
		{
			// With i from 0 to 3 the names run Icon00 to Icon03 under the Player layout; for
			// example i = 1 looks up Icon01.
			fcGameObject.FindComponent<UITexture>(_go_player_info, "Icon0" + (i), ref _player_guild_icon[i]);
		}
		
		for(int i = 0; i < 4; ++i)
		{
			// The Guild layout uses its own names, Guild_Icon00 to Guild_Icon03.
			fcGameObject.FindComponent<UITexture>(_go_guild_info, "Guild_Icon0" + (i), ref _guild_icon[i]);
		}
		
		fcGameObject.FindComponent<UISprite>(_go_my_info,"RankBG", ref _flag);
		fcGameObject.FindComponent<UITexture>(_go_player_info,"Flag", ref _flag_icon);
		fcGameObject.FindComponent<UITexture>(_go_guild_info,"Guild_Flag", ref _guild_flag );
		
		fcGameObject.FindComponent<UITexture>(_go_player_info, "Frame", ref _frame);
		
		_go_player_level = fcGameObject.FindChild(_go_player_info, "FameBG");
		//-------------------------------------
		
		_go_my_info.SetActive(false);
		
	}
	
	//--------------------------------------------------
	// fcUIScene 상속
	public override void _ChangeScene(int iPartType)
	{
		// Entering the scene rebuilds the category list through the part scroll view.
		_part_scr.CreateItem();
	}
	
	public void ResetUILabel()
	{
		
	}
	
	/// <summary>
	/// Closing the scene also closes an open row popup; the activeSelf check skips a row that is
	/// inactive.
	/// </summary>
	public override void _CloseScene( )
	{
		if( _select_popup != null && _select_popup.gameObject.activeSelf)
		{
			_select_popup.Close();
		}
	}
	
	/// <summary>
	/// Returns true when the back action was spent on closing an open row popup, and false so the
	/// caller handles it otherwise.
	/// </summary>
	public override bool OnBack()
	{
		if(_select_popup != null && _select_popup.gameObject.activeSelf)
		{
			_select_popup.Close();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Shows the reset time for a ranking type. When GetRankingResetTime finds no entry, the label
	/// is set to an empty string, so a time from an earlier type does not stay visible.
	/// </summary>
	private void _UpdateRefleshLabel(global::fcE_RANKING_TYPE type)
	{
		fcE_TIME_TYPE time_type = fcE_TIME_TYPE.None;
		int time = 0;
		string strText = "";
		if(fcSingleton<fcDataManager>.Instance._other_data.GetRankingResetTime(type, ref time_type, ref time))
		{
			strText = fcSingleton<fcGameText>.Instance.GetResetTime(time_type, time);
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reflesh_Label", strText);
	}
	
	/// <summary>
	/// Resets the main scroll view without a type and passes the chosen type on to the part scroll
	/// view.
	/// </summary>
	public void SelectRanking(fcE_RANKING_TYPE type)
	{
		_scr.Init();
		_part_scr.SelectRanking(type);
	}
	
	//--------------------------------------------------
	public void SetRanking(fcE_RANKING_TYPE type, global::fcE_RANKING_GUILD_TYPE guild_type, fcE_RANKING_GUILDMEMBER_TYPE guildmember_type)
	{
		// Each non-None argument initialises the main scroll view with its own type and updates
		// the reset-time label. If more than one is given they run in order player, guild, guild
		// member, so the last one given decides what the scroll view and label show.
		_type = fcE_RANKING_TYPE.None;
		_guild_type = fcE_RANKING_GUILD_TYPE.None;
		_guildmember_type = fcE_RANKING_GUILDMEMBER_TYPE.None;
		
		if(type != fcE_RANKING_TYPE.None)
		{
			if(_type == type)
				return;
			
			_type = type;
			
			_scr.Init(type);
			
			_UpdateRefleshLabel(type);
		}
		
		if(guild_type != fcE_RANKING_GUILD_TYPE.None)
		{
			if(_guild_type == guild_type)
				return;
			
			_guild_type = guild_type;
			
			_scr.Init(_guild_type);
			
			// Guild and guild-member types are cast to fcE_RANKING_TYPE for the reset-time lookup,
			// so the lookup uses their numeric value as a player ranking type.
			_UpdateRefleshLabel((fcE_RANKING_TYPE)guild_type);
		}
		
		if(guildmember_type != fcE_RANKING_GUILDMEMBER_TYPE.None)
		{
			if(_guildmember_type == guildmember_type)
				return;
			
			_guildmember_type = guildmember_type;
			
			_scr.Init(_guildmember_type);
			
			_UpdateRefleshLabel((fcE_RANKING_TYPE)guildmember_type);
		}
	}
	
	/// <summary>
	/// Follows the same steps as a list row's player SetData but writes into the Info panel's
	/// Player layout, using Point_Label, HeroIcon and Guild_Label, and without any dummy
	/// substitution.
	/// </summary>
	public void SetMyLaking(RankingInfo data, fcE_RANKING_TYPE type)
	{
		_go_my_info.SetActive(true);
		
		_go_player_info.SetActive(true);
		_go_guild_info.SetActive(false);

		// Only the VIP-coloured name is kept in a local; this method stores no row state.
		string strName = fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(data._player_name), (int)data._vip );

		_flag.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRankingType((int)data._rank);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_player_info, "Fame_Label", data._player_level.ToString());
		// The level badge stays hidden for a level of 0.
		_go_player_level.SetActive(data._player_level > 0);
		
		fcGameText.SetText("GT_Th");
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._rank) );
		
		// The rank label sits on the Info panel itself, so the player and guild views share it.
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_info, "Rank_Label", fcGameText.p_temp_text );
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_player_info, "Name_Label", strName );
		
		
		// Reset runs after the rank text has been read and before the score text is built, since
		// both go through the static buffer fcGameText.p_temp_text.
		fcGameText.Reset();
		// RankingMatchTotal and any type not listed build no score text, so Point_Label gets the
		// buffer as Reset left it.
		switch(type)
		{
		case fcE_RANKING_TYPE.WorldBoss1		:
		case fcE_RANKING_TYPE.WorldBoss2		:
		case fcE_RANKING_TYPE.WorldBoss3		:
		case fcE_RANKING_TYPE.WorldBoss4		:
		case fcE_RANKING_TYPE.WorldBossTotal	:
		case fcE_RANKING_TYPE.GuildPointTotal	:	
		case fcE_RANKING_TYPE.DeathMatchTotal	:
			fcGameText.SetText("GT_Point");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score) );
			break;
			
		case fcE_RANKING_TYPE.RankingMatchTotal:
			break;
			
		case fcE_RANKING_TYPE.RankingMatchPointTotal	:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score) + " " +  fcSingleton<fcGameText>.Instance.GetText("GT_Rewrad_Point"));
			break;
			
		case fcE_RANKING_TYPE.EndlessDungeonTotal		:	
			fcGameText.SetText("GT_Endless_Score");
			// Two values are shown: _score_data1 in {Value} and _score_data2 formatted by
			// GetTimeString in {Time}.
			fcGameText.Replace("{Value}", data._score_data1.ToString());
			fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString(data._score_data2));
			break;
		case fcE_RANKING_TYPE.BattleZoneHeroKill:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Kill"));
			break;

		case fcE_RANKING_TYPE.StaminaUseTotal:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Stamina"));
			break;
			
		case fcE_RANKING_TYPE.BattlePointTotal		:	
			fcGameText.SetText("GT_Power_Score");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score));
			break;

		case fcE_RANKING_TYPE.EndlessDungeonAngelStone		:
		case fcE_RANKING_TYPE.AngelStonePointTotal		:
			fcGameText.SetText("GT_EndlessDungeonTip_Recommend");
			fcGameText.Replace("{AngleStonePoint}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score));
			break;

		case fcE_RANKING_TYPE.PlayerLevelTotal :
			// The literal {Value} Lv is appended and then its placeholder replaced, so a score of
			// 12 yields the formatted 12 followed by Lv.
			fcGameText.Append("{Value} Lv");
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._score) );
			break;
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_player_info, "Point_Label", fcGameText.p_temp_text );
		
		//---------------------------------
		// 케릭 아이콘.
		GameObject hero_icon = fcGameObject.FindChild(_go_player_info, "HeroIcon");
		fcSingleton<fcUIManager>.Instance.CreateTexture(hero_icon, fcDataManager.GetHeroIconName(data._hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		//Frame Image
		fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)data._character_frame);
		
		//--------------------------------------------------
		// 길드 ----------------------------------
		string guild_name = fcNetManager.ConvertString(data._guild_name);
		// An empty guild name shows the None_Guild marker.
		fcGameObject.FindChild(_go_player_info, "None_Guild").SetActive(guild_name.Length <= 0);
		
		// The nation flag is set before the early return, so a guildless player still shows it.
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag_icon, data._nation_code );
		if(guild_name.Length <= 0)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_player_info, "Guild_Label", "GT_Guild_NotGuild" , true);
			// Returning here leaves the four guild mark textures as they were.
			return;
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(_go_player_info, "Guild_Label", "Lv "  + data._guild_level + " " + guild_name );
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
	/// Switches the Info panel to its Guild layout and fills the rank sprite and label, level and
	/// name, score, nation flag and the four marks.
	/// </summary>
	public void SetMyGuildLaking(GuildRankingInfo data, fcE_RANKING_GUILD_TYPE type )
	{
		_go_my_info.SetActive(true);
		
		_go_player_info.SetActive(false);
		_go_guild_info.SetActive(true);
		
		_flag.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRankingType(data._guild_rank);
		
		fcGameText.SetText("GT_Th");
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(data._guild_rank) );
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_my_info, "Rank_Label", fcGameText.p_temp_text );
		
		// Shows Lv, the level, a space and the name; level 5 and a guild named X give Lv 5 X.
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_guild_info, "Guild_GuildName_Label", "Lv "  + data._guild_level.ToString() + " " + fcNetManager.ConvertString(data._guild_name) );
		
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
			fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score) );
			break;

		case fcE_RANKING_GUILD_TYPE.StaminaUseTotalGuild:
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma((int)data._guild_score) + " " + fcSingleton<fcGameText>.Instance.GetText("GT_Stamina"));
			break;
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(_go_guild_info, "Guild_Point_Label", fcGameText.p_temp_text );
		// The guild layout has its own flag texture, separate from the player layout's flag icon.
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_guild_flag, data._guild_nation_code );
		
		short [] guildIcon = new short[4];
		guildIcon[0] = data._guild_mark1;
		guildIcon[1] = data._guild_mark2;
		guildIcon[2] = data._guild_mark3;
		guildIcon[3] = data._guild_mark4;
		
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_guild_icon, guildIcon);
	}
	
	/// <summary>
	/// The paging buttons only call the main scroll view's SetStart, SetPrev, SetNext and SetEnd.
	/// </summary>
	private void Event_Click(string strName)
	{
		if(strName == _btn_start)
		{
			_scr.SetStart();
		}
		else if(strName == _btn_prev)
		{
			_scr.SetPrev();
		}
		else if( strName == _btn_next)
		{
			_scr.SetNext();
		}
		else if( strName == _btn_end)
		{
			_scr.SetEnd();
		}
	}
}
