using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skill deck screen of fcUIG_Select_Skill: the hero's skills as a list (SkillItem1, SkillItem2,
/// ...) and the deck's nine slots (Skill_0 to Skill_8). A clicked skill is selected; a clicked slot
/// then takes it (a skill sits in one slot only); a clicked slot without a selection is emptied.
/// OK sends a changed deck to the server (the ranking match's defence deck always, by its own
/// request with the item deck), whose answer closes the screen (OnCloseCallback), and
/// the caller's callback then goes on; Close leaves without saving.
/// </summary>
public class fcUIG_Select_Skill_Equip : MonoBehaviour
{
	const string _btn_ok = "Btn_OK";
	const string _btn_close = "Btn_Close";
	const string _btn_recommend = "Btn_Recommend";
	const string _btn_load = "Btn_Load";
	const string _btn_save = "Btn_Save";
	const string _slot_name = "Skill_";
	const string _item_name = "SkillItem";
	const int _max_slot = 9;

	fcE_DECK_TYPE _deck_type = fcE_DECK_TYPE.None;
	List<fcSkillSlotInfo> _skill_deck = new List<fcSkillSlotInfo>();
	bool _changed = false;
	int _select_skill_key = 0;

	UIGrid _skill_grid;
	List<fcUIM_SkillItem> _skill_items = new List<fcUIM_SkillItem>();
	fcUIG_Select_Skill_Recommend _skill_recommend_popup;

	#region Parameters
	public fcE_DECK_TYPE p_deck_type { get { return _deck_type; } }
	/// <summary>
	/// The deck as edited on this screen.
	/// </summary>
	public List<fcSkillSlotInfo> p_skill_deck { get { return _skill_deck; } }
	public fcUIG_Select_Skill_Recommend p_skill_recommend_popup { get { return _skill_recommend_popup; } }
	/// <summary>
	/// Called once after a save, when the screen closes.
	/// </summary>
	public Callback p_On_Close { get; set; }
	/// <summary>
	/// Item deck chosen on the ranking match setup; sent with OK.
	/// </summary>
	public fcE_ITEM_DECK_TYPE p_select_item_deck { get; set; }
	#endregion

	void Awake()
	{
		fcGameObject.FindComponent<UIGrid>(gameObject, "SkillList_Grid", ref _skill_grid, Define.ContainInactive);
		fcGameObject.FindComponent<fcUIG_Select_Skill_Recommend>(gameObject, "UIG_Select_Skill_Recommend", ref _skill_recommend_popup, Define.ContainInactive);

		fcUIEventButton.EventClick(gameObject, _btn_ok, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_close, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_recommend, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_load, fcE_SOUND_TYPE.Button);
		fcUIEventButton.EventClick(gameObject, _btn_save, fcE_SOUND_TYPE.Button);
		for (int i = 0; i < _max_slot; ++i)
			fcUIEventButton.EventClick(gameObject, _slot_name + i.ToString(), fcE_SOUND_TYPE.Button);
	}

