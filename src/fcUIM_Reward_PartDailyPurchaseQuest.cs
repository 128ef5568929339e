/*
 * Runs the daily-purchase quest panel. Awake finds the quest scroll view and writes the contents
 * text with the reset time. ChangePart rebuilds the scroll view's items for the DailyPurchase
 * quest type.
 */
using UnityEngine;

public class fcUIM_Reward_PartDailyPurchaseQuest : fcUIPart
{
	private fcUIM_Quest_ScrollView _scr = null;
	public fcUIM_Quest_ScrollView p_scr { get { return _scr; } set { _scr = value; } }

	void Awake()
	{
		fcGameObject.FindComponent<fcUIM_Quest_ScrollView>( gameObject, "ScrollView", ref _scr );

		ResetUILabel();
	}

	public void ResetUILabel()
	{
		string reset_time = fcSingleton<fcGameText>.Instance.GetResetTime( fcSingleton<fcQuestManager>.Instance.GetQuestResetTime( fcE_SUB_QUEST_TYPE.DailyPurchase ),
		                                                                  fcSingleton<fcDataManager>.Instance._other_data._contents_reflesh_time );
		// The text is assembled in the shared fcGameText buffer, and Reset clears whatever text an
		// earlier caller left there.
		fcGameText.Reset();
		fcGameText.Append( fcSingleton<fcGameText>.Instance.GetText( "GT_DailyPurchase_Quest_Contents" ) );

		// An empty reset-time string adds no second line.
		if( reset_time.Length > 0 )
		{
			fcGameText.Append( "\n" + reset_time );
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "Contents_Label", fcGameText.p_temp_text );
	}

	public override void ChangePart()
	{
		RefleshUI();
	}
	
	public override void ClosePart(){}

	public void RefleshUI()
	{
		_scr.CreateItem( fcE_SUB_QUEST_TYPE.DailyPurchase );
	}

	public override bool OnBack() {	return	false; }

	private void Event_Click( string strName )
	{
	}
}
