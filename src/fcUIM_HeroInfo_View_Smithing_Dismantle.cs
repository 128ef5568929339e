/*
 * Runs the smithing dismantle panel, where the player queues up to ten equipment items, previews
 * the materials they would yield, and plays an animation that sends the dismantle request.
 * SelectItem and Dismatle_ItemGroup fill _lst_items. UpdateInfo then drops items the player no
 * longer owns, redraws the item slots and merged material totals, and UpdateMaker marks the queued
 * items in the inventory view. The process button only sets the animator's do_process flag. Update
 * reacts once to each animator state it enters, and one of those states sends the request. Auto
 * dismantle instead counts matching equipment and hands batches of ten to another component.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_HeroInfo_View_Smithing_Dismantle : MonoBehaviour
{
	/// <summary>
	/// Caps how many items _lst_items may hold and sizes _item_slot; Awake binds one slot to each
	/// child named Item_0 up to Item_(count-1).
	/// </summary>
	public static int TAGET_SLOT_COUNT			= 10;
	/// <summary>
	/// Number of material preview slots; UpdateInfo fills one per distinct reward item key.
	/// </summary>
	public static int METERIAL_SLOT_COUNT 		= 5;

	string				_str_btn_close			= "Btn_Close";
	string				_str_btn_process		= "Btn_Process";
	string				_str_btn_common			= "Btn_Common";
	string				_str_btn_rare			= "Btn_Rare";
	string				_str_btn_eqic			= "Btn_Epic";
	string				_str_btn_tip			= "Btn_Tip";
	string				_str_btn_auto_common	= "Toggle_CommonAutoDismantle";
	string				_str_btn_auto_rare		= "Toggle_RareAutoDismantle";
	string				_str_btn_auto_epic		= "Toggle_EpicAutoDismantle";
	string				_str_btn_auto_dismantle = "Btn_AutoDismantle";

	/// <summary>
	/// Important item waiting for the OK/CANCEL answer; ConfirmImportantItem adds or forgets it.
	/// </summary>
	fcItemInfo					_ask_item		= null;
	List<global::fcItemInfo>	_lst_items		= new List<fcItemInfo>();
	fcUIM_ItemSlot[]			_item_slot		= new fcUIM_ItemSlot[TAGET_SLOT_COUNT];
	GameObject					_btn_process	= null;
	Animator					_ani_item_taget	= null;
	/// <summary>
	/// Short name hash of the last animator state handled, so Update acts once per state entry
	/// instead of every frame.
	/// </summary>
	int							_index_last_anim_state = 0;
	fcEffectObject				_smithing_effect = null;
	UITexture[]					_meterial_texture = new UITexture[METERIAL_SLOT_COUNT];
	GameObject					_go_effect_position = null;
	UILabel[]					_meterial_count = new UILabel[METERIAL_SLOT_COUNT];
	/// <summary>
	/// Grade recorded by the auto toggles and read only when the auto dismantle popup is confirmed;
	/// starts at Grade_C.
	/// </summary>
	fcE_ITEM_GRADE				_cur_auto_grade = fcE_ITEM_GRADE.Grade_C;

	void Awake()
	{
		fcGameObject.FindComponent<Animator>(this.gameObject, "Item_Taget", ref _ani_item_taget);

		_go_effect_position = fcGameObject.FindChild(this.gameObject, "Effect_Position");
		for (int i = 0; i < TAGET_SLOT_COUNT; i++)
		{
			// Clicking a filled slot passes its item back to SelectItem, which finds it already
			// queued and removes it.
			GameObject	go_slot	= fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate("UIM_ItemSlot");
			_item_slot[i] = go_slot.GetComponent<fcUIM_ItemSlot>();
			_item_slot[i].ReplaceTransform(fcGameObject.FindChild(this.gameObject, "Item_" + i.ToString()).transform);
			_item_slot[i]._on_click_callback = (global::fcUIM_ItemSlot slot) => 
			{
				SelectItem(slot.p_item_info); 
			};
		}

		for (int i = 0; i < METERIAL_SLOT_COUNT; i++)
		{
			fcGameObject.FindComponent<UITexture>(this.gameObject, "Icon_Meterial_" + i.ToString(), ref _meterial_texture[i]);
			fcGameObject.FindComponent<UILabel>(this.gameObject, "Label_MeterialCount_" + i.ToString(), ref _meterial_count[i]);

			_meterial_texture[i].mainTexture	= null;
			_meterial_count[i].text				= string.Empty;
		}
	
		// These button names are the ones Event_Click compares against.
		fcUIEventButton.EventClick(this.gameObject, _str_btn_close, fcE_SOUND_TYPE.Button);
		_btn_process = fcUIEventButton.EventClick(this.gameObject, _str_btn_process, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_common, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_rare, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_eqic, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_tip, fcE_SOUND_TYPE.Button);

		fcUIEventButton.EventClick(this.gameObject, _str_btn_auto_common, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_auto_rare, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_auto_epic, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(this.gameObject, _str_btn_auto_dismantle, fcE_SOUND_TYPE.Button);

		this.gameObject.SetActive(false);

		ResetUILabel();
	}

	void OnEnable()
	{
		// Resets do_process so a reopened panel does not resume an unfinished animation, and
		// starts with an empty queue.
		_ani_item_taget.SetBool("do_process", false);
		_lst_items.Clear();
	}

	void OnDisable()
	{
		_lst_items.Clear();
	}

	public void ResetUILabel()
	{
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Title", "GT_ITEM_DISMANTLE_TITLE", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_About", "GT_ITEM_DISMANTLE_ABOUT_1", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Result", "GT_ITEM_DISMANTLE_FORECAST_RESULT", true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "Label_Process", "GT_ITEM_SMITHING_DISMANTLE", true);

		fcSingleton<fcUIManager>.Instance.SetUILabelButton(this.gameObject, _str_btn_auto_dismantle, "GT_Equip_Auto_Dismantle"	, true);
	}

	/// <summary>
	/// Toggles an item in the queue: a queued item is removed; an eligible item is added if fewer
	/// than TAGET_SLOT_COUNT are queued. An important item is not added here; it is parked in
	/// _ask_item behind a confirmation box and the method returns without redrawing, leaving the
	/// redraw to ConfirmImportantItem.
	/// </summary>
	public void SelectItem(fcItemInfo send_item)
	{
		if(this.gameObject.activeSelf == false)
			return;
		
		if(_lst_items.Contains(send_item))
		{
			_lst_items.Remove(send_item);
		}
		else if(IsCanDismantle(send_item))
		{
			if(_lst_items.Count >= TAGET_SLOT_COUNT)
				return;

			if (send_item.IsImportantItem())
			{
				_ask_item = send_item;

				string str = fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_DISMANTLE_ASK_MESSAGE");
				// The [FFFFFF] colour tag after the name resets the text colour to white for the
				// rest of the message.
				str = str.Replace("{value}", send_item.p_item_name + "[FFFFFF]");

				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(str, fcE_MESSAGE_BOX_TYPE.OK_CANCEL, ConfirmImportantItem);
				return;
			}
			
			send_item._show_equip_effect = true;
			_lst_items.Add(send_item);
		}
		UpdateInfo();
	}

	/// <summary>
	/// Callback for the important-item box: OK appends the parked item, anything else discards it;
	/// both paths redraw through UpdateView.
	/// </summary>
	public void ConfirmImportantItem(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
	{
		if(fcE_MESSAGE_BOX_CONFIRM_TYPE.OK == type)
			_lst_items.Add(_ask_item);
		else
			_ask_item = null;

		UpdateView();
	}
	
	/// <summary>
	/// Rebuilds the whole panel from _lst_items each call, so callers only need to edit the list
	/// and call it.
	/// </summary>
	void UpdateInfo()
	{
		if(this.gameObject.activeSelf == false)
			return;

		for(int i=0; i<_lst_items.Count; ++i)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.FindItem(_lst_items[i].p_uid) == null)
			{
				// Drops queued items whose uid the player no longer has; stepping i back keeps the
				// index on the element that shifted into this position.
				_lst_items.RemoveAt(i);
				--i;
			}
		}

		// Clears every material and item slot first, so leftovers from a longer previous list
		// never stay visible.
		for (int i = 0; i < METERIAL_SLOT_COUNT; i++)
		{
			_meterial_texture[i].mainTexture	= null;
			_meterial_count[i].text				= string.Empty;
		}

		for(int i=0; i<TAGET_SLOT_COUNT; ++i)
			_item_slot[i].SetItem(null, false);

		if(0 < _lst_items.Count)
		{
			// The process button is enabled only while at least one item is queued.
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, true, true);

			int i = 0;
			Dictionary<int, int>	dic_reward_item = new Dictionary<int, int>();
			foreach(var item in _lst_items)
			{
				_item_slot[i].SetItem(item, false);
				++i;

				int dismantle_reward_item_datakey = 0;
				int dismantle_reward_item_count =0;
				int count_ancient_add = 0;

				// Returns the reward item key, its count and an extra count for ancient items
				// through the ref arguments.
				fcSingleton<fcDataManager>.Instance._other_data.GetDecomposeRewardReinforce(item.p_data, item.p_reinforce_level, ref dismantle_reward_item_datakey, ref dismantle_reward_item_count, ref count_ancient_add);
				
				// A key of 0 means no reward; the item still shows in its slot but adds nothing to
				// the preview.
				if (dismantle_reward_item_datakey == 0)
					continue;

				// 재료 갯수 표시
				if (dic_reward_item.ContainsKey(dismantle_reward_item_datakey))
				{
					// Totals are merged per key, e.g. two items each giving 3 of the same material
					// show as 6.
					dic_reward_item[dismantle_reward_item_datakey] += dismantle_reward_item_count;
				}
				else
				{
					dic_reward_item.Add(dismantle_reward_item_datakey, dismantle_reward_item_count);
				}

				// 추가 재료 갯수 표시
				if (item.p_data._special_item_type == fcE_SPECIAL_ITEM_TYPE.Ancient && count_ancient_add > 0)
				{
					// Ancient items with an extra count add to one shared reward key from data,
					// merged the same way.
					int ancient_item_key = fcSingleton<fcDataManager>.Instance._other_data._ancient_item_decompose_reward_key;

					if (dic_reward_item.ContainsKey(ancient_item_key))
					{
						dic_reward_item[ancient_item_key] += count_ancient_add;
					}
					else
					{
						dic_reward_item.Add(ancient_item_key, count_ancient_add);
					}
				}
			}
			// 재료 slot 설정
			i = 0;
			if (dic_reward_item.Count > 0)
			{
				// Material slots are filled in the dictionary's enumeration order, one slot per
				// key.
				foreach (KeyValuePair<int, int> pair in dic_reward_item)
				{
					fcDataInfoItem	data	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(pair.Key, fcE_DATAINFO_TYPE.Item);
					
					fcSingleton<fcUIManager>.Instance.CreateTexture(
						_meterial_texture[i],
						data._resouce_icon,
						fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);

					_meterial_count[i].text = pair.Value.ToString();

					++i;
				}
			}
		}
		else
			fcSingleton<fcUIManager>.Instance.SetUIButton_EndbleColor(_btn_process, false, true);

		UpdateMaker();
	}

	/// <summary>
	/// Clears all inventory markers, marks each queued item red, and passes the first queued item
	/// (or null when empty) to DisableMaker_Dismantle.
	/// </summary>
	public void UpdateMaker()
	{
		if(this.gameObject.activeSelf == false)
			return;

		fcSingleton<fcUIManager>.Instance.p_inven_view.ClearItemMaker();

		foreach(var item in _lst_items)
			fcSingleton<fcUIManager>.Instance.p_inven_view.SetItemMaker(item, Color.red);
		
		if(_lst_items.Count > 0)
			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_Dismantle(_lst_items[0]);
		else
			fcSingleton<fcUIManager>.Instance.p_inven_view.DisableMaker_Dismantle(null);
	}

	public void UpdateView()
	{
		UpdateInfo();
	}

	void Event_Click(string event_name)
	{
		if(event_name == _str_btn_close)
		{
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.ChangeSmithingView(fcUIM_HeroInfo_Scene_Smithing.eSmithingView.None);
		}
		else if(event_name == _str_btn_process)
		{
			// While MatchGameMode content is on, processing is refused with a message.
			if(fcSingleton<fcDataManager>.Instance._other_data.IsGameContentsOn(fcE_GAME_CONTENTS_TYPE.MatchGameMode))
			{
				fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Not_Public_Contents_2", fcE_MESSAGE_BOX_TYPE.OK);
				return;
			}
			fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle();
			// Only starts the animation; the request itself is sent from Update when the
			// Dismatle_Process state is entered.
			_ani_item_taget.SetBool("do_process", true);
		}
		else if (event_name == _str_btn_common)
		{
			Dismatle_ItemGroup(fcE_ITEM_GRADE.Grade_C);
		}
		else if (event_name == _str_btn_rare)
		{
			Dismatle_ItemGroup(fcE_ITEM_GRADE.Grade_B);
		}
		else if (event_name == _str_btn_eqic)
		{
			Dismatle_ItemGroup(fcE_ITEM_GRADE.Grade_A);
		}
		else if (event_name == _str_btn_auto_common)
		{
			// The auto toggles only record a grade; nothing is dismantled until the auto dismantle
			// button is confirmed.
			_cur_auto_grade	= fcE_ITEM_GRADE.Grade_C;
		}
		else if (event_name == _str_btn_auto_rare)
		{
			_cur_auto_grade = fcE_ITEM_GRADE.Grade_B;
		}
		else if (event_name == _str_btn_auto_epic)
		{
			_cur_auto_grade = fcE_ITEM_GRADE.Grade_A;
		}
		else if (event_name == _str_btn_auto_dismantle)
		{
			// The grade text key is built from the enum name, e.g. GT_ITEM_GRADE_Grade_C.
			string	message	= fcSingleton<fcGameText>.Instance.GetText("GT_Equip_Auto_Dismantle_Popup")
								.Replace("{Rank}", fcSingleton<fcGameText>.Instance.GetText("GT_ITEM_GRADE_" + _cur_auto_grade.ToString()));
			
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessage(
				message,
				fcE_MESSAGE_BOX_TYPE.OK_CANCEL,
				(fcE_MESSAGE_BOX_CONFIRM_TYPE type)
				=>
				{
					if (type == fcE_MESSAGE_BOX_CONFIRM_TYPE.OK)
					{
						// Reads _cur_auto_grade when OK is pressed, so a toggle changed while the
						// popup is open still takes effect.
						Process_Auto_Dismantle(_cur_auto_grade);
					}
				});
		}
		else if (event_name == _str_btn_tip)
		{
			fcSingleton<fcUIManager>.Instance.p_tooltip.ShowToolTip(	fcSingleton<fcGameText>.Instance.GetText("GT_Help_Tip_Contents_Dismantle"),
			                                string.Empty);
		}
	}
	/// <summary>
	/// Adds items of one grade from the inventory view until the queue is full, skipping
	/// ineligible, important or already queued items; important items never prompt here.
	/// </summary>
	void Dismatle_ItemGroup(fcE_ITEM_GRADE grade)
	{
		List<fcItemInfo> lst_find = new List<fcItemInfo>();
		fcSingleton<fcUIManager>.Instance.p_inven_view.GetItemByGrade(grade, ref lst_find);

		foreach (var item in lst_find)
		{
			if (_lst_items.Count >= TAGET_SLOT_COUNT)
				break;

			if (IsCanDismantle(item) == false)
				continue;

			if (item.IsImportantItem())
				continue;

			if (_lst_items.Contains(item))
				continue;

			_lst_items.Add(item);
		}
		UpdateInfo();
	}

	/// <summary>
	/// The queued uids in list order, or null when nothing is queued.
	/// </summary>
	public ulong[] p_item_taget_uid
	{
		get
		{
			if (0 < _lst_items.Count)
			{
				ulong[] arr = new ulong[_lst_items.Count];

				for (int i = 0; i < _lst_items.Count; ++i)
					arr[i] = _lst_items[i].p_uid;

				return arr;
			}

			return null;
		}
	}
	
	/// <summary>
	/// An item qualifies if it passes its own dismantle check, is found in the inventory or
	/// warehouse, and is not already queued.
	/// </summary>
	bool IsCanDismantle(fcItemInfo item)
	{
		if (item == null) return false;

		if (item.IsCanDismantle() == false) return false;
			
		// 내가 가지고 있는 아이템이 아니라면
		if(fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.FindItem(item) == null
			&& fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.FindItem(item) == null)
			return false;

		if(_lst_items.Contains(item))
			return false;
		
		return true;
	}

	/// <summary>
	/// Sends the queued uids, then empties the queue and redraws.
	/// </summary>
	void Process_Dismantle()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_DismantleReq(p_item_taget_uid, false);
		_lst_items.Clear();
		UpdateInfo();
	}

	void Process_Auto_Dismantle(fcE_ITEM_GRADE grade)
	{
		// Grades above Grade_A in enum order are ignored.
		if (grade > fcE_ITEM_GRADE.Grade_A)
			return;
		
		List<fcItemInfo>	lst_equip	= FindEquipList(grade);

		// Rounds up to batches of ten: 23 items give 2 full batches plus a remainder of 3, so
		// trial_count is 3.
		int				trial_count	= lst_equip.Count / 10;
		
		if (lst_equip.Count % 10 > 0)
			++trial_count;

		// No matching equipment leaves trial_count at 0 and shows the failure message.
		if (trial_count <= 0)
		{
			fcSingleton<fcUIManager>.Instance.p_message_box.ShowMessageFromGameText("GT_Equip_Auto_Dismantle_Fail");
			return;
		}

		fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_auto_equip_dismantle.InitAndStart(trial_count, grade);
		_lst_items.Clear();
		UpdateInfo();
	}

	/// <summary>
	/// Gathers equipment from inventory and warehouse that matches the grade exactly, is unlocked,
	/// has reinforce level 0 and is not equipped in a deck.
	/// </summary>
	public static List<fcItemInfo> FindEquipList(fcE_ITEM_GRADE grade)
	{
		List<fcItemInfo> lst_all = new List<fcItemInfo>();
		lst_all.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_inven_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));
		lst_all.AddRange(fcSingleton<fcPlayerInfo>.Instance.p_warehouse_item_manamger.GetItemArray(fcE_ITEM_TYPE.Equip));

		List<fcItemInfo> lst_out = new List<fcItemInfo>();

		foreach (fcItemInfo item in lst_all)
		{
			if(item.p_data.p_item_grade == grade
				&& !item.p_is_lock && item.p_reinforce_level == 0
				&& !item.IsDeckEquipedItem())
			{
				lst_out.Add(item);
			}	
		}
		return lst_out;
	}

	/// <summary>
	/// Acts only when the animator is not in a transition and has entered a state different from
	/// the last one handled.
	/// </summary>
	void Update()
	{
		AnimatorStateInfo	anim_state_info = _ani_item_taget.GetCurrentAnimatorStateInfo(0);

		if (_ani_item_taget.IsInTransition(0) == false
			&& anim_state_info.shortNameHash != _index_last_anim_state)
		{
			if (anim_state_info.IsName("Idle"))
			{
			}
			else if (anim_state_info.IsName("Dismatle_End"))
			{
				// End state: removes the effect, clears do_process and shows the result message
				// box.
				fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
				_ani_item_taget.SetBool("do_process", false);

				fcSingleton<fcUIManager>.Instance.p_smithing_ui.p_smithing_result.Show_Dismantle_MessageBox();
			}
			else if (anim_state_info.IsName("Dismatle_Process"))
			{
				Process_Dismantle();
			}
			else if (anim_state_info.IsName("Dismantle_Ani"))
			{
				// Destroys any earlier effect before creating a new one, so only one effect exists
				// at a time.
				fcSingleton<fcEffectManager>.Instance.DestroyEffect(_smithing_effect);
				_smithing_effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Smithing_Dismantle_A, _go_effect_position, 70);
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ResultSmithing_Dismantle, true, 1.0f);
			}

			_index_last_anim_state = anim_state_info.shortNameHash;
		}
	}

	/// <summary>
	/// Public entry that behaves exactly like pressing the process button, including the
	/// MatchGameMode check.
	/// </summary>
	public void Process()
	{
		Event_Click(_str_btn_process);
	}
}
