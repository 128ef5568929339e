/*
 * Starts a skill and, when the attack timer taken from _param2 fires, releases any bullet and
 * relocates the character. With a positive _param1 speed it force-moves until arrival; otherwise
 * it snaps straight to p_target_position.
 */
using UnityEngine;

public class fcAIStateWarp : fcAIState
{
	float _move_speed = 0.0f;
	bool _move_start = false;

	public fcAIStateWarp()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Warp;
    }

    public override void Start()
    {
		_character.StartSkill(p_use_skill);

		SetAttackTime(this.GetParam()._param2);
		_move_start = false;
		_PlaySkillAnimation();

		_move_speed = this.GetParam()._param1;
        if (_character.p_is_no_rotation == false 
			&& p_use_skill.IsChangeTargetDir())
            _character.SetTargetDir(p_use_skill.IsUseTarget(), true, p_use_skill.p_data_skill._is_reverse_target_dir);
    }

    public override void Update()
    {
		if(true == UpdateSetAttackTime())
		{
			p_use_skill.RunStartSkill();

			if(p_use_skill.IsUseBullet() == true)
			{
                _character.CreateBullet(p_use_skill.p_data_skill._ani_name, p_use_skill, new Vector2(p_target_position.x, p_target_position.z));
			}
			_move_start = true;
		}

		if (true == _move_start)
		{
			if(_move_speed > 0.0f)
			{
				bool check = _character.ForceMoveToPosition(_move_speed, false);
				if (true == check)
				{
					_is_done = true;
				}
			}
			else
			{
				// A zero or negative speed relocates the character in a single frame; only the x
				// and z of the target position are passed.
				_character.SetPosition(p_target_position.x, p_target_position.z);
				_is_done = true;
			}
		}
    }
}
