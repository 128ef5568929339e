/*
 * Displays one continuity quest row, with its title, description, progress and selection state,
 * and buttons to claim the reward or show reward details.
 */
using UnityEngine;

public class fcUIG_Quest_ContinuityQuest_Item : fcUIM_Quest_ItemBase
{
	private const string _btn_reward_info = "Reward";

	private void Event_Click(string strName)
	{
		// Nothing happens unless GetReward accepts the clicked name; the claim request is sent by
		// quest type.
		if(!GetReward(strName)) return;
		
		if (strName == _btn_reward)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_RewardQuestReq(_data.type);
		}
		else if(strName == _btn_reward_info)
		{
			_reward_data.ShowContents();
		}
	}
	
	public override void SetData(fcDataInfoQuest data, bool ui_disble = false)
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_reward_info);
		
		base.SetData (data, ui_disble);
		
		Select(false);
		Reflesh();
		
		// The arrow is hidden on the quest with the highest sort value in its sub type.
		fcDataInfoQuest lastData = fcSingleton<fcQuestManager>.Instance.GetLastQuestData(_data.sub_type);
		if(lastData != null)
		{
			if(lastData._key == _data._key)
			{
				fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Arrow",false);
			}
		}
	}
	
	protected override void _SetInfo(int step, int count, int reward_step)
	{
		base._SetInfo (step, count, reward_step);
		
		// step must be a key of value_list; its target fills {Value} and caps the shown count.
		int seed = _data.value_list[step];
		
		fcGameText.Reset();
		fcGameText.Append(_data.title);
		fcGameText.Replace("{Value}", fcSingleton<fcGameText>.Instance.GetNumberComma(seed));
		fcGameText.Replace("{Point}", fcSingleton<fcDataManager>.Instance._other_data._helper_battle_point.ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", fcGameText.p_temp_text);
		
		fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Desc", _data.contents.Length > 0? true: false);
		
		if (_data.contents.Length > 0)
		{
			string contents = _data.contents;
			
			// World-map quests with a mission key above 0 append that mission's recommended battle
			// point to the description.
			if(_data.ch_part == "WorldMap" && _data.ch_mapkey > 0)
			{
				fcDataInfoMission mission = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMission>(_data.ch_mapkey, fcE_DATAINFO_TYPE.Mission);
				if(mission != null)
				{
					contents += "\n";
					contents += fcSingleton<fcGameText>.Instance.GetText("GT_RecommendPoint");
					contents += " : [ffc321]";
					contents += fcSingleton<fcUIManager>.Instance.GetEmoticon(fcE_EMOTICON_TYPE.BattleScore);
					contents += mission._recommend_battle_point;
					contents += "[-]";
				}
			}
			
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label", contents);
		}
		
		// The count is capped at the target, so 7 against 5 shows 5/5.
		int get_count = (count >= seed ? seed : count);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Complete_Label", get_count + "/" + seed);

		// Only the row matching the screen's selected quest is undimmed and selected; the others
		// are dimmed.
		if(fcSingleton<fcUIManager>.Instance.p_continuity_quest_ui.p_select != null &&
		   fcSingleton<fcUIManager>.Instance.p_continuity_quest_ui.p_select._key == _data._key)
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Disable", false);
			Select(true);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetGameObjectActive(this.gameObject, "Disable", true);
		}
	}
}
