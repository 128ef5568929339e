/*
 * Final "more" row of the mailbox list; clicking it requests the next page starting at the
 * mailbox's saved last number.
 */
using UnityEngine;

public class fcUIM_MailBox_More_Item : MonoBehaviour {
	
	const string _btn_get = "BG";
	
	void	Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _btn_get, fcE_SOUND_TYPE.Button);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_get, "GT_MailBox_More", true);
	}
	
	void	Event_Click(string strName)
	{
		if(strName == _btn_get) {
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetPresentListReq(
				fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_last_no
			);
			// Cleared so the next rebuild adds this row again only if the new reply sets the flag.
			fcSingleton<fcUIManager>.Instance.p_mailbax_ui.p_more_maile	=	false;
		}
	}
}
