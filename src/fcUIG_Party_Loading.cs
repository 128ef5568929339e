/*
 * Displays a waiting overlay while a party search runs, with a spinning bar and an elapsed timer.
 * Show records the search type and opens the overlay. Update ticks the timer once per second and,
 * for party helper searches, repeats the help request. The cancel button sends the cancel packet
 * that matches the stored type. Close tweens the overlay away and restores the title bar and sleep
 * settings that Show changed.
 */
using UnityEngine;
using System;

public class fcUIG_Party_Loading : fcUIGlobal
{
    const string _btn_cancel = "Btn_Cancel";

    UISprite _loading_bar;
    float _rotate_value = 0f;
    DateTime _update_time;
    /// <summary>
    /// Seconds gathered since the last timer tick; reset to zero at each tick, so any fraction
    /// above one second is dropped.
    /// </summary>
    double _update_time_sum = 0;
    /// <summary>
    /// Whole seconds shown on the timer since Show.
    /// </summary>
    int _delay_time;
    int _helper_req_time;
    fcE_Party_Loading_Type _type;
    protected fcUITween _ts = null;

    GameObject _go_base = null;

	public fcE_Party_Loading_Type p_type
	{
		get { return _type; }
	}

    public bool p_is_active
    {
        get { return _go_base.activeSelf; }
    }

    void Awake()
    {
        fcUIEventButton.EventClick(this.gameObject, _btn_cancel, fcE_SOUND_TYPE.Button);

        _ts = fcGameObject.FindComponent<fcUITween>(this.gameObject, "BG", ref _ts, true);
        fcGameObject.FindComponent<UISprite>(this.gameObject, "bar", ref _loading_bar, false);

        _go_base = fcGameObject.FindChild(this.gameObject, "Base");
        _go_base.SetActive(false);
    }

    /// <summary>
    /// While the overlay is open, the back key is consumed and does nothing, so the user has to
    /// cancel with the button.
    /// </summary>
    public override bool OnBack()
    {
        if (this.p_is_active)
        {
            return true;
        }
        return false;
    }

    public override void ChangeScene(fcE_UI_TYPE type, int part)
    {
        switch (type)
        {
            // Returning to the main UI closes an open overlay.
            case fcE_UI_TYPE.M_Main:
                {
                    if (this.p_is_active == true)
                    {
                        Close();
                    }
                }
                break;
        }
    }

    void Update()
    {
        if (this.p_is_active == false)
        {
            return;
        }

        // Measured with wall-clock time rather than frame delta, so the timer counts real seconds.
        TimeSpan ts = DateTime.Now - _update_time;
        _update_time = DateTime.Now;
        _update_time_sum += ts.TotalSeconds;

        if ( _update_time_sum >= 1d )
        {
			
			_delay_time++;
			
			
			// The counter runs 1, 2 up to 11; at 11 the help request is sent and the counter
			// restarts at 0, giving one request about every 11 seconds.
			if (_type == fcE_Party_Loading_Type.PartyHelper && fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.HelpParty) )
			{
				_helper_req_time++;
				if (_helper_req_time > 10)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.GetNeedsOfHelpRaidReq();
					_helper_req_time = 0;
				}
			}
			
			// Shows minutes and zero-padded seconds: 65 seconds gives "( 1 : 05 )" and 75 gives "(
			// 1 : 15 )".
			int sec = _delay_time % 60;
			string str = sec < 10 ? "( " + _delay_time / 60 + " : 0" + sec + " )" : "( " + _delay_time / 60 + " : " + sec + " )";

            fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Time_Label", str , false );
            _update_time_sum = 0d;
        }

        // Turns 200 degrees per second about the Z axis, scaled by the frame delta.
        _rotate_value = 200f * fcGlobalObject.p_GlobalObject.p_delta_time;
        _loading_bar.transform.Rotate(0F, 0F, _rotate_value);
    }

    public void Show( fcE_Party_Loading_Type type , bool master = true)
    {
        _type = type;
        _rotate_value = 0;
        _update_time_sum = 0;
        _delay_time = 0;
        _go_base.SetActive(true);
        // The cancel button is visible only when master is true.
        fcGameObject.FindChild(this.gameObject, _btn_cancel).SetActive(master);
		fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider( false );

        fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Contents_Label", "GT_Raid_System_Message_6", true );
        fcSingleton<fcUIManager>.Instance.SetUILabelButton( this.gameObject , _btn_cancel , "GT_ITEM_CANCEL" , true );

        if (_ts != null)
        {
            _ts.Forward(null);
        }

        // When the sleep option is on, the screen is kept awake except during raid searches; Close
        // restores the system setting under the same conditions.
        if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep)
        {
            if (_type != fcE_Party_Loading_Type.Raid)//레이드는 필요없음
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
        }
    }

    public void Close()
    {
        // The sleep setting is restored at once, while the title bar collider and the base object
        // wait for the reverse tween to finish.
        if (_ts != null)
        {
            _ts.Reverse(() =>
            {
				fcSingleton<fcUIManager>.Instance.p_titlebar.AssetCollider( true );
                _go_base.SetActive(false);
            });
        }
        if (fcSingleton<fcUserConfig>.Instance._option_info._game_quality_use_sleep)
        {
            if (_type != fcE_Party_Loading_Type.Raid)//레이드는 필요없음
            {
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
        }
    }

    void Event_Click(string strName)
    {
        if (strName == _btn_cancel)
		{
            RequstCancel();
        }
    }

    /// <summary>
    /// Sends the cancel request that matches the stored type, with party info searches using the
    /// raid cancel packet; the overlay stays open, since this does not call Close.
    /// </summary>
    public void RequstCancel()
	{
		switch( _type )
		{
		case fcE_Party_Loading_Type.Raid:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CancelFindingRaidPartyPlayersReq();
			break;
		case fcE_Party_Loading_Type.DeathMatch:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CancelFindingDeathMatchPartyPlayersReq();
			break;
        case fcE_Party_Loading_Type.PartyHelper:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.CancelHelpRaidReq();
			break;
        case fcE_Party_Loading_Type.PartyInfo:
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Party.Packet_CancelFindingRaidPartyPlayersReq();
            break;
		}
	}
}
