/*
 * Applies a server battle reward on the client during the battle scene. SetData fills the fields
 * from the packet, or the constructor takes them directly. Update then sets the player's total
 * drop gold and drops gold and an item from the character whose uid is _battle_uid. It also merges
 * the item into the player's drop list, refreshes the drop list UI, and updates the play time or
 * the battle-zone gold score according to the mission type. Outside the battle scene Update does
 * nothing, and it returns false on every path.
 */
using UnityEngine;

public class fcGM_Packet_BattleRewardAck : fcGameMessage
{
	private int _total_gold;
	private int _reward_gold;
	/// <summary>
	/// Starts as an empty reward with type None and zero value, so Update skips the item step
	/// unless the constructor or SetData set a positive value.
	/// </summary>
	private fcRewardData _reward_data = new fcRewardData(fcE_REWARD_TYPE.None, 0, 0);
	private int _battle_uid;

	private float _normal_play_time;

	public fcGM_Packet_BattleRewardAck()
	{
	}

	public fcGM_Packet_BattleRewardAck(int total_gold, int reward_gold, fcRewardData reward_data, int battle_uid, float normal_play_time, float delay_time = 0)
	{
		_total_gold = total_gold;
		_reward_gold = reward_gold;
		// Copies the fields into a new object, so later changes to the caller's reward_data and
		// changes to the stored entry once it joins the drop list don't affect each other.
		_reward_data = new fcRewardData(reward_data.type, reward_data.value, reward_data.count);
		_battle_uid = battle_uid;
		_normal_play_time = normal_play_time;
		_delay_time = delay_time;
	}

	public override bool p_is_battle_message	{ get { return true; } }

	public override void SetData(byte[] pData)
	{
		fcPacket_BattleRewardAck BattleRewardAck = new fcPacket_BattleRewardAck();
		BattleRewardAck.ByteToPacket(pData);

		_total_gold		= BattleRewardAck.total_gold;
		_reward_gold	= BattleRewardAck.reward_gold;
		_reward_data	= new fcRewardData((fcE_REWARD_TYPE)BattleRewardAck.reward_type, BattleRewardAck.reward_value, BattleRewardAck.reward_count);
		_battle_uid		= BattleRewardAck.battle_uid;
		_normal_play_time = BattleRewardAck.normal_play_time;
	}

	public override bool Update()
	{
		if (fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType != fcE_GAMESCENE_TYPE.BattleScene)
		{
			return false;
		}

		// A zero or negative total leaves the previous p_drop_gold in place.
		if (_total_gold > 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_drop_gold = _total_gold;
		}

		fcCharacter target_player = fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero;

		if (_reward_gold != 0)
		{
			fcCharacter owner = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);
			// Without the owner no drop spot exists, so only the gold drop and effect are skipped.
			if (owner != null)
			{
				fcSingleton<fcDropitemManager>.Instance.DropGold(owner, _reward_gold);
				fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.GoldOnMobDead, owner.p_Position + Vector3.up * owner.p_fHeightSize);
			}
		}

		if (_reward_data.value > 0)
		{
			// Matches on value alone, not on type. With an existing entry of value 501 and count 2
			// and a reward of count 3, that entry becomes count 5 and nothing is added.
			fcRewardData reward_data = fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list.Find(delegate(fcRewardData item) { return item.value == _reward_data.value; });
			if (reward_data != null)
			{
				reward_data.count += _reward_data.count;
			}
			else
			{
				// Adds this message's own object, so the drop list keeps a reference to
				// _reward_data.
				fcSingleton<fcPlayerInfo>.Instance.p_drop_item_list.Add(_reward_data);
			}

			// The item is already counted in the list above even when the owner is gone; only the
			// visual drop needs the owner's position.
			fcCharacter owner = fcSingleton<fcBattleManager>.Instance.GetCharacter(_battle_uid);
			if (owner != null)
			{
				fcSingleton<fcDropitemManager>.Instance.DropItem(target_player, _reward_data, owner.p_Position);
			}
		}

		if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
		{
			fcSingleton<fcUIManager>.Instance.p_battle_ui.DropItemUpdateList();
		}

		if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null && fcSingleton<fcBattleManager>.Instance._mission_data != null)
		{
			// Normal, Raid, WorldBoss and GuildMatch take the server's play time. BattleZone
			// instead adds positive reward gold to the hero's score, and refreshes the score UI
			// only when AddBattleZoneScoreGold returns true. Any other mission type changes
			// nothing here.
			switch (fcSingleton<fcBattleManager>.Instance._mission_data._mission_type)
			{
			case fcE_MISSION_TYPE.Normal:
			case fcE_MISSION_TYPE.Raid:
			case fcE_MISSION_TYPE.WorldBoss:
			case fcE_MISSION_TYPE.GuildMatch:
				fcSingleton<fcUIManager>.Instance.p_battle_ui.p_normal_play_time = _normal_play_time;
				break;
			case fcE_MISSION_TYPE.BattleZone:
				if (_reward_gold > 0)
				{
					if (fcSingleton<fcBattleManager>.Instance.AddBattleZoneScoreGold(target_player.p_battle_uid, _reward_gold))
					{
						fcSingleton<fcUIManager>.Instance.p_battle_ui.p_battle_state.UpdateScore();
					}
				}
				break;
			}
		}

		return false;
	}
}
