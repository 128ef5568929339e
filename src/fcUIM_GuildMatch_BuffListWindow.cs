/*
 * Shows the guild match buff table. Awake fills the scroll list once, Show activates the window
 * and plays its open tween, and Close deactivates it after the reverse tween. The object is not
 * destroyed, so the list built in Awake is reused.
 */
using System;
using UnityEngine;

public class fcUIM_GuildMatch_BuffListWindow : MonoBehaviour
{
	private const string 
		_btn_back		 = "Btn_back",
		_back_bg         = "BlackBG";

	private fcUIM_GuildMatch_BuffList_Scrollview _scr;
	protected fcUITween _ts;

	private void Awake()
	{
		fcGameObject.FindComponent(gameObject, "ScrollView", out _scr);  
		_ts = fcGameObject.FindComponent(gameObject, "BG", out _ts,true);  

		fcUIEventButton.EventClick(gameObject, _btn_back, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _back_bg, fcE_SOUND_TYPE.Button);
		// The list is built only here, so buff data that changes later is not shown until the
		// object is created again.
		_scr.Create();
	}

	private void Event_Click(string strName)
	{
		if(strName == _btn_back || _back_bg == strName)
		{
			Close();
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);

		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Title_Label", "GT_GuildMatch_BuffInfo", true);

		if(_ts != null)
		{
			_ts.Forward(null);
		}
	}
	
	/// <summary>
	/// Only deactivates the window, so a later Show can reopen it.
	/// </summary>
	public void Close()
	{
		_ts.Reverse(delegate{
			gameObject.SetActive(false);
		});
	}
}
