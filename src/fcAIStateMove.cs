/*
 * Runs the character toward its move target and ends with BattleIdle when MoveToTarget reports
 * arrival. For non-heroes, _param1 picks a fear or a return speed from shared data. Any other
 * value leaves _move_speed as it was, which is zero on a fresh instance.
 */
using UnityEngine;

public class fcAIStateMove : fcAIState
{
	float _move_speed;

	public fcAIStateMove()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Move;
    }

    public override void Start()
    {
		_character.Play("BattleRun");
		_character.SetTargetDir(false);

		if(_character.p_IsPlayerHero == false)
		{
			if(_param._param1 == (int)fcE_MONSTER_MOVE_TYPE.Fear)
			{
				_move_speed = fcSingleton<fcDataManager>.Instance._other_data._monster_fear_move_speed;
			}
			else if(_param._param1 == (int)fcE_MONSTER_MOVE_TYPE.RebornMove)
			{
				_move_speed = fcSingleton<fcDataManager>.Instance._other_data._monster_return_move_speed;
			}
		}

        if (_character.m_GameObject != null)
        {
            // A character with p_is_not_picking, on a team other than the player hero's and not
            // hidden, is put back on the character layer, and its battle UI info is refreshed.
            if (_character.p_is_not_picking && _character.p_team_id != fcSingleton<fcPlayerInfo>.Instance.m_PlayerHero.p_team_id && _character.IsAbnormalState(fcE_ABNORMAL_TYPE.Hide) == false)
            {
                _character.m_GameObject.layer = fcSingleton<fcLayer>.Instance.p_character;

                if (fcSingleton<fcUIManager>.Instance.p_battle_ui != null)
                    fcSingleton<fcUIManager>.Instance.p_battle_ui.UpdateCharacterInfo(_character);
            }

        }
    }

    public override void Update()
    {
        if(_character.MoveToTarget(false, _move_speed))
        {
            _is_done = true;
            _character.Play("BattleIdle");
        }
    }
}
