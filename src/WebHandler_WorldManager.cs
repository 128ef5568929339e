/*
 * Drives the server-selection flow against the server manager: it looks up the last world used,
 * fetches server groups, world states, the player's worlds, server time and maintenance status,
 * and acts on the replies. Each method builds one packet, attaches success and error handlers, and
 * sends it through WebApi. Replies update fcPlayerInfo, fcNetManager and the server-select UI, or
 * change scene. The constructor sets the static base address for WebApiValrelioServerManagerPacket
 * packets, so it must run after that address is known.
 */
using System;

public class WebHandler_WorldManager : WebHandler {
	public WebHandler_WorldManager()
	{
		WebApiValrelioServerManagerPacket.BaseUrlAddress = fcSingleton<fcPlayerInfo>.Instance.p_server_manager_base_address;
	}
	
	protected override void ErrorCode(string packet_name, WebApiPacket packet, bool show_msg = true)
	{
		string key = "GT_Error_" + packet_name + "_" + packet.Error.Code + "_" + packet.Error.Subcode;
		
		string msg = key + "\n(" + packet.Error.Code.ToString() + "," + packet.Error.Subcode.ToString() + ")";
		if (!show_msg) {
		} else {
			// The box's callback is GoLogin, which ignores the confirm type and switches to the
			// login scene; ExceptionMessage does the same.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage (msg, fcE_MESSAGE_BOX_TYPE.OK, GoLogin);
		}
	}

	protected override void ExceptionMessage(string packet_name, string msg, bool show_msg = true)
	{
		string str = "Exception - " + packet_name + " : " + msg;
		if (!show_msg) {
		} else {
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage (str, fcE_MESSAGE_BOX_TYPE.OK, GoLogin);
		}
	}

	private void GoLogin(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
	{
		fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.LoginScene);
	}