	public void Show(bool show, fcE_DECK_TYPE deck_type)
	{
		Transform owner = transform.parent;
		while (owner != null && owner.GetComponent<fcUIG_Select_Skill>() == null)
			owner = owner.parent;
		if (owner != null)
			owner.gameObject.SetActive(show);
		gameObject.SetActive(show);

		if (show == false)
		{
			if (_skill_recommend_popup != null && _skill_recommend_popup.gameObject.activeSelf)
				_skill_recommend_popup.Show(false);
			return;
		}

		fcCharacter hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
		_deck_type = deck_type;
		p_select_item_deck = hero.p_cur_deck_type;
		_changed = false;
		_select_skill_key = 0;

		_skill_deck = _CopyDeck(hero.p_skill_controller.GetSkillDeckList(_deck_type));
		_CreateSkillList();
		_UpdateSlots();
		UpdateBattlePoint();

		if (_skill_recommend_popup != null)
			_skill_recommend_popup.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the selection marker of every skill in the list.
	/// </summary>
	public void ResetSelect()
	{
		foreach (fcUIM_SkillItem item in _skill_items)
			item.Select(false);
		_select_skill_key = 0;
	}

	/// <summary>
	/// Selects a skill for the next slot click; with equip it goes into the first free slot at once.
	/// </summary>
	public void SelectSkill(int skill_key, bool equip)
	{
		_select_skill_key = skill_key;
		if (equip == false)
			return;

		for (int i = 0; i < _max_slot; ++i)
		{
			if (_IsLocked(i) == false && _skill_deck.Find(slot => slot._slot_index == i) == null)
			{
				ClickSlotByIndex(i);
				return;
			}
		}
	}

	public void ClickItemByIndex(int index)
	{
		if (index < 0 || index >= _skill_items.Count)
			return;

		ResetSelect();
		_skill_items[index].Select(true);
		SelectSkill(_skill_items[index].p_key, false);
	}

	public void ClickSlotByIndex(int index)
	{
		if (index < 0 || index >= _max_slot || _IsLocked(index))
			return;

		fcSkillController controller = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller;
		if (_select_skill_key != 0)
		{
			fcSkillSlotInfo old_slot = _skill_deck.Find(slot => slot._skill_key == _select_skill_key);
			if (old_slot != null)
				_skill_deck.Remove(old_slot);
			controller.SetSkillDeckInfo(_skill_deck, index, _select_skill_key);
			ResetSelect();
		}
		else
		{
			controller.SetSkillDeckInfo(_skill_deck, index, 0);
		}

		_changed = true;
		_UpdateSlots();
		UpdateBattlePoint();
	}

	/// <summary>
	/// Loads a spare deck into the deck being edited.
	/// </summary>
	public void SetSpareDeck(List<fcSkillSlotInfo> deck)
	{
		_skill_deck = _CopyDeck(deck);
		_changed = true;
		ResetSelect();
		_UpdateSlots();
		UpdateBattlePoint();
	}

	/// <summary>
	/// Keeps the deck being edited as the hero's deck of the given type.
	/// </summary>
	public void SaveDeck(fcE_DECK_TYPE deck_type)
	{
		fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.SetSkillDeckInfo(deck_type, _CopyDeck(_skill_deck));
	}

	public void UpdateBattlePoint()
	{
		int point = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.GetSkillListBattlePoint(ref _skill_deck);
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "BattlePoint_Label", fcSingleton<fcGameText>.Instance.GetNumberComma(point), false);
	}

	/// <summary>
	/// The deck is saved: the screen closes and the caller's callback runs.
	/// </summary>
	public void OnCloseCallback()
	{
		Callback cb = p_On_Close;
		p_On_Close = null;
		Show(false, _deck_type);
		if (cb != null)
			cb();
	}

	public void Event_Click(string strName)
	{
		if (strName == _btn_ok)
		{
			fcCharacter hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
			if (p_select_item_deck != hero.p_cur_deck_type)
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UpdateItemDeckReq(hero.p_Uid, p_select_item_deck);

			if (_deck_type == fcE_DECK_TYPE.RankingMatchDefense)
				fcSingleton<fcNetManager>.Instance.m_packetHandler_RankingMatch.Packet_UpdateRankingMatchDeckInfoReq(_skill_deck, (int)p_select_item_deck);
			else if (_changed)
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_UpdateDeckInfoReq(_skill_deck, _deck_type);
			else
				OnCloseCallback();
		}
		else if (strName == _btn_close)
		{
			p_On_Close = null;
			Show(false, _deck_type);
		}
		else if (strName == _btn_recommend)
		{
			fcCharacter hero = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_GetPlayerSkillRankListReq(hero.p_character_type, _deck_type);
		}
		else if (strName == _btn_load)
		{
			fcSingleton<fcUIManager>.Instance.p_spare_skill.Show(true, fcUIG_Spare_Skill.UIType.B_Load);
		}
		else if (strName == _btn_save)
		{
			fcSingleton<fcUIManager>.Instance.p_spare_skill.Show(true, fcUIG_Spare_Skill.UIType.B_Save);
		}
		else if (strName.StartsWith(_slot_name))
		{
			int index = 0;
			if (int.TryParse(strName.Substring(_slot_name.Length), out index))
				ClickSlotByIndex(index);
		}
	}

