/*
 * A "More" row at the end of the guild list. Clicking it sends an advanced guild search request
 * only when the list UI's last guild number is nonzero, and destroys the row either way.
 */
using UnityEngine;

public class fcUIM_Guild_GuildList_MoreItem : MonoBehaviour
{
	const string _btn_get = "BG";
	
	void Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_get,fcE_SOUND_TYPE.Button);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject,_btn_get,"GT_MailBox_More");
	}
		
	void Event_Click(string strName)
	{
		if(strName == _btn_get)
		{
			if(fcSingleton<fcUIManager>.Instance.p_guild_list_ui.p_last_guild_no != 0)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Guild.Packet_SearchGuildAdvancedReq();
			}
			Destroy(this.gameObject);
		}
	}
}
