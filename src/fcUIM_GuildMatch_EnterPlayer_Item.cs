/*
 * Shows one guild match member row: name with VIP colour and leader hero level, hero icon, frame,
 * flag and fame level. Tapping it opens the enter screen's player popup.
 */
using UnityEngine;

public class fcUIM_GuildMatch_EnterPlayer_Item : MonoBehaviour
{
	private const string _btn_item = "BG";

	private GuildWarMember _item_info;
	private string _name = string.Empty;
	private UITexture _flag;
	private GameObject _go_player_level;
	private UITexture _frame;

	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_item, fcE_SOUND_TYPE.Button);
		fcGameObject.FindComponent(gameObject, "Flag", out _flag);
		fcGameObject.FindComponent(gameObject, "Frame", out _frame);
		_go_player_level = fcGameObject.FindChild(gameObject, "FameBG");
	}

	/// <summary>
	/// Taps do nothing on the player's own row, or before SetData has set a name.
	/// </summary>
	private void Event_Click(string strName)
	{
		if(strName == _btn_item)
		{
			if(_item_info.player_no == fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_player_no)
				return;

			if(_name == string.Empty)
				return;

			fcSingleton<fcUIManager>.Instance.p_stage_ui.p_guild_match.p_enter_game.ShowPopup(_name,_item_info.player_no);
		}
	}

	public void SetData(GuildWarMember Data)
	{
		_item_info = Data;

		// The VIP-coloured name is kept in _name for the label and for the popup opened on tap.
		_name = fcSingleton<fcUIManager>.Instance.GetVIPNameColor( fcNetManager.ConvertString(_item_info.player_name), (int)_item_info.player_vip_point );
		// The label reads "Lv. ", the leader hero's level, then the coloured name.
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Name_Label", "Lv. " + _item_info.player_leader_hero_level + " " + _name);

		GameObject textureobject = fcGameObject.FindChild(gameObject, "PlayerIcon");
		string icon_name = fcDataManager.GetHeroIconName(_item_info.player_leader_hero_key);
		
		// An empty icon name leaves the hero icon unchanged.
		if(icon_name != string.Empty)
			fcSingleton<fcUIManager>.Instance.CreateTexture(textureobject, icon_name);

		fcSingleton<fcUIManager>.Instance.SetFrameDataUI(_frame, (int)Data.player_frame_no);
		fcSingleton<fcUIManager>.Instance.SetFlagDataUI(_flag, (int)_item_info.player_nation_code);

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Fame_Label", Data.player_level.ToString());
		// The fame background appears only when the player level is above zero.
		_go_player_level.SetActive(Data.player_level > 0 ? true : false);
	}	
}
