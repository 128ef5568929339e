/*
 * Runs the first-purchase quest panel. ChangePart takes the first FirstPurchase quest from the
 * data tables, refreshes the button and "Complete" marker, and fills the scroll view from that
 * quest's second group key. RefleshUI treats the quest as complete once its reward step reaches
 * the number of group keys. Until then the button reads "GT_SendShop", or "GT_Get" when a reward
 * can be claimed. The Get button either opens the carat shop or requests the quest reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Reward_PartFirstPurchaseQuest : fcUIPart
{
	private const string TAG_BTN_GET = "Btn_GetReward";
	private GameObject _go_complete = null;
	
	private fcDataInfoQuest _data = null;
	private fcUIM_Reward_FirstQuest_ScrollView _scr = null;
	
	void Awake()
	{
		fcUIEventButton.EventClick( gameObject, TAG_BTN_GET, fcE_SOUND_TYPE.Button );

		_go_complete = fcGameObject.FindChild( gameObject, "Complete" );

		fcGameObject.FindComponent<fcUIM_Reward_FirstQuest_ScrollView>( gameObject, "ScrollView", ref _scr );

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Contents_Label", "GT_FirstPurchase_Quest_Contents" );
	}

	public override void ChangePart()
	{
		_data = _GetQuestData();
		RefleshUI();

		if( _data != null )
		{
			// The quest must have at least two group keys, because index 1 is read.
			_scr.CreateItem( _data.groupkey_list[1] );

		}
	}
	
	public override void ClosePart(){}
	
	public void RefleshUI()
	{
		if( _data == null ) return;

		bool is_complete	= false;
		bool is_get			= false;

		QuestInfo quest_info = null;
		if( fcSingleton<fcQuestManager>.Instance.p_quest_list.TryGetValue( _data.type, out quest_info ) )
		{
			// With 2 group keys, a reward_step of 2 or more counts as complete; a quest with no
			// entry in the player's quest list stays incomplete.
			is_complete	= quest_info.reward_step >= _data.groupkey_list.Count ? true : false;
		}

		// Claimability is only asked while the quest is incomplete.
		is_get = !is_complete ? fcSingleton<fcQuestManager>.Instance.GetIsGetRewardQuest( _data.type ) : false;

		// The button colour is enabled exactly when the quest is incomplete.
		fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor( fcGameObject.FindChild( gameObject, TAG_BTN_GET ), is_complete ? false : true );
		fcSingleton<fcUIManager>.Instance.SetUILabelButton( gameObject, TAG_BTN_GET, !is_complete && !is_get ? "GT_SendShop" : "GT_Get" );
		_go_complete.SetActive( is_complete );
	}

	public override bool OnBack() {	return	false; }

	private void Event_Click( string strName )
	{
		if( strName == TAG_BTN_GET )
		{
			if( _data == null ) return;
			// The active "Complete" marker, set by RefleshUI, blocks further clicks.
			if( _go_complete.activeSelf ) return;

			if( !fcSingleton<fcQuestManager>.Instance.GetIsGetRewardQuest( _data.type ) )
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene( fcE_UI_TYPE.M_Shop );
				fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene( fcSingleton<fcDataManager>.Instance._other_data.GetShopTypePart( fcE_SHOP_TYPE.Carat ) );
			}
			else
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_RewardQuestReq( _data.type );
			}
		}
	}

	////

	private fcDataInfoQuest _GetQuestData()
	{
		Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest> dic = new Dictionary<fcE_QUEST_TYPE, fcDataInfoQuest>();
		if( !fcSingleton<fcDataManager>.Instance._other_data.p_quests.TryGetValue( fcE_SUB_QUEST_TYPE.FirstPurchase, out dic ) ) return null;

		// Returns the first quest the dictionary enumerates; an empty dictionary or a missing
		// FirstPurchase entry gives null.
		foreach( fcDataInfoQuest data in dic.Values )
		{
			return data;
		}

		return null;
	}
}
