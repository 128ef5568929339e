/*
 * Shows the guild ranking part. Entering the part has the rank scroll view build its rows, and
 * MyInfo fills the player's own row with a name coloured by VIP points, grade, comma-formatted
 * points, rank text and sprite, hero icon, frame, level and country flag. Back is never consumed,
 * and closing the part does nothing.
 */
using UnityEngine;

public class fcUIM_Guild_GuildRank : fcUIPart
{
	UISprite _rank;
	UITexture _player_icon;
	UITexture _player_flag;
	
	fcUIM_Guild_RankScrollView _scroll;
	
	GameObject _go_player_level;
	
	UITexture _frame;
	
	void Awake()
	{
		fcGameObject.FindComponent<UITexture>(this.gameObject,"HeroIcon",ref _player_icon);
		fcGameObject.FindComponent<UITexture>(this.gameObject,"Flag",ref _player_flag);		
		fcGameObject.FindComponent<UISprite>(this.gameObject,"RankBG",ref _rank);
		fcGameObject.FindComponent<UITexture>(this.gameObject,"Frame",ref _frame);
		fcGameObject.FindComponent<fcUIM_Guild_RankScrollView>(this.gameObject,"ScrollView",ref _scroll);		
		
		_go_player_level = fcGameObject.FindChild(this.gameObject,"FameBG");
		
		ResetUILabel();
	}
	
	public override void ChangePart ()
	{
		_scroll.CreateRankItem();
	}
	
	public override void ClosePart ()
	{
		
	}
	
	public override bool OnBack ()
	{
		return false;
	}
	
	public void ResetUILabel()
	{
		
	}
	
	public void MyInfo(GuildMemberInfo data,int rank)
	{
		string rank_text = string.Empty;
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Player_Label",fcSingleton<fcUIManager>.Instance.GetVIPNameColor(fcNetManager.ConvertString(data.name),(int)data.vip_point));
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Grade_Label",fcSingleton<fcGameText>.Instance.GetText("GT_Guild_" + (fcE_GUILD_MEMBER_GRADE)data.grade));		
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Point_Label",fcSingleton<fcGameText>.Instance.GetNumberComma(data.guild_point_accumulate));		
		// A rank appears only with positive points. For example, 0 points at rank 5 shows "-" and
		// asks for the rank sprite of 0 rather than 5.
		if(data.guild_point_accumulate > 0)
		{
			fcGameText.SetText("GT_Th");
			fcGameText.Replace("{Value}",fcSingleton<fcGameText>.Instance.GetNumberComma(rank));
			rank_text = fcGameText.p_temp_text;
		}
		else
		{
			rank_text = "-";
		}
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Rank_Label",rank_text);
		
		// The icon, frame and flag come from the local player's own info rather than from data.
		fcSingleton<fcUIManager>.Instance.CreateTexture(_player_icon,fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_strIcon,fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame,fcSingleton<fcPlayerInfo>.Instance.p_base_info.p_frame_key);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Fame_Label",data.player_level.ToString());
		// The level badge is hidden when player_level is 0 or less.
		_go_player_level.SetActive(data.player_level <= 0 ? false : true);
		
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_player_flag,fcSingleton<fcPlayerInfo>.Instance._user_country);
		
		_rank.spriteName = fcSingleton<fcUIManager>.Instance.GetSpriteNameRankingType(data.guild_point_accumulate > 0 ? rank : 0);		
	}
}
