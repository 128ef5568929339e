/*
 * Runs the friend-point draw popup, from the draw screen to the reward screen. SetData opens the
 * draw screen with the player's BuddyPoint count, and shows "Rock" when that count is below the
 * draw cost. The draw button, or OnClick_Gamble, sends a reward request at most once every two
 * seconds. ShowEffect then takes the result, plays the machine effect and, two seconds later, runs
 * _SetData to show the reward. _effect is live only between ShowEffect and _SetData, and
 * Event_Click refuses to close the window during that time.
 */
using System;
using UnityEngine;

public class fcUIM_Friend_RewardWindow : MonoBehaviour
{
	/// <summary>
	/// Child object names. Awake registers clicks on them and Event_Click compares against them, so
	/// a renamed prefab child must be renamed here too.
	/// </summary>
	private const string 

	_btn_exit		   = "Btn_Exit",
		_btn_use_point	   = "Btn_UsePoint",
		_bg                = "FullBG",
		_tip			   = "Btn_Tip";

	private fcEffectObject	 _effect;
	private Vector3			 _icon_pos;
	private int 			 _vip;
	private int				 _point;
	private UITexture		 _icon_tex;
	private fcItemInfo		 _item_type_info;
	/// <summary>
	/// Holds the last result passed to ShowEffect. _SetData reads its type, value and count.
	/// </summary>
	private fcRewardData	_reward_data = new fcRewardData(fcE_REWARD_TYPE.None,0,0 );

	protected fcUITween _ts;
	private fcEffectObject _eo;
	/// <summary>
	/// Starts at DateTime's default minimum, so the first draw click always passes the two-second
	/// check.
	/// </summary>
	private DateTime _check_time;
	private GameObject _go_machine;

	private void Awake()
	{
		fcUIEventButton.EventClick(gameObject, _btn_use_point, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_exit, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _tip, fcE_SOUND_TYPE.Button);

		fcGameObject.FindComponent(gameObject, "Icon", out _icon_tex);
		// Hidden at start. SetData and _SetData later set it from the point count.
		fcGameObject.FindChild(gameObject, "Rock").SetActive(false);

		_go_machine = fcGameObject.FindChild(gameObject, "Machine");
		_ts = fcGameObject.FindComponent(gameObject, "Ani", out _ts,true);
	}

	private void Event_Click(string strName)
	{
		// The exit button and the background both close the window. Closing waits until the open
		// tween has ended and no draw effect is running.
		if(strName == _btn_exit || _bg == strName)
		{
			if(!_ts.p_is_end)
				return;

			if(_effect != null)
				return;

			Close();
		}
		else if(strName == _btn_use_point)
		{
			// Removes the previous reward popup effect before a new draw, so effects do not pile
			// up.
			if(_eo != null)
			{
				Destroy(_eo.gameObject);
				_eo = null;
			}

			// _check_time changes only when a request is sent. For clicks at 0 s, 1.5 s and 2.5 s,
			// the first and third send a request and the second is dropped.
			if((DateTime.Now.Subtract(_check_time)).TotalSeconds > 2d)
			{
				_check_time = DateTime.Now;
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_BuddyRewardReq();
			}
		}
		else if(strName == _tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_FriendWindow"), string.Empty);
		}
	}

	public void OnClick_Gamble()
	{
		Event_Click(_btn_use_point);
	}

	/// <summary>
	/// Resets the window to the draw screen and reads the current BuddyPoint count. With a cost of
	/// 200 and 150 points, "Rock" is shown.
	/// </summary>
	public void SetData()
	{
		if(_ts != null)
		{
			_ts.Forward(null);
		}

		fcGameObject.FindChild(gameObject, "RewardWindow").SetActive(true);
		fcGameObject.FindChild(gameObject, "GetRewardWindow").SetActive(false);

		_point = fcSingleton<fcPlayerInfo>.Instance.FindItemCount(fcE_ITEM_GAMEPOINT_TYPE.BuddyPoint);

		if(_point >= fcSingleton<fcDataManager>.Instance._other_data._friend_gamble_point)
			fcGameObject.FindChild(gameObject, "Rock").SetActive(false);
		else
			fcGameObject.FindChild(gameObject, "Rock").SetActive(true);

		_go_machine.SetActive (true);
		// Saves the machine's resting position so _SetData can put it back after ShowEffect moves
		// it to the origin at 1.5 scale.
		_icon_pos = _go_machine.transform.localPosition;

		_SetLabel();
	}

