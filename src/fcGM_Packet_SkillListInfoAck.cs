/*
 * Applies server cooldown times to the player hero's skills. SetData appends each key and time at
 * matching indices of two parallel lists. Update, in the battle scene only, looks up each key
 * among the hero's battle skills and sets its current cooldown, skipping keys the hero lacks.
 * Update returns false every time.
 */
using System.Collections.Generic;



public class fcGM_Packet_SkillListInfoAck : fcGameMessage
{
	/// <summary>
	/// Index i of this list pairs with index i of _skill_time_list.
	/// </summary>
	private List<int> _skill_key_list = new List<int>();
	private List<float> _skill_time_list = new List<float>();

	public fcGM_Packet_SkillListInfoAck()
	{
	}

	public override bool p_is_battle_message	{ get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_SkillListInfoAck SkillListInfoAck = new fcPacket_SkillListInfoAck();
		SkillListInfoAck.ByteToPacket(pData);

		int info_count = SkillListInfoAck.info_count;
		// Appends to whatever the lists already hold.
		for (int i = 0; i < info_count; ++i)
		{
			_skill_key_list.Add(SkillListInfoAck.skill_key_list[i]);
			_skill_time_list.Add(SkillListInfoAck.skill_time_list[i]);
		}
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		for (int i = 0; i < _skill_key_list.Count; i++)
		{
			fcSkill skill = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_skill_controller.FindBattleSkill(_skill_key_list[i]);
			if (skill == null)
			{
				continue;
			}

			skill.p_current_cooltime = _skill_time_list[i];
		}

		return false;
	}
}
