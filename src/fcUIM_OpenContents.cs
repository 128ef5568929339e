/*
 * Pops up a panel announcing that a game content or stage has opened, with an icon and a message.
 * Awake caches the icon and text widgets, registers the background click and hides the panel. Show
 * fills both widgets from the content type, starts the ContentsOpen sound and tweens the panel in.
 * Close, OnBack and a background click all run the same closing path, which tweens out before
 * stopping the sound and hiding.
 */
using UnityEngine;

public class fcUIM_OpenContents : fcUIGlobal
{
	const string _close = "BlackBG";
	UISprite _icon;
	UILabel _desc;
	fcUITween _tw;

	public bool p_is_show
	{
		get 
		{ 
			return gameObject.activeSelf;
		}
	}

	/// <summary>
	/// Returns true only when the panel was visible and a close was started, so the back key counts
	/// as handled.
	/// </summary>
	public override bool OnBack() 
	{
		if(gameObject.activeSelf)
		{
			Close();
			
			return true;		
		}

		return false;
	}	
	
	void Awake()
	{
		fcGameObject.FindComponent<UISprite>(gameObject, "Icon", ref _icon);
		fcGameObject.FindComponent<UILabel>(gameObject, "Desc", ref _desc);				
		
		fcUIEventButton.EventClick(gameObject, _close, fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _tw, true);	
		
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Receives the clicks registered in Awake by object name; only the background name closes the
    /// panel.
    /// </summary>
    void Event_Click(string click_name)
	{
		if(click_name == _close)
		{
			// Any open talk box is hidden at once, before the tween out starts.
			if(fcSingleton<fcUIManager>.Instance.p_talk_box.p_is_show)
			{
				fcSingleton<fcUIManager>.Instance.p_talk_box.Hide();
			}
			
			// The sound stop and the deactivation wait for the reverse tween to finish, so the
			// panel stays visible while it animates out.
			_tw.Reverse(()=>
			{
				if(fcSingleton<fcSoundManager>.Instance.IsPlayingSound(fcE_SOUND_TYPE.ContentsOpen))
					fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.ContentsOpen, 0.0f);			
				
				gameObject.SetActive(false);
			});
		}
	}
	
	public void Close()
	{	
		Event_Click(_close);
	}
	
	/// <summary>
	/// For the Normal type, the stage number drives both the icon sprite and the text key; for
	/// example, stage 3 gives sprite Stage3 and key GT_Stage_3. A stage with no normal missions
	/// returns before anything is shown. Types without a case leave the text empty and keep the
	/// previous icon.
	/// </summary>
	public void Show(fcE_OpenContents_Type type, int open_stage = 0)
	{
		// open_stage 사용은 노말던전에서만 사용
		
		bool is_put_message = true;
		string text = string.Empty;
		switch(type)
		{
		case fcE_OpenContents_Type.Normal:
			fcDataInfoMission[] arrMissionList = fcSingleton<fcDataManager>.Instance.GetNormalMissionStageList(open_stage);
			if(arrMissionList.Length == 0)
				return;
			
			_icon.spriteName = "Stage"+open_stage.ToString();
			text = fcSingleton<fcGameText>.Instance.GetText("GT_Stage_"+open_stage.ToString());
			break;			
		case fcE_OpenContents_Type.BattleZone:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.BattleZone);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_"+fcE_SUB_MISSION_TYPE.BattleZone);
			break;
		case fcE_OpenContents_Type.Raid:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.Raid);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_Raid");
			break;
		case fcE_OpenContents_Type.WorldBoss:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.WorldBoss);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_"+fcE_SUB_MISSION_TYPE.WorldBoss);
			break;
		case fcE_OpenContents_Type.DailyDungeon:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.DailyDungeon);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_"+fcE_SUB_MISSION_TYPE.DailyDungeon);
			break;			
		case fcE_OpenContents_Type.MaxLevelMission:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.MaxLevelMission);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_Crack");
			break;			
		case fcE_OpenContents_Type.EndlessDungeon:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.EndlessDungeon);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_"+fcE_SUB_MISSION_TYPE.EndlessDungeon);
			break;			
		case fcE_OpenContents_Type.NonePVPZone:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.NonePVPZone);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_"+fcE_SUB_MISSION_TYPE.NonePVPZone);
			break;
		case fcE_OpenContents_Type.Treasure:
			_icon.spriteName = fcUIManager.GetMissionIconName(fcE_SUB_MISSION_TYPE.Treasure);
			text = fcSingleton<fcGameText>.Instance.GetText("GT_Goblin");
			break;			
		}
		
		if(is_put_message)
		{
			string str = fcSingleton<fcGameText>.Instance.GetText("GT_Open_Contents");
			// The content name replaces the {Value} placeholder in the shared open-contents
			// message.
			str = str.Replace("{Value}", text);
			_desc.text = str;
		}
		
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ContentsOpen, true);
		
		gameObject.SetActive(true);
		_tw.Forward(null);
	}
}
