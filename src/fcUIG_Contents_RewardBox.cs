/*
 * A reward popup that shows a point amount, optional extra reward rows and a rank line, and
 * destroys itself when OK or the dark background is clicked. Awake wires both click targets,
 * caches the tween, the table and the third icon texture, and sets the count labels to "0". A
 * caller then picks one SetData overload per mode: world boss, death match or ranking. Each
 * overload hides the reward rows it doesn't use. It builds the rank text in fcGameText's shared
 * temporary buffer by calling SetText, Replace and Append, then reading p_temp_text. It then sets
 * repositionNow so the table lays out the rows that remain.
 */
using UnityEngine;

public class fcUIG_Contents_RewardBox : fcUIGlobal 
{
	const string		_btn_ok                  = "Btn_OK";
	const string		_bg                      = "BlackBG";

	protected fcUITween _ts;
	UITexture			_icon;
	UITable				_tb;

	void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);

		// The tween on BG plays the opening (Forward in the world-boss SetData) and the closing
		// (Reverse in Event_Click).
		_ts = fcGameObject.FindComponent<fcUITween>(gameObject, "BG", ref _ts, true);
		_tb = fcGameObject.FindComponent<UITable>(gameObject, "Reward", ref _tb);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Point_Label", "0");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "RewardCount_Label", "0");
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject,"Contents_Label", fcE_UI.GT_WorldBoss_GetReward_Comment, true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject,_btn_ok, fcE_UI.GT_OK, true);
		// The death-match and ranking overloads load an item icon into this Icon3 texture for the
		// third reward row.
		fcGameObject.FindComponent<UITexture>(gameObject,"Icon3",ref _icon );
	}

	/// <summary>
	/// Returns true and does nothing else; in this class the box is closed only from Event_Click.
	/// </summary>
	public override bool OnBack()
	{
		return true;
	}

	void Event_Click( string strName )
	{
		if ( strName == _btn_ok || _bg == strName ) 
		{
			// The GameObject is destroyed in the tween's completion callback, so the closing
			// animation plays out before the box disappears.
			_ts.Reverse( delegate() {
				Destroy(gameObject);
			} );
		}
	}

	/// <summary>
	/// World-boss mode shows only the point row, and its rank and participant count come from the
	/// player's stored world-boss info rather than from parameters.
	/// </summary>
	public void SetData( int point )
	{
		if ( _ts != null )
			_ts.Forward( null );

		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward3", false);
		// The object returned by SetGameObjectActive for Reward2 gives the position that Reward1
		// moves to, so the single remaining row takes Reward2's slot.
		fcGameObject.FindChild(gameObject, "Reward1").transform.localPosition = fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward2", false).transform.localPosition;
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_Reward_WorldBoss));

		string tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma(point);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label1", tmp_str);


		// A rank at or below the configured threshold is shown as a place; a worse rank is shown
		// as a percentile. Example: rank 7 of 300 gives 7 / 300 * 100 = 2.33..., which Ceil turns
		// into 3.
		if ( fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._before_all_rank <= fcSingleton<fcDataManager>.Instance._other_data._ranking_persent_value )
		{
			fcGameText.SetText(fcE_UI.GT_Th);
			fcGameText.Replace("{Value}", fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._before_all_rank.ToString() );
		}
		else
		{
			fcGameText.SetText(fcE_UI.GT_Rank);
			// Both operands are cast to float so the division keeps its fraction; with a
			// participant count of zero the float division yields infinity or NaN instead of
			// throwing.
			float tmp_percent = (float)fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._before_all_rank / (float)fcSingleton<fcPlayerInfo>.Instance.p_worldboss_info._before_all_participant * 100.0f;
			fcGameText.Replace("{Value}", Mathf.Ceil(tmp_percent).ToString());
		}

		// The rank-reward text is appended after a space to whichever rank phrase was built above.
		fcGameText.Append(" " + fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_RankReward));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcGameText.p_temp_text );

		// Asks the NGUI table to rearrange its visible children on its next update, so hidden
		// reward rows leave no gaps.
		_tb.repositionNow = true;
	}

	/// <summary>
	/// Death-match mode uses a fixed gold sprite for points and shows carat as the second row only
	/// when it is positive. Unlike the world-boss overload, it doesn't start the opening tween.
	/// </summary>
	public void SetData( int point, int key, int count, int carat, int rank, int participant )
	{
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_Reward_DeathMatch));

		string tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma(point);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label1", tmp_str);
		fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Icon1", "DeathMatchGold");

		if ( carat > 0 )
		{
			tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma( carat );
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label2", tmp_str);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward2", false);
		}

		tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma( count );
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label3", tmp_str);


		// Frame items get a texture that keeps alpha, and other items are drawn opaque; an unknown
		// key leaves the icon as it was.
		fcDataInfoItem tmp_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(key, fcE_DATAINFO_TYPE.Item);
		if ( tmp_data != null )
		{
			if ( tmp_data.p_is_frame_item == true )
				fcSingleton<fcUIManager>.Instance.CreateTexture( _icon, tmp_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture );
			else
                fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, tmp_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		}


		// Without a stage UI the method returns before it writes the rank label or repositions the
		// table.
		if ( fcSingleton<fcUIManager>.Instance.p_stage_ui == null )
			return;

		if ( rank <= fcSingleton<fcDataManager>.Instance._other_data._ranking_persent_value )
		{
			fcGameText.SetText(fcE_UI.GT_Th);
			fcGameText.Replace("{Value}", rank.ToString() );
		}
		else
		{
			fcGameText.SetText(fcE_UI.GT_Rank);
			float tmp_percent = (float)rank / (float)participant * 100.0f;
			fcGameText.Replace("{Value}", Mathf.Ceil(tmp_percent).ToString());
		}

		fcGameText.Append(" " + fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_RankReward));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcGameText.p_temp_text );

		_tb.repositionNow = true;


	}

	/// <summary>
	/// Ranking mode takes the point icon from the point type. It shows the third row only for a
	/// reward with a positive count and item value, and it always shows the rank as a place, with
	/// no percentile branch.
	/// </summary>
	public void SetData( fcE_ITEM_GAMEPOINT_TYPE point_type, int point_count, int carat, int rank, int participant, fcRewardData reward = null )
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_Reward_Ranking) );
		
		string tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma(point_count);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label1", tmp_str);


		string tmp_spr = fcSingleton<fcUIManager>.Instance.GetSpriteNameRewardType( fcE_SHOP_BUY_TYPE.None, point_type, false );
		// An empty sprite name leaves Icon1's current sprite in place.
		if ( tmp_spr.Length > 0 )
			fcSingleton<fcUIManager>.Instance.SetSprite(gameObject, "Icon1", tmp_spr );
		
		if ( carat > 0 )
		{
			tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma( carat );
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label2", tmp_str);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward2", false);
		}

		if ( reward != null && reward.count > 0 && reward.value > 0 )
		{
			tmp_str = fcSingleton<fcGameText>.Instance.GetNumberComma( reward.count );
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Reward_Label3", tmp_str);
            
			// reward.value serves as the item key for the icon lookup.
			fcDataInfoItem tmp_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(reward.value, fcE_DATAINFO_TYPE.Item);
			if ( tmp_data != null )
			{
                fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, tmp_data._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Reward3", false);
		}

		
		if ( fcSingleton<fcUIManager>.Instance.p_stage_ui == null )
			return;
		
		fcGameText.SetText(fcE_UI.GT_Th);
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma( rank ) );

		fcGameText.Append(" " + fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_RankReward));
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcGameText.p_temp_text );
		
		_tb.repositionNow = true;
	}
}