	bool _IsLocked(int index)
	{
		int level = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_level;
		return fcSingleton<fcDataManager>.Instance._other_data.CheckSkillstoneIndexRestrictionLevel(index + 1, level) > 0;
	}

	List<fcSkillSlotInfo> _CopyDeck(List<fcSkillSlotInfo> deck)
	{
		List<fcSkillSlotInfo> copy = new List<fcSkillSlotInfo>();
		if (deck == null)
			return copy;

		foreach (fcSkillSlotInfo slot in deck)
		{
			fcSkillSlotInfo info = new fcSkillSlotInfo();
			info._skill_key = slot._skill_key;
			info._slot_index = slot._slot_index;
			copy.Add(info);
		}
		return copy;
	}

	/// <summary>
	/// One list item per owned skill, in key order, named SkillItem1, SkillItem2, ...
	/// </summary>
	void _CreateSkillList()
	{
		foreach (fcUIM_SkillItem item in _skill_items)
		{
			if (item != null)
				Destroy(item.gameObject);
		}
		_skill_items.Clear();

		if (_skill_grid == null)
			return;

		List<int> keys = new List<int>();
		foreach (fcSkill skill in fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.p_skill_list.Values)
		{
			if (skill != null && skill.p_skill_grade > 0 && skill.p_data_skill._order > 0)
				keys.Add(skill.p_data_skill._key);
		}
		keys.Sort();

		Dictionary<int, fcSkill> skill_list = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.p_skill_list;
		foreach (int key in keys)
		{
			fcUIM_SkillItem item = fcSingleton<fcUIManager>.Instance.CreateUI<fcUIM_SkillItem>(_skill_grid.transform, "UIM_SkillItem", true);
			if (item == null)
				continue;

			item.gameObject.name = _item_name + (_skill_items.Count + 1).ToString();
			fcSkillItemInfo info = new fcSkillItemInfo();
			info.info = skill_list[key];
			info.type = _deck_type;
			item.SetData(info);
			_skill_items.Add(item);
		}

		_skill_grid.repositionNow = true;
	}

	/// <summary>
	/// Slot icons and locks from the deck being edited, and the equipped marks of the list.
	/// </summary>
	void _UpdateSlots()
	{
		for (int i = 0; i < _max_slot; ++i)
		{
			GameObject slot_obj = fcGameObject.FindChild(gameObject, _slot_name + i.ToString());
			if (slot_obj == null)
				continue;

			GameObject lock_object = fcGameObject.FindChild(slot_obj, "Lock");
			if (lock_object != null)
				lock_object.SetActive(_IsLocked(i));

			UITexture icon = null;
			fcGameObject.FindComponent<UITexture>(slot_obj, "Icon", ref icon, Define.ContainInactive);
			if (icon == null)
				continue;

			fcSkillSlotInfo slot = _skill_deck.Find(item => item._slot_index == i);
			fcDataInfoSkill data = slot != null ? fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill>(slot._skill_key, fcE_DATAINFO_TYPE.Skill) : null;
			if (data == null)
				icon.mainTexture = null;
			else
				fcSingleton<fcUIManager>.Instance.CreateTexture(icon, data._icon_name, fcE_CREATE_TEXTRUE_OPETION.Not_Transparant);
		}

		foreach (fcUIM_SkillItem item in _skill_items)
			item.DeckSelected(_skill_deck);
	}
}
