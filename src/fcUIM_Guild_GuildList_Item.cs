/*
 * Draws one guild row in the list. SetData stores the guild's public info, fills the name, master,
 * join type, level criterion and member count labels, and draws the guild symbol and nation flag.
 * Clicking the row background reserves the current UI type and part, switches to the guild UI's
 * GuildInfo part and passes this guild's number to it.
 */
using UnityEngine;

public class fcUIM_Guild_GuildList_Item : MonoBehaviour
{
	const string btn_item = "BG";
	
	GuildPublicInfo _item_info;
	public GuildPublicInfo p_item_info { get {return _item_info; } }
	
	UITexture _flag;
	UITexture[] _icon = new UITexture[(int)fcE_GUILD_ICON_TYPE._MAX_TYPE_];
	
	void Awake()
	{		
		for(int i = 0;i < _icon.Length;i++)
		{
			fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon_0" + (i + 1),ref _icon[i]);	
		}
		
		fcGameObject.FindComponent<UITexture>(this.gameObject, "Flag",ref _flag);
		
		fcUIEventButton.EventClick(this.gameObject,btn_item,fcE_SOUND_TYPE.Button);
	}
	
	void Event_Click(string strName)
	{
		if(strName == btn_item)
		{
			fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType,fcSingleton<fcUIManager>.Instance.m_iCurPart);
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Guild,(int)fcE_UI_PART.GuildInfo);
			fcSingleton<fcUIManager>.Instance.p_guild_ui.SetSceneType(_item_info.no,true);
		}
	}
	
	public void SetData(GuildPublicInfo Data)
	{
		_item_info = Data;		
		_SetLabel();		
		
		fcSingleton<fcUIManager>.Instance.SetGuildIcon(_icon,_item_info.symbol.symbol);
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag,(int)Data.nation_code);
	}
	
	void _SetLabel()
	{
		// The join type byte is cast to the enum, and its name forms the text key. For example,
		// AUTO gives "GT_Guild_AUTO", the same key the create window uses for its button.
		fcE_GUILD_JOIN_TYPE type = (fcE_GUILD_JOIN_TYPE)_item_info.join_info.join_type;
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"GuildName_Label","Lv " + _item_info.level + " " + fcNetManager.ConvertString(_item_info.name),false);	
		
		fcGameText.SetText("GT_Guild_MASTER");
		fcGameText.Append(" : " + fcNetManager.ConvertString(_item_info.master_name));
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "GuildMasterName_Label",fcGameText.p_temp_text,false);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Type_Label",fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Type") + " : " + fcSingleton<fcGameText>.Instance.GetText("GT_Guild_" + type.ToString()),false);
		
		// A positive leader level shows as a level requirement, for example 30 as "... 30 Lv"; 0
		// or less shows the no-condition text.
		if(_item_info.join_info.acceptable_leader_hero_level > 0)
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Criteria_Label",fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Criteria") + " : " + fcSingleton<fcGameText>.Instance.GetText("GT_Battle_Zone_Score_Level") + " " + _item_info.join_info.acceptable_leader_hero_level.ToString() + " Lv",false);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"Criteria_Label",fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Criteria") + " : " + fcSingleton<fcGameText>.Instance.GetText("GT_Guild_Not_Condision"),false);
		}
		
		// The member count is shown against a fixed 50, for example "12 / 50".
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject,"GuildPerson_Label",fcSingleton<fcGameText>.Instance.GetText("GT_Guild_MemberCount") + "\n" + _item_info.member_count.ToString() + " / " + 50.ToString(),false);
	}
}