	/// <summary>
	/// Runs from the two-second timer that ShowEffect starts. It clears the draw effect, which
	/// unblocks closing, and switches to the reward screen.
	/// </summary>
	private void _SetData()
	{
		if(_effect != null)
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effect);
			_effect = null;
		}

		fcSingleton<fcUIManager>.Instance.p_titlebar.Show(true);

		fcGameObject.FindChild(gameObject, "Reward").SetActive(true);

		fcGameObject.FindChild(gameObject, "RewardWindow").SetActive(false);
		fcGameObject.FindChild(gameObject, "GetRewardWindow").SetActive(true);

		_go_machine.transform.localPosition = _icon_pos;
		_go_machine.transform.localScale = new Vector3(1f,1f,1f);
		_go_machine.SetActive (false);

		// Only item rewards build an fcItemInfo, which _SetLabel needs to show the item name.
		if(_reward_data.type == fcE_REWARD_TYPE.Item)
		{
			_item_type_info = new fcItemInfo(_reward_data.value);
		}

		_SetLabel(_reward_data.type, _reward_data.count);

		// An empty texture name leaves the current icon texture unchanged.
		string TextureName = fcSingleton<fcUIManager>.Instance.GetTextureNameRewardType(_reward_data.type, _reward_data.value);
		if(TextureName != string.Empty)
			fcSingleton<fcUIManager>.Instance.CreateTexture(_icon_tex, TextureName);

		// _point now holds the count that ShowEffect received, not a fresh read from the player
		// info.
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(_point));

		if(_point >= fcSingleton<fcDataManager>.Instance._other_data._friend_gamble_point)
			fcGameObject.FindChild(gameObject, "Rock").SetActive(false);
		else
			fcGameObject.FindChild(gameObject, "Rock").SetActive(true);

		if(_eo != null)
		{
			Destroy(_eo.gameObject);
			_eo = null;
		}

		// Kept in _eo so the next draw click, or the next _SetData, can destroy it.
		_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.RewardPopup, _ts.gameObject, 50);
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.RewardPopup);
	}

	/// <summary>
	/// Receives a draw result. It centres and enlarges the machine, stores the reward and the new
	/// point total, and schedules _SetData after two seconds.
	/// </summary>
	public void ShowEffect(fcRewardData reward_data, int result_reward_count)
	{
		fcSingleton<fcUIManager>.Instance.p_titlebar.Show(false);

		fcGameObject.FindChild(gameObject, "Reward").SetActive(false);

		_go_machine.SetActive (true);
		_go_machine.transform.localPosition = new Vector3(0f,0f,0f);
		_go_machine.transform.localScale = new Vector3(1.5f,1.5f,1.5f);

		_reward_data = reward_data;
		_point = result_reward_count;

		if(_effect != null)
			fcSingleton<fcEffectManager>.Instance.DestroyEffect(_effect);

		_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.FriendGamble_Special, _go_machine, 70);

		fcTimer_Callback.Begin(gameObject, 2f, _SetData);

		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.FriendReward);
	}

	private void _SetLabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Point_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(_point));

		// Clears the shared fcGameText buffer before the title is built.
		fcGameText.Reset();

		// The VIP step text, with {Value} replaced, is put before the title only when _vip is
		// positive.
		if(_vip > 0)
		{
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_VIP_Step")+" ");
			fcGameText.Replace("{Value}", _vip.ToString());
		}

		fcGameText.Append(fcSingleton<fcGameText>.Instance.GetText("GT_Friend_Friendship"));

		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title_Label", fcGameText.p_temp_text);
		// The draw button shows the draw cost.
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_use_point, fcSingleton<fcDataManager>.Instance._other_data._friend_gamble_point.ToString());
		fcGameText.SetText("GT_Manual_Contents");
		fcGameText.Replace("{Grade}", fcSingleton<fcGameText>.Instance.GetText("GT_Summon_Grade_Special"));
		fcGameText.Replace("{Value}", fcSingleton<fcDataManager>.Instance._other_data._friend_gamble_point.ToString());
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Manual_Label", fcGameText.p_temp_text);
	}

	/// <summary>
	/// Gold, CaratPurchase, CaratReward and Stamina show the "GT_" text key for the type, a
	/// newline, then the count passed in ItemValue. For example, Gold with 1500 shows GT_Gold's
	/// text over the comma-formatted 1500. Other types show the item name when _item_type_info is
	/// set.
	/// </summary>
	private void _SetLabel(fcE_REWARD_TYPE ItemType, int ItemValue)
	{
		string Ks = string.Empty;

		bool bVisibleTexture = false;

		switch(ItemType)
		{
		case fcE_REWARD_TYPE.Gold:
			Ks = "Gold";
			break;
			
		case fcE_REWARD_TYPE.CaratPurchase:
			Ks = "CaratPurchase";
			break;
			
		case fcE_REWARD_TYPE.CaratReward:
			Ks = "CaratReward";
			break;
		case fcE_REWARD_TYPE.Stamina:
			Ks = "Stamina";
			break;
		default:
			bVisibleTexture = true;
			break;
		}

		if(bVisibleTexture == false)
		{
			fcGameText.SetText("GT_" + Ks);
			fcGameText.Append("\n");
			
			fcGameText.Append(fcSingleton<fcGameText>.Instance.GetNumberComma(ItemValue));
		}
		else if(_item_type_info != null)
		{
			fcGameText.Reset();
			fcGameText.Append(_item_type_info.p_item_name);
		}
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Value_Label", fcGameText.p_temp_text);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Contents_Label", string.Empty);
		// Turns the draw button into a draw-again button.
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_use_point, "GT_AgainDraw", true);
	}

	/// <summary>
	/// Destroys the whole window object once the reverse tween finishes.
	/// </summary>
	public void Close()
	{
		_ts.Reverse(delegate{
			Destroy (gameObject);
		});
	}
}
