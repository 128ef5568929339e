/*
 * Runs a character's death. Start notifies the character, then either tears down its visuals and
 * plays the death clip, or, when there is no game object yet, leaves Update to retry that until
 * one exists. Non-hero characters end up flagged through p_destroy_object: after a timer, after a
 * fade that starts once the death clip stops, or at once when no Death clip exists. _is_update
 * gates all per-frame work, and the two timers use -1 to mean unset.
 */
using UnityEngine;

public class fcAIStateDead : fcAIState
{
	/// <summary>
	/// Set once _ProcessDead has run, so Update stops retrying it and switches to watching for the
	/// end of the death clip.
	/// </summary>
	bool _set_process_dead = false;
	bool _is_update = false;
	/// <summary>
	/// Seconds left of the alpha fade; -1 means no fade has started. Update sets it to 5 once the
	/// death clip ends.
	/// </summary>
	float _update_time = -1.0f;
	/// <summary>
	/// Seconds until the object is flagged for destruction; -1 means unset.
	/// </summary>
	float _destroy_time = -1.0f;

	public fcAIStateDead()
	{
	}

    public override fcE_AI_STATE GetStateType()
    {
        return fcE_AI_STATE.Dead;
    }

    public override void Start()
    {
		_update_time = -1.0f;
		_destroy_time = -1.0f;

        _character.OnDead(null);

		if(null != _character.m_GameObject)
			_ProcessDead();
		else
		{
			// Without a game object there is nothing to tear down yet. Update keeps retrying
			// _ProcessDead, and this 0.1 s countdown still flags destruction when it runs out.
			_destroy_time = 0.1f;
			_is_update = true;
		}
    }

	void _ProcessDead()
	{
		_set_process_dead = true;

		//사망한 다음부터는 Collider 제거
		_character.m_GameObject.GetComponent<Collider>().enabled = false;

		//사망한 다음부터는 상태이상 제거, 데스가 들어갈 수 있도록 재생되는 무한 이펙트는 전부 없앤다.
		_character.RemoveEffect_Maker(fcEffectMarker.eMarkingPosition.Root, "abnormal_seal00");
		_character.RemoveEffect_Maker(fcEffectMarker.eMarkingPosition.Root, "abnormal_Boss01");

		//사망한 다음부터는 RedCircle제거
		fcTagetCircle.DisalbeTagetCircle(_character.m_GameObject);

		//사망한 다음부터는 OutLine제거
		fcCharacter_OutLine.DisableOutLine(_character.m_GameObject);
		fcCharacter_OutLine.DisableSilhouette(_character.m_GameObject);

		_is_update = false;
		// With a Death clip, a non-hero gets a 10 s fallback timer that the fade below normally
		// replaces. A hero just plays the clip and stops updating.
		if (_character.m_AnimationController.FindAnimation("Death") != null)
		{
			if (_character.p_IsPlayerHero == false)
			{
				_destroy_time = 10.0f;
				_is_update = true;
			}
			_character.Play("Death", string.Empty, 1, 0.0f);
		}
		else if (_character.p_IsPlayerHero == false)
		{
			// With no Death clip, a non-hero is flagged for destruction at once, while a hero is
			// left as it is.
			_character.p_destroy_object = true;
		}
	}

    public override void Update()
    {
		_UpdateSkillMonsterMove();

		if( _is_update == false)
		{
			return;
		}

		if(_set_process_dead == false)
		{
			if(null != _character.m_GameObject)
				_ProcessDead();
		}
		else
		{
			//몬스터는 죽는 애니매이션이 끝나면 5초 동안 알파값 조절을 하여 사라지게 만든다.
            if (_character.p_IsPlayerHero == false &&
                _update_time < 0.0f &&
                _character.m_AnimationController.IsPlaying("Death") == false)
            {
                _update_time = 5.0f;
				// Clearing the 10 s fallback leaves the 5 s fade as the only countdown, so
				// destruction lines up with the end of the fade.
				_destroy_time = -1.0f;
                fcTimer_CharacterAlpha.Begin(_character.m_GameObject, _update_time, 0);
            }
		}

		if(_update_time > 0.0f || _destroy_time > 0.0f)
		{
			//몬스터는 알파값이 사라질 시점에 삭제
			if(_destroy_time > 0.0f)
				_destroy_time -= Time.deltaTime;

			if(_update_time > 0.0f)
				_update_time -= Time.deltaTime;

			// The -1 checks keep an unset timer from counting as expired. For example,
			// _update_time falls from 5 to 0 or below after about 5 s of deltaTime, which ends
			// updating and flags destruction.
			if((_update_time != -1.0f && _update_time <= 0.0f) || (_destroy_time != -1.0f && _destroy_time <= 0.0f))
			{
                _is_update = false;
                _update_time = 0;
				_destroy_time = 0;
				_character.p_destroy_object = true;
			}
		}
    }
}
