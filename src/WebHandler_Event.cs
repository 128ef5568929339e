public class WebHandler_Event : WebHandler
{
    public WebHandler_Event()
    {
        WebApiValrelioEvent.BaseUrlAddress = fcSingleton<fcPlayerInfo>.Instance.p_event_base_address;
    }

    protected override void ErrorCode(string packet_name, WebApiPacket packet, bool show_msg = true)
    {
        string temp = "GT_Error_" + packet_name + "_" + packet.Error.Code + "_" + packet.Error.Subcode;
        temp += "\n(" + packet.Error.Code + "," + packet.Error.Subcode + ")";

        if (show_msg)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(temp);
        }
#if _LOG_
		else
		{
			fcDebug.Log("WebApi/Event - " + packet_name+ " ERROR : " + packet.Error.Code + " / " + packet.Error.Subcode) ;
		}
#endif
    }

    protected override void ExceptionMessage(string packet_name, string msg, bool show_msg = true)
    {
        string temp = "Exception - " + packet_name + " : " + msg;

        if (show_msg)
        {
            fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(temp, fcE_MESSAGE_BOX_TYPE.OK, (fcE_MESSAGE_BOX_CONFIRM_TYPE bt) =>
            {
                _SetRecconectMessage();
            });
        }
#if _LOG_
		else
		{
			fcDebug.Log("WebApi/Event - Exception - " + packet_name+ " : " + msg) ;
		}
#endif
    }

	public void GetEventsComing(int world_no)
	{
		RelayGetEventsComing req = new RelayGetEventsComing((short)world_no);
        req.Responded += delegate (bool success)
		{
		    if (success)
            {
				fcSingleton<fcEventManager>.Instance.SetEventWindowUI(req.Events);
            }
            else
            {
				ErrorCode("GetEventsComing", req);
            }

		};

        req.ExceptionOccurred += delegate (string msg)
		{
			ExceptionMessage("GetEventsComing", msg);
		};
		
		fcSingleton<WebApi>.Instance.Request(req, false);
	}
}