	/// <summary>
	/// Takes an int and sends it as a short, and errors are labelled SMGetLoadBalancers, so their
	/// text keys carry that name. On success the group list in fcNetManager is replaced, then
	/// either the open change window is refreshed or the scene switches to server selection.
	/// </summary>
	public void GetWorldList(int world_no)
	{
		SMGetServerGroupList req = new SMGetServerGroupList (1
		                                                     , (short)world_no);
		req.Responded += delegate(bool success) {
			fcSingleton<fcUIManager>.Instance.p_loading.Show(false, false);
			if (success) {
				// recive world lists
				fcSingleton<fcNetManager>.Instance.m_server_group_list.Clear();
				foreach(SMGetServerGroupList.GroupStatus status in req.Worlds)
				{
					fcSingleton<fcNetManager>.Instance.m_server_group_list.Add(status);
				}

				if(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAMESCENE_TYPE.SelectServerScene)
				{
					if(fcSingleton<fcUIManager>.Instance.p_server_select_ui != null && fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.p_is_active)
						fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.SetPart();
				}
				else
				{
					fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.SelectServerScene);
				}
			} else {
				// error
				ErrorCode ("SMGetLoadBalancers", req);
			}
		};
			
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetLoadBalancers", msg);
		};
			
		fcSingleton<WebApi>.Instance.Request (req, true);
	}

	public void GetLastConnectWorld()
	{
		SMGetServerLastConnection req = new SMGetServerLastConnection (1
		                                                               , fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no);
		req.Responded += delegate(bool success) {
			// A world number of 0 or below means there is no last connection. Then, as on any
			// failure, the stored world is cleared and the server-select scene opens without an
			// error box.
			if (success && req.WorldNo > 0) {
				fcSingleton<fcPlayerInfo>.Instance.p_world_no = req.WorldNo;
				fcSingleton<fcPlayerInfo>.Instance.p_world_name = req.WorldName;
				fcSingleton<fcPlayerInfo>.Instance.p_group_name = req.GroupName;
				GetWorld(req.WorldNo);
			} else {
				fcSingleton<fcPlayerInfo>.Instance.p_world_no = 0;
				fcSingleton<fcPlayerInfo>.Instance.p_world_name = string.Empty;
				fcSingleton<fcPlayerInfo>.Instance.p_group_name = string.Empty;
				fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAMESCENE_TYPE.SelectServerScene);
			}
		};
			
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetLastConnection", msg);
		};
			
		fcSingleton<WebApi>.Instance.Request (req, true);
	}

	public void GetWorld(short world_server_no)
	{
		SMGetServerInfo req = new SMGetServerInfo (1, world_server_no);
		req.Responded += delegate(bool success) {
			if (success) {
				fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_ip = req.HostName;
				fcSingleton<fcPlayerInfo>.Instance.p_loadbalance_port = req.HostPort;
				// Connects only when the world is ready and not in maintenance; otherwise the
				// world list is requested again so another can be chosen.
				if(req.Ready && !req.Maintenance)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Loadbalance.ConnectLoadbalance(req.WorldNo);
				}
				else
				{
					// Which overload runs depends on the declared type of p_world_no: a short
					// picks the world-state list below, and an int picks the server-group list
					// above.
					GetWorldList(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
				}
			} else {
				// error
				ErrorCode("SMGetLoadBalancer", req);
				GetWorldList(fcSingleton<fcPlayerInfo>.Instance.p_world_no);
			}
		};

		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetLoadBalancer", msg);
		};

		fcSingleton<WebApi>.Instance.Request (req, true);
	}

	public void GetWorldList(short world_server_no)
	{
		SMGetWorldServerStateList req = new SMGetWorldServerStateList (1, world_server_no);
		req.Responded += delegate(bool success) {
			if (success) {
				// When no server-select UI or change window exists, the reply is dropped.
				if(fcSingleton<fcUIManager>.Instance.p_server_select_ui != null && fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window != null)
				{
					fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_change_window.SetWorldItem(req.Worlds);
				}
			} else {
				// error
				ErrorCode("SMGetWorldServerStateList", req);
			}
		};
			
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetWorldServerStateList", msg);
		};
			
		fcSingleton<WebApi>.Instance.Request (req, true);
	}
	
	public void GetWorldCharacterList()
	{
		SMGetPlayerWorldList req = new SMGetPlayerWorldList (1
		                                               , fcSingleton<fcPlayerInfo>.Instance.p_base_info.m_account_no);
		req.Responded += delegate(bool success) {
			if (success) {
				// There is no null check here, so this must only be called while the server-select
				// UI exists.
				fcSingleton<fcUIManager>.Instance.p_server_select_ui.p_searchserver_window.CreateList(req.player_world_status);
			} else {
				// error
				ErrorCode("SMGetPlayerWorldList", req);
			}
		};
			
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetPlayerWorldList", msg);
		};
			
		fcSingleton<WebApi>.Instance.Request (req, true);
	}

	/// <summary>
	/// Chains two requests: the time offset is stored first, then whole-world maintenance is
	/// queried and its progress flag and end time are passed to call_back if one was given.
	/// </summary>
	public void GetTimeServerManager(Callback_Maintenance call_back = null)
	{
		SMGetTime req = new SMGetTime ();
		req.Responded += delegate(bool success) {
			if (success) {
				fcSingleton<fcPlayerInfo>.Instance.p_server_manager_utc = req.Offset;
				SMGetWholeWorldMaintenance whole_req = new SMGetWholeWorldMaintenance(1);
				whole_req.Responded += delegate(bool whole_success) {
					if(whole_success)
					{
						if(call_back != null)call_back(whole_req.Progress, whole_req.EndTime);
					}
					else
					{
						ErrorCode("SMGetWholeWorldMaintenance", whole_req);
					}
				};
				whole_req.ExceptionOccurred += delegate(string msg) {
					ExceptionMessage("SMGetWholeWorldMaintenance", msg);
				};
				
				fcSingleton<WebApi>.Instance.Request(whole_req);
			} else {
				// error
				ErrorCode("SMGetTime", req);
			}
		};
		
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetTime", msg);
		};
		
		fcSingleton<WebApi>.Instance.Request (req);
	}

	public void GetWorldMaintenance(int world_no, Callback_Maintenance call_back = null)
	{
		SMGetWorldMaintenance req = new SMGetWorldMaintenance (1, (short)world_no);
		req.Responded += delegate(bool success) {
			if (success) {
				if(call_back != null)call_back(req.Progress, req.EndTime);
			} else {
				// error
				ErrorCode("SMGetWorldMaintenance", req, world_no == 0 ? false : true);
			}
		};
		
		req.ExceptionOccurred += delegate(string msg) {
			ExceptionMessage("SMGetWorldMaintenance", msg, world_no == 0 ? false : true);
		};
		
		fcSingleton<WebApi>.Instance.Request (req);
	}

	public delegate void Callback_Maintenance(bool process, DateTime end_time);
	/// <summary>
	/// Server time is UTC now shifted by the stored offset in seconds, and the span left until
	/// end_time is re-based on local time. With 26 hours 30 minutes left, Days is 1 and Hours is 2,
	/// so {Hour} becomes 26 and {Minute} becomes 30; seconds are dropped.
	/// </summary>
	public void ShowMaintenanceMessage(DateTime end_time)
	{
		if(fcSingleton<fcUIManager>.Instance.p_message_box == null)
			return;
		string msg = fcSingleton<fcGameText>.Instance.GetText("GT_Maintenance", true);
		DateTime now = DateTime.UtcNow.AddSeconds(fcSingleton<fcPlayerInfo>.Instance.p_server_manager_utc);
		DateTime dt = System.DateTime.Now.AddSeconds((end_time - now).TotalSeconds);
		TimeSpan ts = dt - System.DateTime.Now;
		msg = msg.Replace("{Hour}", (ts.Hours + (24 * ts.Days)).ToString());
		msg = msg.Replace("{Minute}",(ts.Minutes).ToString());
		
		fcE_MESSAGE_BOX_TYPE type = fcE_MESSAGE_BOX_TYPE.OK;
		fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage (msg, type, delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE confirm_type) {
			// Quits only on YES outside the server-select scene, so on that screen the box just
			// closes.
			if(confirm_type == fcE_MESSAGE_BOX_CONFIRM_TYPE.YES && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.SelectServerScene)
				UnityEngine.Application.Quit();
		});
	}
}
