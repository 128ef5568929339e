/*
 * Shows a reward popup for one reward, skill, or VIP level-up at a time, and queues later requests
 * while it is visible. Show, ShowSkill and ShowVIP either fill the widgets and play the open
 * tween, or, if the popup is already active, store the request in _data_list or the _vip_show
 * flag. Hide plays the tween in reverse and, once it finishes, runs the close callback. It then
 * either runs the stored re-purchase action or opens the next pending VIP or queued entry.
 * SetUseItem should be called before Show so that a "use again" button can be offered for the item
 * that produced the reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIG_RewardPopup : fcUIGlobal
{
	const string _btn_ok = "Btn_OK";
	const string _bg = "FullBG";
	const string _btn_check = "Btn_Check";
	const string _btn_re_purchase = "Btn_DrawAgain";


	UITexture		_item_icon;
	/// <summary>
	/// Skill-stone widgets below are toggled together: ShowSkill turns all four on, and the
	/// AngelStone branch of Show turns on the icon and border.
	/// </summary>
	UITexture		_skill_icon;	// 앙헬 스톤 아이콘
	UISprite		_skill_border;	// 앙헬 스톤 보더
	UISprite		_skill_grade;	// 앙헬 스톤 등급
	UISprite		_skill_type;	// 앙헬 스톤 타입
	UISprite		_avatar_grade;	// 아바타 등급
	UILabel			_name;
	UILabel			_count;
	UILabel			_skill_transcendence;	// 초월단계

	/// <summary>
	/// Callback for the popup currently on screen. Hide calls it once, then clears it. The
	/// free-item branch of Show may wrap it in a shop prompt.
	/// </summary>
	Callback		_on_close;
	/// <summary>
	/// Action run by Hide when the re-purchase button was pressed. Show assigns it only in branches
	/// that turn on the two-button layout.
	/// </summary>
	Callback		_re_purchase;

	fcUITween		_tw;
	fcEffectObject	_eo;

	/// <summary>
	/// Single-button layout. This is the Btn_OK object returned by EventClick in Awake.
	/// </summary>
	GameObject		_one_btn;
	GameObject		_two_btn;
	GameObject		_go_vip;

	/// <summary>
	/// Set only by the re-purchase button. Show and ShowVIP reset it, and Hide reads it to choose
	/// between re-purchasing and showing the next queued entry.
	/// </summary>
	bool			_is_re_purchase	= false;

	/// <summary>
	/// Item whose use produced the reward. It is set by SetUseItem and cleared by Hide once nothing
	/// is left to show.
	/// </summary>
	fcItemInfo		_use_item;

	/// <summary>
	/// Requests that arrived while the popup was open. Hide shows them in FIFO order, one per
	/// close.
	/// </summary>
	List<fcRewardPopupInfo>	_data_list	= new List<fcRewardPopupInfo>();

	/// <summary>
	/// Set when ShowVIP is called during another popup. Hide gives it priority over _data_list.
	/// </summary>
	bool			_vip_show		= false;

public bool		p_is_show{
	get{
		return gameObject.activeSelf;
	}
}
	
/// <summary>
/// Caches child widgets and registers click handlers by child name, then deactivates the object so
/// the popup starts hidden and p_is_show reads false.
/// </summary>
void Awake()
{
	fcGameObject.FindComponent<UITexture>(gameObject, "ItemIcon", ref _item_icon);
	fcGameObject.FindComponent<UITexture>(gameObject, "AngelStoneIcon", ref _skill_icon);
	fcGameObject.FindComponent<UISprite>(gameObject, "AngelStoneBG", ref _skill_border);
	fcGameObject.FindComponent<UISprite>(gameObject,"Grade", ref _skill_grade);
	fcGameObject.FindComponent<UISprite>(gameObject,"SkillType", ref _skill_type);
	fcGameObject.FindComponent<UISprite>(gameObject,"AvatarGrade", ref _avatar_grade);

	fcGameObject.FindComponent<UILabel>(gameObject, "Name", ref _name);
	fcGameObject.FindComponent<UILabel>(gameObject, "Count", ref _count);

	fcGameObject.FindComponent<fcUITween>(gameObject, "UI", ref _tw, true);
	// The transcendence label is optional, so every use of it is null-checked.
	fcGameObject.FindComponent<UILabel>(gameObject, "UltimateLabel", ref _skill_transcendence);
	if(_skill_transcendence != null){
		_skill_transcendence.text = string.Empty;
	}
	fcUIEventButton.EventClick(gameObject, _bg, fcE_SOUND_TYPE.Button);
	_one_btn = fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
	fcUIEventButton.EventClick(gameObject, _btn_check, fcE_SOUND_TYPE.Button);
	fcUIEventButton.EventClick(gameObject, _btn_re_purchase, fcE_SOUND_TYPE.Button);

	_two_btn = fcGameObject.FindChild(gameObject, "TwoBTN");
	_go_vip = fcGameObject.FindChild(gameObject, "VIPMark");
	ResetUILabel();

	gameObject.SetActive(false);
}

public void ResetUILabel()
{
	fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_ok, "GT_OK", true);
	fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_check, "GT_OK", true);
}

/// <summary>
/// Replaces any running reward effect with a new one parented to the tween object, so only one
/// effect exists at a time. It also starts the reward sound, which Hide removes.
/// </summary>
void CreateEffect()
{
	if(_eo != null)
	{
		Destroy(_eo.gameObject);
		_eo = null;
	}
	_eo = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.RewardPopup,
																_tw.gameObject,
																50);
	fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.RewardPopup, true, 1f);
}

/// <summary>
/// Names match the children registered in Awake. The re-purchase button sets the flag before Hide
/// so that the tween callback re-purchases instead of dequeuing.
/// </summary>
void Event_Click(string strName)
{
	if(strName == _btn_ok ||
		strName == _btn_check ||
		strName == _bg)
	{
		Hide();
	}
	else if(strName == _btn_re_purchase)
	{
		_is_re_purchase = true;
		Hide();
	}
}

/// <summary>
/// Back input closes the popup only while it is visible. Returning true reports that the input was
/// consumed.
/// </summary>
public override bool OnBack()
{
	if(gameObject.activeSelf == true)
	{
		Hide();
		return true;
	}
	return false;
}

/// <summary>
/// Type None is ignored. While the popup is visible the request is queued instead, and the current
/// popup is forced to the single-button layout, which drops any re-purchase option.
/// </summary>
public void Show(fcRewardData data, Callback cb = null, string add_string = "", fcDataInfoShop shop_data = null)
{
	if(data.type == fcE_REWARD_TYPE.None)
	{
		return;
	}

	if(gameObject.activeSelf == true)
	{
		fcRewardPopupInfo temp	= new fcRewardPopupInfo();
		temp._data = data;
		temp._cb = cb;
		temp._re_purchase_data = shop_data;
		_data_list.Add(temp);
		
		_one_btn.SetActive(true);
		_two_btn.SetActive(false);
		return;
	}

	// From here the popup is reset to the item-icon layout with no buttons. The branches below
	// then turn on exactly one button group.
	_on_close = cb;
	gameObject.SetActive(true);
	_tw.Forward(null);

	_skill_icon.gameObject.SetActive(false);
	_skill_border.gameObject.SetActive(false);
	_skill_grade.gameObject.SetActive(false);
	_skill_type.gameObject.SetActive(false);
	_item_icon.gameObject.SetActive(true);
	_count.gameObject.SetActive(false);
	_one_btn.SetActive(false);
	_two_btn.SetActive(false);
	_avatar_grade.gameObject.SetActive(false);
	_go_vip.SetActive(false);

	_item_icon.material = null;

	_is_re_purchase = false;

	// A re-purchase button needs shop data with _time <= 0. Item entries with a positive
	// _shop_param1 get OK only. Other entries need the player to afford the cost again.
	if(shop_data != null && shop_data._time <= 0)
	{
		if(shop_data._shop_sell_type == fcE_SHOP_SELL_TYPE.Item && shop_data._shop_param1 > 0)
		{
			_one_btn.SetActive(true);
		}
		else
		{
			if(fcSingleton<fcPlayerInfo>.Instance.GetPurchaseIsPossible(shop_data._shop_buy_type, shop_data._shop_buy_value, shop_data._point_type) == true)
			{
				// The shop UI is open on this same entry in free-purchase mode, so a redraw is
				// offered only while the player still holds at least one of the entry's free item.
				if(fcSingleton<fcUIManager>.Instance.p_shop_ui != null &&
					fcSingleton<fcUIManager>.Instance.p_shop_ui.gameObject.activeSelf == true &&
					shop_data._key == fcSingleton<fcUIManager>.Instance.p_shop_ui.p_reward_shop_data._key &&
					fcSingleton<fcUIManager>.Instance.p_shop_ui.p_is_free_purchase == true)
				{
					if(shop_data._free_item_key > 0 && fcSingleton<fcPlayerInfo>.Instance.FindItemCountByKey(shop_data._free_item_key) > 0)
					{
						_re_purchase = delegate()
						{
							fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(shop_data, 1, 0);
						};
						_two_btn.SetActive(true);
						fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_re_purchase, "GT_AgainDraw", true);
					}
					else
					{
						_one_btn.SetActive(true);
					}
				}
				else
				{
					_re_purchase = delegate()
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Shop.Packet_PurchaseShopItemReq(shop_data, 1, 0);
					};
					_two_btn.SetActive(true);
					fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_re_purchase, "GT_AgainDraw", true);
				}
			}
			else
			{
				_one_btn.SetActive(true);
			}
		}
	}
	else if(_use_item != null && _use_item._stack_count > 0 && _data_list.Count <= 1)
	{
		// Select boxes reopen the selection UI. Other items send a new use request for the same
		// uid.
		if(_use_item.IsUseSelectBox() == true)
		{
			_re_purchase = delegate()
			{
				fcSingleton<fcUIManager>.Instance.p_select_box.Show(true, _use_item);
			};
		}
		else
		{
			_re_purchase = delegate()
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UseItemReq(_use_item.p_uid, 0, 0);
			};
		}
		
		_two_btn.SetActive(true);
		fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_re_purchase, "GT_AgainUse", true);
	}
	else
	{
		_one_btn.SetActive(true);
	}

	CreateEffect();


	// Each case picks the icon and name text for the reward type. The missing-data returns in the
	// AngelStone and Item cases skip the add_string step.
	switch(data.type)
	{
	case fcE_REWARD_TYPE.AngelStone:
			{
				fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(data.value, fcE_DATAINFO_TYPE.Skill);
				if(skill == null)
				{
					return;
				}
				_item_icon.gameObject.SetActive(false);
				_skill_icon.gameObject.SetActive(true);
				_skill_border.gameObject.SetActive(true);
				_count.gameObject.SetActive(true);

				fcSingleton<fcUIManager>.Instance.CreateTexture(_skill_icon, skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				_name.text = fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(skill, false, null, null);
				_count.text = data.count.ToString();

				// The border sprite name is built from the stone type. For example, a type named
				// Red gives "BTN_RedSkillStoneBG".
				_skill_border.spriteName = "BTN_" + skill._item_skillstone_type.ToString() + "SkillStoneBG";
				_skill_border.MakePixelPerfect();

				// The NameInfo table is repositioned after the name and count text change, so the
				// laid-out rows match the new widths.
				UITable _name_info = null;
				fcGameObject.FindComponent<UITable>(gameObject, "NameInfo", ref _name_info);
				_name_info.Reposition();
				
			}
			break;

	case fcE_REWARD_TYPE.CaratPurchase:
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(_item_icon, "RedCarat1", fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				_name.text = fcSingleton<fcGameText>.Instance.GetNumberComma(data.count);
			}
			break;
	
	case fcE_REWARD_TYPE.CaratReward:
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(_item_icon, "Carat", fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				_name.text = fcSingleton<fcGameText>.Instance.GetNumberComma(data.count);
			}
			break;
	
	case fcE_REWARD_TYPE.Item:
			{
				fcDataInfoItem item_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(data.value, fcE_DATAINFO_TYPE.Item);
				if(item_info == null)
				{
					return;
				}

				if(item_info.p_item_type == fcE_ITEM_TYPE.Equip ||
					item_info.p_item_type == fcE_ITEM_TYPE.Artifact ||
					item_info.p_item_type == fcE_ITEM_TYPE.Avatar)
				{
					_avatar_grade.gameObject.SetActive(true);
					_avatar_grade.spriteName = fcItemInfo.GetGradeSpriteName(item_info.p_item_grade, item_info.p_item_type);
					_avatar_grade.MakePixelPerfect();
				}

				if(item_info.p_is_frame_item == true)
				{
					fcSingleton<fcUIManager>.Instance.CreateTexture(_item_icon, item_info._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Transparant_With_Alpha_Texture);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.CreateTexture(_item_icon, item_info._resouce_icon, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				}

				// The name is built in the shared fcGameText buffer as a grade color prefix plus
				// the name, with " xN" for positive counts. The "[-]" at the end closes the color.
				fcGameText.Reset();
				fcGameText.Append(fcItemManager.GetItemGradeColorString(item_info.p_item_grade, item_info.p_is_avatar) + item_info.p_name);

				if(item_info.p_item_consumable_type != fcE_ITEM_CONSUMABLE_TYPE.None ||
					item_info.p_item_consumable_type != fcE_ITEM_CONSUMABLE_TYPE.Count)
				{
					if(data.count > 0)
					{
						fcGameText.Append(" x" + fcSingleton<fcGameText>.Instance.GetNumberComma(data.count));
					}
				}

				fcGameText.Append("[-]");
				_name.text = fcGameText.p_temp_text;

				// 무료아이템일 경우 구매 가능한  VIP 상점으로 연결 시켜준다 
				if(item_info.p_is_free_item == true)
				{
					foreach(fcDataInfoBase item in fcSingleton<fcDataManager>.Instance._data_list[(int)fcE_DATAINFO_TYPE.Shop].Values)
					{
						fcDataInfoShop cost_node = item as fcDataInfoShop;
						if(cost_node == null)
						{
							continue;
						}
						else if(cost_node._free_item_key != item_info._key)
						{
							continue;
						}

						if(cost_node._part == fcE_UI_PART.None)
						{
							continue;
						}
						// The previous callback is captured before _on_close is replaced, so
						// Cancel can still run it.
						Callback temp_cb = _on_close;
						_on_close = delegate()
						{
							fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText(
						"GT_Go_Shop",
							fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
							delegate(fcE_MESSAGE_BOX_CONFIRM_TYPE ok)
							{
								if(ok == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
								{
									fcSingleton<fcUIManager>.Instance.SetReservationScene((fcE_UI_TYPE)fcSingleton<fcUIManager>.Instance.m_iCurUIType,
											fcSingleton<fcUIManager>.Instance.m_iCurPart);
									fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UI_TYPE.M_Shop, 0);
									fcSingleton<fcUIManager>.Instance.p_shop_ui.ChangeScene(cost_node._part);
								}
								else if(ok == fcE_MESSAGE_BOX_CONFIRM_TYPE.CANCEL)
								{
									if(temp_cb != null)
									{
										temp_cb();
									}
								}
							});
						
						};
						break;
					}
				}
			}
			break;
	
	case fcE_REWARD_TYPE.Gold:
			{
				fcSingleton<fcUIManager>.Instance.CreateTexture(_item_icon, "Gold", fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				_name.text = fcSingleton<fcGameText>.Instance.GetNumberComma(data.count);
			}
			break;
	
	case fcE_REWARD_TYPE.Stamina:
			{
				string icon_name = fcSingleton<fcUIManager>.Instance.GetTextureNameRewardType(data.type, data.value);
				if(icon_name != string.Empty)
				{
					fcSingleton<fcUIManager>.Instance.CreateTexture(_item_icon, icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
				}
				_name.text = fcSingleton<fcGameText>.Instance.GetNumberComma(data.count);
			}
			break;
	}//~ switch(data.type)

	// 글짜추가 요청
	if(add_string != string.Empty)
	{
		_name.text += add_string;
	}
} //~ Show()

/// <summary>
/// Only the name label is refreshed, so a skill-stone popup that is already open can show an
/// updated name and count text.
/// </summary>
public void UpdateAngelstoneRewardInfo(int skill_key)
{
	fcDataInfoSkill skill = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(skill_key, fcE_DATAINFO_TYPE.Skill);
	if(skill != null && _name != null)
	{
		_name.text = fcSingleton<fcGameText>.Instance.GetAngelStoneNameCount(skill, false, null, null);
	}
}

// 스킬 보여주기
public void ShowSkill(fcSkill skill, Callback cb = null)
{
	if(skill == null)
	{
		return;
	}

	if(gameObject.activeSelf == true)
	{
		fcRewardPopupInfo temp	= new fcRewardPopupInfo();
		temp._skill = skill;
		temp._cb = cb;
		_data_list.Add(temp);
		return;
	}

	_on_close = cb;
	gameObject.SetActive(true);
	_tw.Forward(null);

	_item_icon.gameObject.SetActive(false);

	CreateEffect();

	_skill_icon.gameObject.SetActive(true);
	_skill_border.gameObject.SetActive(true);
	_skill_grade.gameObject.SetActive(true);
	_skill_type.gameObject.SetActive(true);

	_count.gameObject.SetActive(false);
	_avatar_grade.gameObject.SetActive(false);
	_go_vip.SetActive(false);

	_item_icon.material = null;
	_one_btn.SetActive(true);
	_two_btn.SetActive(false);


	fcSingleton<fcUIManager>.Instance.CreateTexture(_skill_icon, skill.p_data_skill._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

	_name.text = skill.p_data_skill.p_name;

	int grade = skill.p_skill_grade;

	// Grades above 6 share the Grade7 sprite and show the excess on the transcendence label. Grade
	// 8 shows "Grade7" with "2", and grade 3 shows "Grade3" with an empty label.
	if(grade > 6)
	{
		_skill_grade.spriteName = "Grade7";
		if(_skill_transcendence != null)
		{
			_skill_transcendence.text = (grade-6).ToString();
		}
	}
	else
	{
		_skill_grade.spriteName = "Grade" + grade.ToString();
		if(_skill_transcendence != null)
		{
			_skill_transcendence.text = string.Empty;
		}
	}
	_skill_grade.MakePixelPerfect();

	_skill_border.spriteName = "SkillBG";
	_skill_border.MakePixelPerfect();


	// The type icon name is built from the stone type, for example "Icon_SkillSton" followed by
	// the type name.
	_skill_type.spriteName = "Icon_SkillSton" + skill.p_data_skill._item_skillstone_type.ToString();


	UITable _name_info = null;
	fcGameObject.FindComponent<UITable>(gameObject, "NameInfo", ref _name_info);	
	_name_info.Reposition();
}
// vip 레벨 업 보여준다
public void ShowVIP()
{
	// Only one pending VIP display is kept. Repeated calls while the popup is open just set the
	// flag again.
	if(gameObject.activeSelf == true)
	{
		_vip_show = true;
		return;
	}

	gameObject.SetActive(true);
	_tw.Forward(null);

	// Clears the pending flag before showing, so Hide does not show the VIP popup a second time.
	_vip_show = false;

	_skill_icon.gameObject.SetActive(false);
	_skill_border.gameObject.SetActive(false);
	_skill_grade.gameObject.SetActive(false);
	_skill_type.gameObject.SetActive(false);
	_item_icon.gameObject.SetActive(false);
	_count.gameObject.SetActive(false);
	_one_btn.SetActive(false);
	_two_btn.SetActive(false);
	_avatar_grade.gameObject.SetActive(false);

	_go_vip.SetActive(true);
	_one_btn.SetActive(true);

	_is_re_purchase = false;
	CreateEffect();

	_item_icon.material = null;

	// The message template's {VIP} token is replaced with the player's current VIP level.
	fcGameText.SetText("GT_VIP_Level_UP_Message");
	fcGameText.Replace("{VIP}", fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip.ToString());
	_name.text = fcGameText.p_temp_text;

	// vip 레벨 셋팅 
	fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "VIP_Label", fcSingleton<fcPlayerInfo>.Instance.p_base_info._vip.ToString(), false);
}



/// <summary>
/// The sound stops right away, while cleanup and follow-up steps wait for the reverse tween to
/// finish. With run_callback false, both the current callback and the queue are dropped, so nothing
/// follows.
/// </summary>
public void Hide(bool run_callback = true)
{
	fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.RewardPopup, 0.5f);
	_tw.Reverse(delegate()
	{
		if(_eo != null)
		{
			Destroy(_eo.gameObject);
			_eo = null;
		}
		
		// The object is deactivated before follow-up calls, because Show and ShowVIP check
		// activeSelf to decide between displaying and queuing.
		gameObject.SetActive(false);

		if(run_callback == false)
		{
			_on_close = null;
			_data_list.Clear();
		}

		if(_on_close != null)
		{
			_on_close();
			_on_close = null;
		}
		
		// A re-purchase leaves the queue untouched, so queued entries stay pending until a later
		// Hide.
		if(_is_re_purchase == true)
		{
			// 구매 다시하기
			_re_purchase();
		}
		else
		{
			// The shop UI's reward entry is cleared whenever this close does not lead to a
			// re-purchase.
			if(fcSingleton<fcUIManager>.Instance.p_shop_ui != null)
			{
				fcSingleton<fcUIManager>.Instance.p_shop_ui.p_reward_shop_data = null;
			}

			if(_data_list.Count > 0 || _vip_show == true)
			{
				if(_vip_show == true)
				{
					ShowVIP();
				}
				else
				{
					// Queued entries are shown again with only their data and callback. RemoveAt
					// comes after Show so that Show's Count check still includes this entry.
					fcRewardPopupInfo info	= _data_list[0];

					if(info._skill == null)
					{
						Show(info._data, info._cb);
					}
					else
					{
						ShowSkill(info._skill, info._cb);
					}

					_data_list.RemoveAt(0);
				}
			}
			else
			{
				// Once nothing is left to show, the used item is forgotten and the tutorial is
				// asked to update.
				_use_item = null;
				fcSingleton<fcTutorialManager>.Instance.UpdateTutorial();
			}
		}
	});

}

/// <summary>
/// One queued request. _skill being non-null selects ShowSkill, and otherwise Show is used with
/// _data.
/// </summary>
class fcRewardPopupInfo
{
	public fcRewardData		_data;
	public fcSkill			_skill;
	public Callback			_cb;
	public fcDataInfoShop	_re_purchase_data;
}

/// <summary>
/// The Space key acts like tapping the background and closes the popup.
/// </summary>
void Update()
{
	if(Input.GetKeyDown(KeyCode.Space))
	{
		Event_Click(_bg);
	}
}

/// <summary>
/// Looks up the item by uid. The result is kept for Show's "use again" button until the queue
/// drains.
/// </summary>
public void SetUseItem(ulong uid)
{
	_use_item = fcSingleton<fcPlayerInfo>.Instance.FindItem(uid);
}
}
