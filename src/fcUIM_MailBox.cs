/*
 * Holds the mailbox's presents keyed by present number and pages them in from the server in blocks
 * of ten. Opening the scene clears the list and requests from number 0. Each acknowledgement
 * merges up to ten entries, remembers where the next page starts and rebuilds the scroll view. The
 * scroll view and the "more" row read p_present_list, p_more_maile and p_last_no back from this
 * class.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_MailBox : fcUIScene
{
	const string _back_bg = "BlackBG";
	
	fcUIM_MailBox_ScrollView _scroll_view;
	public fcUIM_MailBox_ScrollView p_scroll_view
	{
		get{return _scroll_view;}
		set{_scroll_view = value;}
	}
	
	private ulong		_last_no = 0;
	public ulong		p_last_no
	{
		get{return _last_no;}
	}
	/// <summary>
	/// Set when a reply held more than ten presents. The "more" row clears it when it asks for the
	/// next page.
	/// </summary>
	bool	_more_maile = false;
	public bool		p_more_maile
	{
		get{return _more_maile;}
		set{_more_maile = value;}
	}
	
	Dictionary<ulong, PresentInfo>	_present_list = new Dictionary<ulong, PresentInfo>();
	public	Dictionary<ulong, PresentInfo>	p_present_list
	{
		get{return _present_list;}
		set{_present_list = value;}
	}
	
	UILabel	_not_mail;
	
	void	Awake()
	{
		fcGameObject.FindComponent<fcUIM_MailBox_ScrollView>(this.gameObject, "MailBox_ScrollView", ref _scroll_view, false);
		fcGameObject.FindComponent<UILabel>(this.gameObject, "NotMail_Label", ref _not_mail, false);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_MailBox", true);
		
		fcUIEventButton.EventClick(this.gameObject, _back_bg, fcE_SOUND_TYPE.Button);
		
		_not_mail.text	=	fcSingleton<fcGameText>.Instance.GetText("GT_Mailbox_Not_Item", true);
	}
    public override void _ChangeScene(int iPartType)
    {
		// Entering the mailbox clears the new-mail flag.
		fcSingleton<fcPlayerInfo>.Instance.p_new_maile	=	false;
		_present_list.Clear();
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_GetPresentListReq(0);
    }
    public override bool OnBack()
    {
		return	false;
    }
    public override void _CloseScene()
    {
    }
	
	void	Event_Click(string	strName)
	{
		if(strName == _back_bg) {
			fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Main, 0);
		}
	}
	
	public void	AddPresentInfo(fcPacket_GetPresentListAck ack)
	{
		int	count	=	0;
		// An eleventh entry means more exist. It is not shown, but its number becomes the start of
		// the next request. For example, 11 entries give 10 shown rows and _last_no set to the
		// number of entry index 10.
		if (ack.Present_count > 10)
		{
			_more_maile	=	true;
			_last_no	=	ack.present_data[10].no;
			
			count	=	10;
		}
		else
		{
			count	=	ack.Present_count;
		}
		
		for(int i=0; i<count; i++)
		{
			if (_present_list.ContainsKey(ack.present_data[i].no))
			{
				_present_list.Remove(ack.present_data[i].no);	//	무조껀 업데이트 한다.
			}
			
			_present_list.Add(ack.present_data[i].no, ack.present_data[i]);
		}
		
		UpdateLabel();
		_scroll_view.Init();
	}
	
	public	void	UpdateLabel()
	{
		// Shows the empty-mailbox text only when the list has no entries.
		_not_mail.gameObject.SetActive(_present_list.Count > 0 ? false : true);
	}
}
