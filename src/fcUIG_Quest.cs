/*
 * Shows quest completion messages one at a time in a tweened popup, queuing any that arrive while
 * one is visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUIG_Quest : fcUIGlobal
{
	private fcUITween _tw;
	
	private float _tw_time = 1.5f;
	
	private System.DateTime _update_time = System.DateTime.Now;
	private double _update_time_sum;
	
	private bool _show;
	private Queue<string> _list = new Queue<string>();

	void Awake()
	{
		fcGameObject.FindComponent<fcUITween>(this.gameObject,"Popup_Window",ref _tw);
	}
	
	public override void ChangeScene(fcE_UI_TYPE type, int part)
	{
		
	}
	
	public override bool OnBack()
	{
		return false;
	}
	
	void Update()
	{
		if(_show)
		{
			// Wall-clock time from DateTime.Now is summed each frame; after 1.5 seconds the popup
			// tweens back, clears its label and shows the next queued message.
			System.TimeSpan time = System.DateTime.Now - _update_time;
			_update_time = System.DateTime.Now;
			this._update_time_sum += time.TotalSeconds;
			
			if(this._update_time_sum >= this._tw_time)
      		{
				_show = false;
				this._update_time_sum = 0;
				_tw.Reverse(delegate() {
					fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "CompletePopup_Label", string.Empty);
					
					if(_list.Count > 0)
					{
						CompletePopup(_list.Dequeue());
					}
				});
			}
		}
	}
	
	public void CompletePopup(string Contents)
	{
		if(_show)
		{
			_list.Enqueue(Contents);
		}
		else
		{
			// Empty messages are skipped and the next queued one is tried.
			if(Contents.Length <= 0)
			{
				if(_list.Count > 0)
				{
					CompletePopup(_list.Dequeue());
				}
				
				return;
			}
			
			_show = true;
			
			// Resets the clock so the first Update measures from the moment of display.
			_update_time = System.DateTime.Now;

			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "CompletePopup_Label", Contents);
			
			_tw.Forward(delegate() {
			});
		}
	}
}
