/*
 * Adds or removes one abnormal status on a character and mirrors the change in the battle UI. The
 * message is built in code with the target, attacker, status data and definition, and it has no
 * packet step. Update waits until the target has a GameObject, then applies the add or remove
 * through the target's abnormal controller. Next it updates the player's abnormal list, or the
 * boss HP panel when that panel shows the target. Last it refreshes the condition skill effects.
 */
using UnityEngine;

public class fcGM_SetAbnormal : fcGameMessage
{
	private fcCharacter _target;
	private fcCharacter _attacker;
	private AbnormalInfoData _abnormal_info;
	private fcDataInfoAbnormal _data_abnormal;

	public fcGM_SetAbnormal(fcCharacter target, fcCharacter attacker, AbnormalInfoData abn_info, fcDataInfoAbnormal data_abnormal)
	{
		_target = target;
		_attacker = attacker;
		_abnormal_info = abn_info;
		_data_abnormal = data_abnormal;
	}

	public override bool p_is_battle_message	{ get { return true; } }

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		// Returns true with a 0.1 delay, so the message runs again until the target's GameObject
		// exists.
		if (_target.m_GameObject == null)
		{
			_delay_time = 0.1f;
			return true;
		}

		fcAbnormal abnormal = null;
		bool is_add = true;
		// A positive abnormal_key means add; zero or less means remove by abnormal_uid.
		if (_abnormal_info.abnormal_key > 0)
		{
			abnormal = _target.p_abnormal_controller.AddAbnormal(_data_abnormal, _abnormal_info.abnormal_uid, _abnormal_info.skill_level, _abnormal_info.skill_grade, _attacker, _abnormal_info.abnormal_time, _abnormal_info.stack_count);
			is_add = true;
			if (abnormal == null)
			{
				// A failed add stops here, so no UI step runs.
				return false;
			}
		}
		else
		{
			_target.p_abnormal_controller.RemoveAbnormal(_abnormal_info.abnormal_uid);
			is_add = false;
		}

		if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
		{
			// The player's hero is matched by p_Uid, while the boss panel below is matched by
			// object reference.
			if (fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_Uid == _target.p_Uid)
			{
				if (is_add)
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.AddAbnormal(abnormal);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.p_battle_ui.RemoveAbnormal(_abnormal_info.abnormal_uid);
				}
			}

			// 보스 이상상태
			else if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_boss_hp != null)
			{
				if (fcSingleton<fcUIManager>.Instance.p_battle_ui.p_boss_hp.p_target == _target)
				{
					if (is_add)
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_boss_hp.SetAbnormal(_target, abnormal);
					}
					else
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_boss_hp.RemoveAbnormal(_target, _abnormal_info);
					}
				}
			}

			// 이상상태 시전 중 조건 UI
			fcSingleton<fcUIManager>.Instance.p_battle_ui.ConditionSkillEffect();
		}

		return false;
	}
}
