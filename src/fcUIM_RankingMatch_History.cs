/*
 * Fills rows of the ranking-match history list and builds that list from a batch of records. The
 * scroll view clears its rows, adds one row prefab per record, passes each record to SetData and
 * lays the rows out from the top. A row picks win or loss visuals from the result code and shows
 * the rank change, the opponent's level, icon, flag, frame and name, and the elapsed time. Records
 * without a real opponent hero number are filled in from dummy data keyed by the after-match rank,
 * and the record object itself is changed.
 */
using UnityEngine;

public class fcUIM_RankingMatch_History_Item : MonoBehaviour 
{
	UITexture	_icon;
	UITexture	_frame_icon;
	UITexture	_flag_icon;

	void Awake()
	{
		fcGameObject.FindComponent<UITexture>(gameObject, "PlayerIcon", ref _icon);
		fcGameObject.FindComponent<UITexture>(gameObject, "PlayerBG", ref _frame_icon);
		fcGameObject.FindComponent<UITexture>(gameObject, "Flag", ref _flag_icon);
	}

	public void SetData( RankingMatchHistoryInfo data )
	{
		// For a dummy opponent (hero number zero or below), the level and hero key are written
		// back into data from the dummy entry for the after-rank. If the lookup fails, the record
		// keeps its values.
		if ( data._opponent_hero_no <= 0 )
		{
			fcCharacter character_info = null;
			int resource_no = 0;

			if ( fcSingleton<fcDataManager>.Instance._other_data.GetRankingMatchDummyData( data._after_rank, ref character_info, ref resource_no ) )
			{
				data._opponent_hero_level = (short)character_info.p_level;
				data._opponent_hero_key = (short)character_info.p_CharacterKey;
			}
		}

		// 1 승
		if ( data._result == 1 )
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Lose", false);
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Dwon", false);

			// The rank change is before minus after, so climbing from 120 to 95 shows 25.
			int tmp_rank = data._before_rank - data._after_rank;
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( tmp_rank ));
		}

		// 0 패
		if ( data._result == 0 )
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Win", false);
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(gameObject, "Up", false);

			// Uses the same formula as a win, so dropping from 95 to 120 gives -25. Result codes
			// other than 0 or 1 hide nothing and leave Rank_Label unset.
			int tmp_rank = data._before_rank - data._after_rank;
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Rank_Label", fcSingleton<fcGameText>.Instance.GetNumberComma( tmp_rank ));
		}

		// The fame label is written only for positive levels, and FameBG is hidden otherwise.
		if ( data._opponent_player_level > 0 )
			fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Fame_Label", data._opponent_player_level.ToString());

		GameObject tmp_go = fcGameObject.FindChild(gameObject, "FameBG");
		tmp_go.SetActive( data._opponent_player_level > 0 ? true : false );

		fcSingleton<fcUIManager>.Instance.CreateTexture(_icon, fcDataManager.GetHeroIconName(data._opponent_hero_key), fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

        fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag_icon, (int)data._opponent_nation_code);
        fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame_icon, ((int)data._opponent_frame));
		string tmp_name = string.Empty;
		// A real opponent shows its converted name colored by VIP level; a dummy opponent gets a
		// fixed localized name.
		if ( data._opponent_hero_no > 0 )
		{
			tmp_name = fcSingleton<fcUIManager>.Instance.GetVIPNameColor( fcNetManager.ConvertString(data._opponent_player_name), (int)data._opponent_vip );
		}
		else
		{
			tmp_name = fcSingleton<fcGameText>.Instance.GetText(fcE_UI.GT_DummyName);
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", "Lv." + data._opponent_hero_level + " " + tmp_name);

		// Minutes are converted to seconds before formatting; for example, 90 minutes becomes
		// 5400.
		string tmp_time = fcSingleton<fcGameText>.Instance.GetOnePartTimeString( data._update_time_minutes * 60);
		fcGameText.SetText( fcE_UI.GT_Old_Time );
		fcGameText.Replace("{Time}", tmp_time );

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Time_Label", fcGameText.p_temp_text );
	}
}



public class fcUIM_RankingMatch_History_ScrollView : fcUIScrollView
{
	public void CreateItem( System.Collections.Generic.List<RankingMatchHistoryInfo> list )
	{
		// Clears existing rows first, so each call replaces the list rather than appending to it.
		DeleteItemAll();
		
		foreach ( RankingMatchHistoryInfo node in list )
		{
			fcUIM_RankingMatch_History_Item prefab = AddItem<fcUIM_RankingMatch_History_Item>( fcE_UI.UIM_RankingMatch_HistoryItem );
			prefab.SetData(node);
		}

		AfterDo(UIWidget.Pivot.Top);
	}
}
