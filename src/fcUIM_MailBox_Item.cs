/*
 * Fills one mailbox row from a PresentInfo and handles its get and delete buttons. SetData picks
 * the reward or message layout from the attachment count, builds the message from a game-text key
 * with one substituted value, and shows the remaining time. Both buttons end in GetMail, which
 * first grants the attachment locally and only then asks the server to open the present.
 */
using UnityEngine;
using System;

public class fcUIM_MailBox_Item : MonoBehaviour
{
	const string _btn_delete = "Btn_Delete";
	const string _btn_get = "Btn_Get";
	
	PresentInfo _parent_data;
	public PresentInfo p_parent_data{get{return _parent_data;}}
	
	UILabel	_contents_label;
	UILabel _time;
	
	GameObject _default;
	GameObject _go_message;
	GameObject _go_reward;
	
	void	Awake()
	{
		fcGameObject.FindComponent<UILabel>(this.gameObject, "Time_Label", ref _time, false);
		
		_default = fcGameObject.FindChild(this.gameObject, "DefaultIcon");
		_go_message = fcGameObject.FindChild(this.gameObject, "MessageMail");
		_go_reward = fcGameObject.FindChild(this.gameObject, "RewardMail");
		
		fcUIEventButton.EventClick(this.gameObject, _btn_get, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _btn_delete, fcE_SOUND_TYPE.Button);
		
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_get, "GT_Get", true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _btn_delete, "GT_Delete", true);
	}
	
	void	Event_Click(string strName)
	{
		if(strName == _btn_get)
		{
			GetMail();
		}
		else if(strName == _btn_delete)
		{
			// Delete goes through a confirm box, and OK runs the same GetMail path as Get.
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_MailBox_Delete_Message", fcE_MESSAGE_BOX_TYPE.OK_CANCEL, (type) => { if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK) GetMail(); });
		}
	}
	
	void	GetMail()
	{
		// If the local reward grant returns false, no open request is sent.
		if (fcSingleton<fcPlayerInfo>.Instance.GetRewardItem(new fcRewardData((fcE_REWARD_TYPE)_parent_data.attach_type, _parent_data.attach_value, _parent_data.attach_count)) == false)	return;
		
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.Packet_OpenPresentReq(_parent_data.no);
	}
	
	public void SetData(PresentInfo Data)
	{
		_parent_data = Data;
		
		_default.SetActive(false);
		_go_message.SetActive(false);
		_go_reward.SetActive(false);
		
		// Only rows with an attachment use the reward layout. The others show the default icon and
		// the message panel.
		if( _parent_data.attach_count > 0 )
		{
			fcRewardData reward_data = new fcRewardData((fcE_REWARD_TYPE)_parent_data.attach_type, _parent_data.attach_value, _parent_data.attach_count);
			
			_go_reward.SetActive(true);
			// _contents_label is looked up under whichever panel is active, so the lookup must
			// come after the branch picks one.
			fcGameObject.FindComponent<UILabel>(_go_reward, "Contents_Label"	, ref _contents_label, false);
			fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Reward_Value", fcSingleton<fcUIManager>.Instance.SetRewardItemUI(reward_data, fcGameObject.FindChild(this.gameObject, "Reward"), true), false);
		}
		else
		{
			_default.SetActive(true);
			_go_message.SetActive(true);
			fcGameObject.FindComponent<UILabel>(_go_message, "Contents_Label"	, ref _contents_label, false);
		}
		
		// Cleared first so rows with message_key 0 show no text.
		_contents_label.text	=	string.Empty;
		
		if(_parent_data.message_key > 0)
		{
			// The text key is built from the number; key 8 reads "GT_MailBox_Message_8".
			fcGameText.SetText("GT_MailBox_Message_" + _parent_data.message_key);
			string str = fcNetManager.ConvertString(_parent_data.message_substitution);
			// For key 8 the substitution is a shop key and is replaced by that shop's name. If no
			// shop matches, the number itself stays in the text.
			if (_parent_data.message_key == 8 && str.Length > 0)
			{
				int shop_key = Convert.ToInt32(str);
				
				foreach (fcDataInfoShop shop in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
				{
					if (shop._key != shop_key)	continue;
					
					str = shop._shop_name;
					break;
				}
			}
			else if (_parent_data.message_key == 32)
			{
				// For key 32 the substitution is an item key and is replaced by the item's name.
				int item_key = Convert.ToInt32(str);
				fcItemInfo	item	=	new fcItemInfo(item_key);
				if(item != null) {
					str = item.p_item_name;
				}
			}
			fcGameText.Replace("{Value}", str);
			_contents_label.text	=	fcGameText.p_temp_text;
		}
		
		// Expiry values at or above this threshold hide the time label entirely.
		if(_parent_data.expire_time >= 94608000)
		{
			_time.gameObject.SetActive(false);
		}
		else
		{
			_time.gameObject.SetActive(true);
			fcGameText.SetText("GT_Remain_Time");
			fcGameText.Replace("{Time}", fcSingleton<fcGameText>.Instance.GetTimeString(_parent_data.expire_time));
			_time.text = fcGameText.p_temp_text;
			
			// At 3600 or less the remaining time turns red.
			if( _parent_data.expire_time <= 3600 )
				_time.color = Color.red;
		}
	}
}
