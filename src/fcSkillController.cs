/*
 * Manages one character's skills. It keeps the owned skills and a parallel PvP copy of each,
 * per-deck slot assignments, and the battle list of skills actually in play. AddSkill builds both
 * variants through _CreateSkill, which chooses a subclass from the skill type and, for the player
 * hero, rejects skills of another character type. InitBattleSkill rebuilds the battle list from
 * base and additional skills, then, for the player hero, from the tutorial keys or the mission's
 * deck. ApplyBattleSkill must follow it to set up abnormals, passives, cooldowns and reinforce
 * stats, and UpdateBattleSkill then drives each battle skill every frame. The battle-point methods
 * sum per-skill points over all owned skills or over one deck.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcSkillController {

	protected fcCharacter												_character;

	protected Dictionary<int, fcSkill>									_skill_list = new Dictionary<int, fcSkill> ();
	/// <summary>
	/// Keyed by the key of the data each copy was built from. That is the normal skill's data when
	/// no PvP entry exists.
	/// </summary>
	protected Dictionary<int, fcSkill>									_pvp_skill_list = new Dictionary<int, fcSkill> ();

	// skill deck
	private Dictionary<fcE_DECK_TYPE, List<fcSkillSlotInfo>>			_skill_deck_list = new Dictionary<fcE_DECK_TYPE, List<fcSkillSlotInfo>>();

	// 하단에 편성된 스킬 리스트
	protected Dictionary<int, fcSkill>									_battle_skill_list		= new Dictionary<int, fcSkill>();

	public Dictionary<int, fcSkill> p_skill_list {
		get{ return _skill_list;}
	}

	public fcSkillController(fcCharacter character) {
		_character = character;

		_skill_list.Clear ();
		_pvp_skill_list.Clear ();
	}

	public Dictionary<int, fcSkill> GetBattleSkillList() {
		return _battle_skill_list;
	}

	public void ClearSkillList() {
		_skill_list.Clear ();
		_pvp_skill_list.Clear ();
		_battle_skill_list.Clear ();
		_skill_deck_list.Clear ();
	}

	public fcSkill AddSkill(fcDataInfoSkill data_skill, int skill_level, int grade, int point, int reinforce_level) {
		// An owned skill is returned unchanged, without applying the new level or grade;
		// UpdateSkillInfo does that. A PvP copy is made only when the normal skill is created. A
		// rejected skill adds nothing and returns null.
		fcSkill skill = FindSkill (data_skill._key);
		if (skill == null) {
			skill = _CreateSkill (data_skill, skill_level, grade, _character, point, reinforce_level);
			if (skill != null) {
				_skill_list.Add (data_skill._key, skill);		

				fcDataInfoSkill pvp_data = null;
				fcDataInfoSkill pvp_info = fcSingleton<fcDataManager>.Instance.GetDataInfoPVPSkill (data_skill._key);
				if (pvp_info != null) {
					pvp_data = pvp_info;
				} else {
					pvp_data = data_skill;
				}

				fcSkill pvp_skill = _CreateSkill (pvp_data, skill_level, grade, _character, point, reinforce_level);
				if (pvp_skill != null) {
					_pvp_skill_list.Add (pvp_data._key, pvp_skill);
				}
		
			}
		}

		return skill;
	}

	/// <summary>
	/// Updates both variants in place, or creates them when missing. In that case the PvP block
	/// below writes the same values again.
	/// </summary>
	public void UpdateSkillInfo ( fcDataInfoSkill data_skill, int skill_level, int grade, int point, int reinforce_level ) {
		fcSkill skill = FindSkill (data_skill._key);
		if (skill != null) {
			skill.p_skill_point = point;
			skill.p_skill_level = skill_level;
			skill.p_skill_grade = grade;
			skill.p_reinforce_level = reinforce_level;
		} else {
			AddSkill (data_skill, skill_level, grade, point, reinforce_level);
		}

		fcSkill pvp_skill = FindPVPSkill (data_skill._key);
		if (pvp_skill != null) {
			pvp_skill.p_skill_point = point;
			pvp_skill.p_skill_level = skill_level;
			pvp_skill.p_skill_grade = grade;
			pvp_skill.p_reinforce_level = reinforce_level;
		}
	}

	public fcSkill	AddBattleSkill (fcDataInfoSkill data_skill, int skill_level, int grade, int index, int point, int reinforce_level) {
		
		fcSkill skill = FindSkill (data_skill._key);
		if (skill == null) {
			// A skill created here is not stored in _skill_list; it exists only in the battle
			// list.
			skill = _CreateSkill (data_skill, skill_level, grade, _character, point, reinforce_level);
		}

		if (skill != null) {
			AddBattleSkill (skill, index);
		}

		return skill;
	}

	public void AddBattleSkill ( fcSkill skill, int index ) {
		// Skills with grade 0 or below never enter battle. That includes base skills when the
		// character's base grade is 0.
		if( skill.p_skill_grade <= 0 ) {
			return;
		}

		fcSkill find_skill = FindBattleSkill (skill.p_data_skill._key);
		// On a duplicate key the stored entry stays, but the passed skill's position is still
		// overwritten.
		if (find_skill == null) {
			_battle_skill_list.Add (skill.p_data_skill._key, skill);
		}
		skill.skill_position = index;
	}

	public void RemoveSkill (fcDataInfoSkill data_skill) {
		// Leaves the battle list and the decks untouched.
		_skill_list.Remove (data_skill._key);
		_pvp_skill_list.Remove (data_skill._key);
	}

	public fcSkill FindSkill (int skill_key) {
		fcSkill skill;
		if (_skill_list.TryGetValue (skill_key, out skill)) {
			return skill;
		}

		return null;
	}

	public fcSkill FindPVPSkill (int skill_key) {
		fcSkill skill;
		if (_pvp_skill_list.TryGetValue (skill_key, out skill)) {
			return skill;
		}

		return null;
	}

	// 배틀에 필요한 스킬 리스트 구성하기.
	public void	InitBattleSkill(fcDataInfoMission data_mission) {
		_battle_skill_list.Clear ();

		// Base and added skills take consecutive positions, e.g. two base skills and one added
		// skill get 0, 1 and 2. Deck skills use their own slot indices.
		int	 index = 0;

		// 기본 스킬
		List<fcDataInfoSkill> base_skill_list = _character.p_Info._data_character._base_skill_list;
		if (data_mission != null) {
			if (data_mission._is_apply_pvp_skill) {
				// PvP missions swap the base list. The added list is swapped only when a PvP
				// version of it exists.
				base_skill_list = _character.p_Info._data_character._base_pvp_skill_list;
			}
		}

		foreach (var skill in base_skill_list) {
			AddBattleSkill (skill, _character.p_base_skill_level, _character.p_base_skill_grade, index++, 0, 0);
		}

		if( _character.p_add_skill_list != null ) {
			List<fcDataInfoSkill> add_skill_list = _character.p_add_skill_list;
			if (data_mission != null) {
				if (data_mission._is_apply_pvp_skill && _character.p_add_pvp_skill_list != null) {
					add_skill_list = _character.p_add_pvp_skill_list;
				}
			}

			foreach (var skill in add_skill_list) {
				AddBattleSkill (skill, _character.p_base_skill_level, _character.p_base_skill_grade, index++, 0, 0);
			}
		}

		// 플레이어블인 경우.
		if (_character.p_IsPlayerHero) {
			if (data_mission != null) {
				if (data_mission._mission_type == fcE_MISSION_TYPE.Tutorial) {
					_ApplyTutorialSkill ();
				} else {
					// 덱에 편성된 스킬 적용. PVP 스킬이 적용되는 미션이면 PVP 스킬을 먼저 찾는다.
					List<fcSkillSlotInfo>	skill_list = GetSkillDeckList( data_mission._deck_type );
					if (skill_list != null) {
						foreach (fcSkillSlotInfo item in skill_list) {
							fcSkill skill = null;
							// Prefers the PvP copy and falls back to the normal skill. A key
							// already in the battle list, such as a base skill, keeps the earlier
							// entry.
							if (data_mission._is_apply_pvp_skill) {
								skill = FindPVPSkill (item._skill_key);
							}
							if (skill == null) {
								skill = FindSkill (item._skill_key);
							}

							if (skill != null) {
								AddBattleSkill (skill, item._slot_index);
							}
						}
					}
				}
			}
		}

	}

	private void _ApplyTutorialSkill() {
		// Tutorial skills are created at level 1 and grade 1, with positions restarting from 0.
		List<int> skill_list = fcSingleton<fcDataManager>.Instance._other_data.GetTutorialSkillKey( _character.p_data_character._character_type );

		if (skill_list != null) {
			int index = 0;
			foreach (var skill in skill_list) {
				fcDataInfoSkill skill_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSkill> (skill, fcE_DATAINFO_TYPE.Skill);

				if (skill_info != null) {
					AddBattleSkill (skill_info, 1, 1, index++, 0, 0);
				}
			}
		}
	}

	public fcSkill FindBattleSkill (int skill_key) {
		fcSkill skill;
		if (_battle_skill_list.TryGetValue (skill_key, out skill)) {
			return skill;
		}

		return null;
	}

	public void UpdateBattleSkill() {
		foreach(var skill in _battle_skill_list.Values) {
			skill.Update ();
		}
	}

	// 스킬의 종류에 따라 새로운 스킬 클래스를 생성하여 리턴한다.
	protected virtual fcSkill _CreateSkill(fcDataInfoSkill data_skill, int skill_level, int grade, fcCharacter character, int point, int reinforce_level) {
		// For the player hero, a skill of another character type returns null, and callers skip
		// it.
		if (character.p_IsPlayerHero) {
			if (character.p_data_character._character_type != data_skill._character_type) {
				return null;
			}
		}

		fcSkill new_skill = null;
		switch (data_skill._skill_type) {
			case fcE_SKILL_TYPE.Aura:
				new_skill = new fcSkill_Aura (data_skill, skill_level, character);
				break;
			case fcE_SKILL_TYPE.Target:
				new_skill = new fcSkill_Target (data_skill, skill_level, character);
				break;
			// Passive skills need no subclass; ApplyPassiveSkill in the base class handles them.
			case fcE_SKILL_TYPE.Passive:
				new_skill = new fcSkill (data_skill, skill_level, character);
				break;
			case fcE_SKILL_TYPE.Position:
				new_skill = new fcSkill_Position (data_skill, skill_level, character);
				break;
			case fcE_SKILL_TYPE.RangeMoving:
				new_skill = new fcSkill_RangeMoving (data_skill, skill_level, character);
				break;
			case fcE_SKILL_TYPE.Range:
				new_skill = new fcSkill_Range (data_skill, skill_level, character);
				break;
			case fcE_SKILL_TYPE.Rush:
				new_skill = new fcSkill_Rush (data_skill, skill_level, character);
				break;
			case fcE_SKILL_TYPE.ForceMove:
				new_skill = new fcSkill_ForceMove (data_skill, skill_level, character);
				break;
			default:
				new_skill = new fcSkill (data_skill, skill_level, character);
				break;
		}

		// Grade, point and reinforce level are set after construction because the constructors
		// take only the level.
		if (new_skill != null) {
			new_skill.p_skill_grade = grade;
			new_skill.p_skill_point = point;
			new_skill.p_reinforce_level = reinforce_level;
		}

		return new_skill;
	}

	public void ApplyBattleSkill() {
		foreach(var skill in _battle_skill_list.Values) {
			// AddAbnormalList must come before ApplyPassiveSkill, which reads the list.
			// ResetCooltime() then leaves every battle skill ready.
			skill.AddAbnormalList();

			skill.ApplyPassiveSkill();

			skill.ResetCooltime (); // 초기화
			skill.ApplyReinforceLevelStat ();
		}
	}

	public void ResetCooltime(bool skill_use = false) {
		foreach (var skill in _battle_skill_list.Values) {
			skill.ResetCooltime (skill_use);
		}
	}

	public void Reset() {
		// Resets both variants of every owned skill. Battle-only skills created by AddBattleSkill
		// are not reached.
		foreach (var skill in _skill_list.Values) {
			skill.p_abnormal_list.Clear ();
			skill.Reset ();
			skill.ResetCooltime (false);
		}

		foreach (var pvp_skill in _pvp_skill_list.Values) {
			pvp_skill.p_abnormal_list.Clear ();
			pvp_skill.Reset ();
			pvp_skill.ResetCooltime (false);
		}
	}

	public List<fcSkillSlotInfo> GetSkillDeckList(fcE_DECK_TYPE type) {
		// Returns null for a deck type never set; callers must check for it.
		if (_skill_deck_list.ContainsKey (type) == false) {
			return null;
		}
		return _skill_deck_list[type];
	}

	public bool	SetSkillDeckInfo(fcE_DECK_TYPE type, int slot, int key) {
		// Slot -1 and deck types that EnableDeckList refuses are rejected, and the deck is left
		// unchanged.
		if (slot == -1) {
			return false;
		}

		if (fcDataManager.EnableDeckList (type) == false) {
			return false;
		}

		if (_skill_deck_list.ContainsKey (type) == false) {
			_skill_deck_list [type] = new List<fcSkillSlotInfo> ();
		}

		return SetSkillDeckInfo (_skill_deck_list [type], slot, key);
	}

	public bool	SetSkillDeckInfo(fcE_DECK_TYPE type, List<fcSkillSlotInfo> info_list) {
		if (info_list == null) {
			info_list = new List<fcSkillSlotInfo> ();
		} else {
			// The list is copied so later edits to the caller's list do not alter the stored deck.
			info_list = new List<fcSkillSlotInfo> (info_list);
		}

		if (_skill_deck_list.ContainsKey (type) == false) {
			_skill_deck_list.Add (type, info_list);
		} else {
			_skill_deck_list [type] = info_list;
		}

		return true;
	}

	public bool SetSkillDeckInfo(List<fcSkillSlotInfo> deck_list, int slot, int key) {
		if (deck_list == null) {
			return false;
		}

		fcSkillSlotInfo find = deck_list.Find( item => item._slot_index == slot );
		// Key 0 clears the slot, and clearing an empty slot changes nothing. Any other key updates
		// the slot's entry or appends a new one.
		if (key == 0) {
			deck_list.Remove (find);
			return true;
		} else {
			if (find == null) {
				find = new fcSkillSlotInfo ();
				deck_list.Add (find);
			}

			find._skill_key = key;
			find._slot_index = slot;
		}

		return true;
	}

	public void SkillDeckClear() {
		_skill_deck_list.Clear ();
	}

	public int GetSkillListBattlePoint(ref List<fcSkillSlotInfo> skill_list) {
		int point = 0;
		if (skill_list != null) {
			// Deck keys that are not owned skills are skipped. A null list gives 0.
			for (int i = skill_list.Count - 1; i >= 0; --i) {
				fcSkill skill = FindSkill (skill_list [i]._skill_key);
				if (skill != null) {
					point += skill.GetSkillBattlePoint ();
				}
			}
		}

		return point;
	}

	public int GetAllSkillBattlePoint() {
		int point = 0;

		foreach (var skill in _skill_list.Values) {
			// Counts only skills with a positive grade and a data _order above 0.
			if ((skill != null) && (skill.p_skill_grade > 0) && (skill.p_data_skill._order > 0)) {
				int skill_point = skill.GetSkillBattlePoint ();

				point += skill_point;
			}
		}

		return point;
	}

	public int GetSkillDeckBattlePoint(fcE_DECK_TYPE deck_type) {
		List<fcSkillSlotInfo> skill_deck = GetSkillDeckList (deck_type);

		// A deck type never set yields a null list and so a total of 0.
		return GetSkillListBattlePoint (ref skill_deck);
	}
}
