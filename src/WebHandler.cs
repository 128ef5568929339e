/*
 * Turns request failures into message boxes. ErrorCode picks a game-text message for a packet's
 * error code and subcode. ExceptionMessage shows an exception text, and confirming that box sets
 * up a reconnect message.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;


public class WebHandler
{
    public WebHandler()
    {
    }

	private string _show_message = string.Empty;

	protected virtual void ErrorCode( string packet_name, WebApiPacket packet, bool show_msg = true )
	{
		// For example, packet_name Login with Code 2 and Subcode 5 tries GT_Error_Login_2_5, then
		// GT_Error_Login. If the text is still empty it falls back to the bare name, giving
		// Login(2,5).
		var gt_error_key = "GT_Error_" + packet_name + "_" + packet.Error.Code + "_" + packet.Error.Subcode;
		if( fcSingleton<fcGameText>.Instance.IsHasText( gt_error_key ) == false )
		{
			gt_error_key = "GT_Error_" + packet_name;
		}
		
		string str_error = fcSingleton<fcGameText>.Instance.GetText( gt_error_key, true );
		if( str_error.Length <= 0 )
		{
			str_error = packet_name;
		}

		str_error += "(" + packet.Error.Code + "," + packet.Error.Subcode + ")";

		// When show_msg is false, the text is built but not shown.
		if( show_msg )
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( str_error );
		}
	}

	protected virtual void ExceptionMessage( string packet_name, string msg, bool show_msg = true )
	{
		string str_msg = "Exception - " + packet_name + " : " + msg;
		if( show_msg )
		{
			_show_message = str_msg;
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage( _show_message, fcE_MESSAGE_BOX_TYPE.OK, (fcE_MESSAGE_BOX_CONFIRM_TYPE bt) => 
			                                                            {
				_SetRecconectMessage();
			} );
		}
	}

	protected void _SetRecconectMessage()
	{		
		fcGameText.SetText("GT_NetError_NotConnect");
		fcGameText.Replace("({Value})", string.Empty);
		fcSingleton<fcNetManager>.Instance.SetReconnectMessage();
	}

}
