/*
 * Nickname creation screen that validates the typed name, asks for confirmation and sends the
 * create-player request with the nickname and an optional recommender name. Texts are built in
 * fcGameText's shared temp text, so each SetText or Replace result is read through p_temp_text
 * before the next one starts. Back ends the game session, closes the connection and requests the
 * world list again.
 */
using UnityEngine;

public class fcUIM_NickName : fcUIScene
{
	const string	_create	=	"CreateButton";
	const string	_back	=	"BTN_Back";
	
	UIInput	_nick_name;
	UIInput	_recommand_name;
	
	void	Awake()
	{
		fcUIEventButton.EventClick(this.gameObject, _create, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _back, fcE_SOUND_TYPE.Button);
		
		fcGameObject.FindComponent<UIInput>(this.gameObject, "InputNickName", ref _nick_name, false);
		fcGameObject.FindComponent<UIInput>(this.gameObject, "InputRecommandName", ref _recommand_name, false);
		
		// The input limit matches the 12-character check in Event_Click.
		_nick_name.characterLimit = 12;
		
		ResetUILabel();
	}

    public override void _ChangeScene(int iPartType)
    {
		fcSingleton<fcUIManager>.Instance.p_chat.ShowChatButton(false);
    }
    public override void _CloseScene()
    {
    }

	public	void	ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(	this.gameObject, "SelectTitle"	,	"GT_CreateNickName"		,	true	);
		fcSingleton<fcUIManager>.Instance.SetUILabel(	this.gameObject, "Title"		,	"GT_CreateNickName"		,	true	);
		fcSingleton<fcUIManager>.Instance.SetUILabel(	this.gameObject, "NickNameLabel",	"GT_NickName"			,	true	);
		fcSingleton<fcUIManager>.Instance.SetUILabel(	this.gameObject, "RecommandNameLabel",	"GT_RecommandName"	,	true	);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(	this.gameObject, _create,	"GT_Create"			,	true	);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(	this.gameObject	,	"ServerName", "Label"			,	fcSingleton<fcPlayerInfo>.Instance.p_server_name	,	false	);

		// Fills "{n}" in the recommend-reward text with the configured carat amount.
		fcGameText.Replace("GT_Recommand_Reward", "{n}", fcSingleton<fcDataManager>.Instance._other_data._recommand_reward_carat.ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(	this.gameObject, "DescLabel"	,	fcGameText.p_temp_text,	false	);
	}
	
	/// <summary>
	/// The back key is handled like the back button and reported as consumed.
	/// </summary>
	public override bool OnBack()
	{
		Event_Click(_back);
		return	true;
	}
	
	void	Event_Click(string	name)
	{
		if(_create == name)
		{
			// Checks run in order: longer than 12, shorter than 2, then the name filter. The first
			// failure shows a message and stops; a 1-character name fails the second check.
			if (_nick_name.value.Length > 12)
			{
				fcGameText.SetText("GT_Name_System_Message_01");
				fcGameText.Replace("{Value}", 12.ToString());
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
				return;
			}
			
			if (_nick_name.value.Length < 2)
			{
				fcGameText.SetText("GT_Name_System_Message_02");
				fcGameText.Replace("{Value}", 2.ToString());
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
				return;
			}
			
			if (fcSingleton<fcGameText>.Instance.IsFilterName(_nick_name.value))
			{
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessageFromGameText("GT_Filtered_Name", fcE_MESSAGE_BOX_TYPE.OK, null);
				return;
			}

			// An empty recommender name goes through CheckRecommand, which confirms with the plain
			// text.
			if (_recommand_name.value.Length == 0)
				CheckRecommand();
			else
				ConfirmCreate(_recommand_name.value);
		}
		else if(_back == name) {
			fcSingleton<fcGameManager>.Instance.GameEnd();

			fcSingleton<fcNetManager>.Instance.NetClose(0);
			fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
		}
	}

	void	CheckRecommand()
	{
		ConfirmCreate(string.Empty);
	}

	void	ConfirmCreate(string	recommand)
	{
		if (recommand.Length == 0)
		{
			// Without a recommender, only "{n}" is filled.
			fcGameText.Replace("GT_Create_NickName_Confirm", "{n}", _nick_name.value);
		}
		else
		{
			// With a recommender, "{r}" is replaced in the same temp text after "{n}".
			fcGameText.Replace("GT_Create_NickName_Recommand_Confirm", "{n}", _nick_name.value);
			fcGameText.Replace("{r}", recommand);
		}

		// On OK the request reads both inputs again, so it sends their values at that moment.
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(	fcGameText.p_temp_text,
																		fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
																		(type) => { if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_CreatePlayerReq(_nick_name.value, _recommand_name.value);} );
	}
}
