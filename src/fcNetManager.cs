/*
 * Owns the game and community connections and drives them once per frame from Update. Each frame
 * it sends keep-alives, dispatches received messages, times out sends that show a loading
 * indicator and checks for disconnects. The clients record failures in m_iErrorStep.
 * _CheckNetError reads and clears that value, closes the community link, resets message and UI
 * state, and shows a message or a reconnect prompt chosen by the current scene. Handlers added
 * through AddHandler form the static list that FindPaketMessage searches to turn a received packet
 * type into a message object. Static helpers copy fixed-length char buffers and XOR them.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

//=========================================================================
public class fcNetManager : fcSingleton<fcNetManager>
{
	//---------------------------------------------
	public static List<fcPacketHandler> m_HandlerList = new List<fcPacketHandler>();

	public fcNetClient _net_client = new fcNetClient( fcE_NET_TYPE.Game );
	public fcNetClient _net_client_chat = new fcNetClient( fcE_NET_TYPE.Community );

	/// <summary>
	/// Cleared by NetClose; otherwise it changes only through p_is_move_to_server.
	/// </summary>
	private bool _is_move_to_server = false;
	/// <summary>
	/// Accumulates frame time while the game client is connected and keeps its value across
	/// disconnects.
	/// </summary>
	private float _fSendKeepAliveTime = 0;

	//--------------------------------------------------
	public WebHandler_Auth m_WebHandler_Auth = new WebHandler_Auth();
	public WebHandler_WorldManager m_WebHandler_WorldManager = new WebHandler_WorldManager();
	public WebHandler_Event m_WebApiValrelioEvent = new WebHandler_Event();
	public WebHandler_Board m_WebHandler_Board = new WebHandler_Board();
	public WebHandler_Relay m_WebHandler_Relay = new WebHandler_Relay();
	//---------------------------------------------------
	public fcPacketHandler_Admin m_packetHandler_Admin = new fcPacketHandler_Admin();
	public fcPacketHandler_AngelStone m_packetHandler_AngelStone = new fcPacketHandler_AngelStone();
	public fcPacketHandler_Battle m_PacketHandler_Battle = new fcPacketHandler_Battle();
	public fcPacketHandler_Hero m_PacketHandler_Hero = new fcPacketHandler_Hero();
	public fcPacketHandler_System m_PacketHandler_System = new fcPacketHandler_System();
	public fcPacketHandler_Auth m_packetHandler_Auth = new fcPacketHandler_Auth();
	public fcPacketHandler_Loadbalance m_packetHandler_Loadbalance = new fcPacketHandler_Loadbalance();
	public fcPacketHandler_Item m_packetHandler_Item = new fcPacketHandler_Item();
	public fcPacketHandler_Community m_packetHandler_Community = new fcPacketHandler_Community();
	public fcPacketHandler_Player m_packetHandler_Player = new fcPacketHandler_Player();
	public fcPacketHandler_Shop m_packetHandler_Shop = new fcPacketHandler_Shop();
	public fcPacketHandler_Guild m_packetHandler_Guild = new fcPacketHandler_Guild();
	public fcPacketHandler_Party m_packetHandler_Party = new fcPacketHandler_Party();
	public fcPacketHandler_WorldBoss m_packetHandler_WorldBoss = new fcPacketHandler_WorldBoss();
	public fcPacketHandler_Event m_packetHandler_Event = new fcPacketHandler_Event();
	public fcPacketHandler_Trainingzone m_PacketHandler_Trainingzone = new fcPacketHandler_Trainingzone();
	public fcPacketHandler_GuildMatch m_packetHandler_GuildMatch = new fcPacketHandler_GuildMatch();
	public fcPacketHandler_RankingMatch m_packetHandler_RankingMatch = new fcPacketHandler_RankingMatch();
	public fcPacketHandler_Trade m_packetHandler_Trade = new fcPacketHandler_Trade();
	//--------------------------------------------------
	public List<SMGetServerGroupList.GroupStatus> m_server_group_list = new List<SMGetServerGroupList.GroupStatus>();

	//===========================================================================
	//===========================================================================
	public int p_error_step
	{
		get { return _net_client.m_iErrorStep; }
	}

	public int p_error_step_chat
	{
		get { return _net_client_chat.m_iErrorStep; }
	}

	public bool p_is_move_to_server
	{
		get { return _is_move_to_server; }
		set { _is_move_to_server = value; }
	}

    //===========================================================================
    public static void AddHandler(fcPacketHandler handler)
	{
		// Duplicates are not filtered, so a handler added twice is asked twice.
		m_HandlerList.Add(handler);
	}

	//===========================================================================
	public bool Connect( string strIP, int iPort )
	{
		// Open returns false only when the lookup cannot be started or resolves no address; a
		// refused connect is reported later through the error step.
		if( !_net_client.Open( strIP, iPort) )
		{
			// Closing through the manager also clears the move flag and the send-time check.
			NetClose( (int)fcE_TRACE_TYPE.CONNECT_NOT_CONNECT_TO_HOST );
			return false;
		}
		return true;
	}

	//===========================================================================
	public bool Connect_chat( string strIP, int iPort )
	{
		if ( !_net_client_chat.Open( strIP, iPort ) )
		{
			// Only the community client is closed, and game state is left alone.
			_net_client_chat.NetClose( (int)fcE_TRACE_TYPE.CONNECT_NOT_CONNECT_TO_HOST );
			return false;
		}
		return true;
	}

	//===========================================================================
	//===========================================================================
	public void Update()
	{
		if (_net_client.p_IsConnected)
		{
			_fSendKeepAliveTime += fcGlobalObject.p_GlobalObject.p_delta_time;
			// With 0.02 s frames, a keep-alive goes out every 250 updates.
			if (_fSendKeepAliveTime >= 5.0f)
			{
				_fSendKeepAliveTime = 0.0f;
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_KeepAliveReq();
			}
		}

		// Dispatch returns true when messages arrived or when the client is closed, and either
		// result ends a pending send-time check.
		bool receive_ok = _net_client.Dispatch();
		if( _is_check_send_time )
		{
			if ( receive_ok )
			{
				_is_check_send_time = false;
			}
			else
			{
				// This countdown uses Unity frame time, while the keep-alive uses the global delta
				// time.
				_check_send_time -= UnityEngine.Time.deltaTime;
				if ( _check_send_time <= 0 )
				{
					NetClose( (int)fcE_TRACE_TYPE.SENDPACKET_TIME_OUT );
				}
			}
		}
		// The community client's result plays no part in the send-time check.
		_net_client_chat.Dispatch();

		_CheckNetError();
	}

	public void ResetCheckSendTime()
	{
		_is_check_send_time = false;
		_check_send_time = 0;
	}

	//===========================================================================
	public void NetClose( int iErrorStep = 0 )
	{
		_is_move_to_server = false;
		ResetCheckSendTime();
		_net_client.NetClose( iErrorStep );
	}
	//===========================================================================
	public void NetClose_chat( int iErrorStep = 0 )
	{
		_net_client_chat.NetClose( iErrorStep );
	}

	//===========================================================================
	public bool IsConnected()
	{
		return _net_client.p_IsConnected;
	}
	//===========================================================================
	public bool IsConnected_chat()
	{
		return _net_client_chat.p_IsConnected;
	}

	//===========================================================================
	public void Send( byte[] packet_data, bool indicator = false, float update_time = 10 )
	{
		if ( indicator )
		{
			fcSingleton<fcUIManager>.Instance.p_loading.Show(true, true, update_time);
			// Called without a time, so a new check lasts 5 seconds; update_time goes only to the
			// loading indicator.
			SetCheckSendTime();
		}

		_net_client.Send( packet_data );
	}

	private bool _is_check_send_time = false;
	private float _check_send_time = 0;
	public void SetCheckSendTime( float check_time = 0 )
	{
		// A nonzero time always replaces the countdown, even when the client is not connected or a
		// check is already running.
		if( check_time != 0.0f )
		{
			_check_send_time = check_time;
		}

		if (_net_client.p_IsConnected)
		{
			if (_is_check_send_time == false )
			{
				_is_check_send_time = true;

				// With the default zero, a fresh check starts at 5 seconds, and a check already
				// running keeps its remaining time. SetCheckSendTime() while idle and connected
				// gives 5; SetCheckSendTime(3) during a check sets 3 and leaves the flag on.
				if ( check_time == 0.0f )
				{
					_check_send_time = 5;
				}
			}
		}
	}

	//===========================================================================
	public void Send_chat( byte[] packet_data)
	{
		_net_client_chat.Send(packet_data);
	}

	//===========================================================================
	private void _CheckNetError()
	{
		// Handling is suppressed while the battle result screen or the main menu UI is up.
		// m_iErrorStep stays set, so the error is handled on the first update after the UI
		// changes.
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.BattleResult ||
			fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene && fcSingleton<fcUIManager>.Instance.m_iCurUIType == (int)fcE_UI_TYPE.M_Main )
		{
			return;
		}

		if (_net_client.m_iErrorStep > 0)
		{
			int error_code = _net_client.m_iErrorStep;
			// Cleared before handling, so each failure is reported once.
			_net_client.m_iErrorStep = 0;
			NetClose_chat();

			// The role event is sent only when an established connection dropped, and only once
			// per drop.
			if (_net_client._first_disconnect)
			{
				_net_client._first_disconnect = false;

				if (fcJalvetixSDK.p_instance)
				{
					fcJalvetixSDK.SetGameRole_JalvetixSDK(
						(int)SMRoleEvent.EndMonent,
						fcSingleton<fcPlayerInfo>.Instance.p_auth_credentials,
						fcSingleton<fcPlayerInfo>.Instance.p_name,
						fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level,
						fcSingleton<fcPlayerInfo>.Instance.p_world_no,
						fcSingleton<fcPlayerInfo>.Instance.p_server_name,
						fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_carat,
						fcSingleton<fcPlayerInfo>.Instance.p_guild_info._guild_name,
						fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip,
						fcSingleton<fcPlayerInfo>.Instance._create_hero_time,
						-1
					);
				}
			}

			fcSingleton<fcGameMessageManager>.Instance.Clear();
			fcSingleton<fcUIManager>.Instance.NetClose();

			if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
			{
				fcSingleton<fcBattleManager>.Instance.SetAIWaitAllCharacter();
			}

			// Connect failures and maintenance mode use the not-connected text, and every other
			// code uses the disconnected text; both have {Value} replaced by the numeric code.
			if ( error_code == (int)fcE_TRACE_TYPE.CONNECTCALLBACK_NOT_CONNECTED || error_code == (int)fcE_TRACE_TYPE.SYSTEM_MAINTENANCE_MODE )
            {
				fcGameText.SetText("GT_NetError_NotConnect");
			}
			else
            {
				fcGameText.SetText("GT_NetError_DisConnect");
			}
			fcGameText.Replace("{Value}", error_code.ToString());

			// Scenes other than the four tested here get no message.
			if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.SelectServerScene)
			{
				((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage( fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
			}
			else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.MainScene ||
				fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene )
			{
				SetReconnectMessage();
			}
			else if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.LoginScene)
			{
				// With a known world number, the world list request is sent instead of a message
				// box.
				if (fcSingleton<fcPlayerInfo>.Instance.p_world_no > 0)
				{
					fcSingleton<fcNetManager>.Instance.m_WebHandler_WorldManager.GetWorldList(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
				}
				else
				{
					((fcUIG_BoxBase)fcSingleton<fcUIManager>.Instance.p_message_box).ShowMessage(fcGameText.p_temp_text, fcE_MESSAGE_BOX_TYPE.OK, null);
				}
			}
		}
	}

	//===========================================================================
	private void _ReconnectGame( fcE_MESSAGE_BOX_CONFIRM_TYPE confirm )
	{
		if ( confirm == fcE_MESSAGE_BOX_CONFIRM_TYPE.CONFIRM )
		{
			if ( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.BattleScene)
			{
				// 다시 연결하면 다시 불러오기 하지 않음.
				fcSingleton<fcGameManager>.Instance._not_remove_resource = true;
			}
            // Confirming starts the reconnect through an account block check; cancelling quits the
            // game.
            fcSingleton<fcNetManager>.Instance.m_WebHandler_Auth.CheckBlockAccount(true);
		}
		else
		{
			fcSingleton<fcGameManager>.Instance.Quit();
		}
	}

	//===========================================================================
	public void SetReconnectMessage()
	{
		// Skips the prompt if the game connection came back in the meantime.
		if (_net_client.p_IsConnected)
		{
			return;
		}
		// Appends the reconnect line to the error text already built in the shared temp text.
		fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_NetError_ReConnect", true));

		fcE_MESSAGE_BOX_TYPE type = fcE_MESSAGE_BOX_TYPE.OK_CANCEL;
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( fcGameText.p_temp_text, type, _ReconnectGame);
	}

	//===========================================================================
	public static fcGameMessage FindPaketMessage(fcPacketType eType)
	{
		fcGameMessage msg = null;

		foreach(fcPacketHandler handler in m_HandlerList)
		{
			msg = handler.FindPaketMessage(eType);
			if(msg != null)
			{
				return msg;
			}
		}
		// Returns null when no handler knows the type.
		return msg;
	}

	//===========================================================================
	//===========================================================================
	public static void EncodeString( ref char[] strText, string text, int iLenth)
	{
		// Pads the text with '\0' to iLenth+1, so short text fills the rest. Only the first iLenth
		// chars, bounded by strText.Length, are XORed with 35; "ab" with iLenth 4 writes 'a'^35
		// and 'b'^35, then (char)35 twice.
		char[] text_array = text.PadRight(iLenth+1, '\0').ToCharArray();

		for ( int i = 0; i < iLenth && i < strText.Length; ++i )
		{
			strText[i] = (char)( text_array[i] ^ 35);
		}
	}

	//===========================================================================
	public static void EncodeString( ref char[] strText, char[] text, int iLenth)
	{
		// There is no padding or bounds check here: both arrays must hold at least iLenth chars,
		// or an IndexOutOfRangeException is thrown.
		for ( int i = 0; i < iLenth; ++i )
		{
			strText[i] = (char)( text[i] ^ 35);
		}
	}

	//===========================================================================
	public static void ConvertString( ref char[] strText, string text, int iLenth)
	{
		// Copies exactly iLenth chars, truncating longer text and padding shorter text with '\0';
		// strText must hold at least iLenth chars.
		char[] text_array = text.PadRight(iLenth+1, '\0').ToCharArray();

		for ( int i = 0; i < iLenth; ++i )
		{
			strText[i] = text_array[i];
		}
	}

	//===========================================================================
	public static string ConvertString(char[] strString)
	{
		string source = new string(strString);
		// Returns the text before the first '\0'. With no '\0', or one at index 0, the result is
		// empty; {'h','i','\0'} gives "hi", and {'h','i'} gives "".
		if (source.IndexOf('\0') > 0)
			return source.Substring(0, source.IndexOf('\0'));
		else
			return string.Empty;
	}
}

//===============================================
public class fcPathCheckType
{
	public const int NONE = 0;
	public const int AGENT = 1;
	public const int OBSTACLE = 2;
}
