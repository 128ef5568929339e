/*
 * Sends relay-server requests and shows their failures in a message box. The constructor sets the
 * static base address of WebApiValrelioRelay packets from player info, so it must run after that
 * address is known. GetRelayGetTime stores the relay clock offset and then asks for the current
 * world's upcoming events.
 */
using UnityEngine;
using System;

public class WebHandler_Relay : WebHandler {
	public WebHandler_Relay()
	{
		WebApiValrelioRelay.BaseUrlAddress = fcSingleton<fcPlayerInfo>.Instance.p_relay_base_address;
	}
	protected override void ErrorCode(string packet_name, WebApiPacket packet, bool show_msg = true)
	{
		// For packet GetRelayGetTime with code 3 and subcode 1 this gives
		// GT_Error_GetRelayGetTime_3_1, shown as it is and followed by a line with (3,1).
		string key = "GT_Error_" + packet_name + "_" + packet.Error.Code + "_" + packet.Error.Subcode;

		string msg = key + "\n(" + packet.Error.Code.ToString() + "," + packet.Error.Subcode.ToString() + ")";
		if (!show_msg) {
		} else {
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage (msg, fcE_MESSAGE_BOX_TYPE.OK);
		}
	}

	protected override void ExceptionMessage(string packet_name, string msg, bool show_msg = true)
	{
		string str = "Exception - " + packet_name + " : " + msg;
		if (!show_msg) {
		} else {
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage (str, fcE_MESSAGE_BOX_TYPE.OK, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE bt) {
				_SetRecconectMessage(); 
			});
		}
	}
	
	public void GetRelayGetTime() {
		RelayGetTime req = new RelayGetTime ();
		req.Responded += delegate(bool success) {
			if (success) {
				fcSingleton<fcPlayerInfo>.Instance.p_relay_server_utc = req.Offset;

				fcSingleton<fcNetManager>.Instance.m_WebApiValrelioEvent.GetEventsComing(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
			} else {
				// error
				ErrorCode ("GetRelayGetTime", req);
			}
		};
		
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("GetRelayGetTime", msg);
		};
		
		fcSingleton<WebApi>.Instance.Request (req);
	}
}
