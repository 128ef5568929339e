/*
 * Applies server HP and mana values to battle characters. Entries come from SetData or from the
 * constructor, which copies them into the message's own list. Update walks them in order and, for
 * the character with each uid, sets the value and max of either HP or mana. It shows positive
 * gains as floating numbers for the player's hero and refreshes the world boss, guild tower and
 * character info UI. Outside the battle scene nothing is applied, and Update returns false every
 * time.
 */
using System.Collections.Generic;
using UnityEngine;


public class fcGM_Packet_UpdateHpAndManaAck : fcGameMessage
{
	private List<HpAndManaInfoData> _hp_and_mana_info_list = new List<HpAndManaInfoData>();

	public fcGM_Packet_UpdateHpAndManaAck()
	{
	}

	public fcGM_Packet_UpdateHpAndManaAck(List<HpAndManaInfoData> hp_and_mana_info_list)
	{
		_hp_and_mana_info_list.AddRange(hp_and_mana_info_list);
	}

	public override bool p_is_battle_message	{ get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_UpdateHpAndManaAck UpdateHpAndManaAck = new fcPacket_UpdateHpAndManaAck();
		UpdateHpAndManaAck.ByteToPacket(pData);

		int info_count = UpdateHpAndManaAck.info_count;
		for (int i = 0; i < info_count; i++)
		{
			_hp_and_mana_info_list.Add(UpdateHpAndManaAck.info_list[i]);
		}
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		foreach (HpAndManaInfoData info in _hp_and_mana_info_list)
		{
			fcCharacter target = fcSingleton<fcBattleManager>.Instance.GetCharacter(info.target_uid);
			if (target == null)
			{
				// An unknown uid is skipped, and the entries after it are still applied.
				continue;
			}

			// is_hp picks which pair the entry updates; the other pair is left as it was.
			if ( info.is_hp )
			{
				target.p_hp = info.value;
				target.p_max_hp = info.max_value;
			}
			else
			{
				target.p_mana = info.value;
				target.p_max_mana = info.max_value;
			}

			// Only gains for the player's own hero appear as floating numbers; other characters
			// change without one.
			if ( info.plus_value > 0 )
			{
				if ( target.p_battle_uid == fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_battle_uid )
				{
					fcUIB_DamageInfo battle_property = new fcUIB_DamageInfo();

					battle_property.target = target;
					battle_property.damage = info.plus_value;
					battle_property.eType = info.is_hp ? fcE_DAMAGE_TYPE.PlusHp : fcE_DAMAGE_TYPE.PlusMana;
					battle_property.is_skill = false;

					if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_damageUIMgr.Add(battle_property);
					}
				}
			}

			if (target.p_data_character._character_type == fcE_CHARACTER_TYPE.WorldBoss)
			{
				// 체력이 가득찬 상태일수록, uniq_value가 0에 가깝다.
				int uniq_value = target.p_max_hp - target.p_hp;
				// Like the other UI calls, this one checks p_battle_ui for null.
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
				{
					// With max_hp 1000 and hp 750, the world boss UI receives 250, the damage
					// taken so far.
					fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateWorldbossUI(uniq_value);
				}
			}

			// 공성전 목표물 체력 ui update
			if (target.p_data_character._character_type == fcE_CHARACTER_TYPE.GuildTower)
			{
				// The tower bar is updated only when the battle UI is active and has a tower
				// panel.
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui_active && fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info != null)
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_ui.p_tower_info.SetGuildMatchTowerProgress(target);
				}
			}
			

			// UI Update
			if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
			{
				fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo(target);
			}
		}

		return false;
	}
}
