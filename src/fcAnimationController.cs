/*
 * Wraps a legacy Animation component, indexing its clips by the text after the last underscore and
 * playing them by that short name. Play clears any queued follow-ups and hands off to _Play. _Play
 * can expand a clip into a chain from fcMixAnimationData, queue an explicit next clip, reapply
 * stored per-clip speeds and notify fcFrameData. Update starts the next queued clip when playback
 * stops or when a looping clip's time budget runs out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//! 오브젝트 하위에 들어가야 함
public class fcAnimationController : MonoBehaviour
{
    #region Const
    public const float default_fade = 0.2f;
    #endregion

    #region Field
    string _strCurrentAnimName = string.Empty;
    AnimationState _CurrentAnimState = null;
    bool _bNextAnimStop = false;
    
    /// <summary>
    /// Pending clips as name and loop-time pairs. A positive loop time on a looping clip sets how
    /// long it plays before the next one starts.
    /// </summary>
    Queue<KeyValuePair<string, float>> _next_animations = new Queue<KeyValuePair<string, float>>();
    int _iBattleUid = 0;
    /// <summary>
    /// Frame index from the last _Play, reused for queued clips that Update starts.
    /// </summary>
    int _next_frame_index = 1;
    Dictionary<string, AnimationState> _AnimationList = new Dictionary<string, AnimationState>();
    /// <summary>
    /// Speeds set through SetAnimationSpeed, keyed by short name and reapplied whenever that clip
    /// is played.
    /// </summary>
    Dictionary<string, float> _anim_speed_list = new Dictionary<string, float>();
    int _attack_ani_count = 0;
	fcFrameData _frameData = null;
	fcMixAnimationData _mix_data = null;

    /// <summary>
    /// A looping clip with a time budget; it is cut off after _loop_time seconds, counted only
    /// while it is still current.
    /// </summary>
    AnimationState _loop_anim_state;
    float _loop_time = 0.0f;

	Animation _animation;
    #endregion

    #region Public
    public string p_CurrentAnimName { get { return _strCurrentAnimName; } }
    public AnimationState p_CurrentAnimState { get { return _CurrentAnimState; } }
    public bool p_bNextAnimStop { set { _bNextAnimStop = value; } }
    public int p_BattleUid { get { return _iBattleUid; } set { _iBattleUid = value; } }
    public bool p_is_next_animation { get { return (_next_animations.Count > 0) ? true : false; } }
    public int p_attack_ani_count { get { return _attack_ani_count; } }
    #endregion

    #region Init
    void Awake()
    {
		_animation = gameObject.GetComponent<Animation>();

		foreach (AnimationState a in _animation)
		{
			string name = a.name;
            // Clips are keyed by the text after the last underscore, so Hero_Attack01 becomes
            // Attack01. A name with no underscore is kept whole, because LastIndexOf returns -1.
            int lastIndex = name.LastIndexOf("_");
			string arg = name.Substring(lastIndex + 1);

			// The first clip with a given short name wins; later duplicates cannot be reached by
			// name.
			if (_AnimationList.ContainsKey(arg) == false)
				_AnimationList.Add(arg, a);

            // Counts attack clips: short names that contain Att but not S-. For example, Att01
            // counts and S-Att01 does not.
            if (arg.Contains("Att") == true && arg.Contains("S-") == false)
                _attack_ani_count++;

			// The component's default clip becomes the initial current animation.
			if (_animation.clip.name == name)
			{
				_strCurrentAnimName = arg;
				_CurrentAnimState = a;
			}
		}
        
		if(_mix_data == null)
			_mix_data = gameObject.GetComponent<fcMixAnimationData>();
    }

    void Start()
    {
		if(_frameData == null)
		{
			_frameData = gameObject.GetComponent<fcFrameData>( );
			
			if (_CurrentAnimState != null && _frameData != null)
			{
				_frameData.SetChangeAnimation(_CurrentAnimState, 0);
			}
		}
    }
    #endregion

    #region
    void Update()
    {
		bool loop_end = false;
		// The loop budget counts down only while the budgeted clip is still the current one.
		if(_loop_anim_state != null && _loop_anim_state == _CurrentAnimState)
		{
			_loop_time -= Time.deltaTime;
			if(_loop_time < 0.0f)
			{
				_loop_anim_state = null;
				_loop_time = 0.0f;
				loop_end = true;
			}
		}

		// A queued clip starts when playback has stopped or the loop budget has run out; with an
		// empty queue, nothing changes.
		if (false == _animation.isPlaying || loop_end)
		{
			if (_next_animations.Count > 0)
			{
                KeyValuePair<string,float> pair = _next_animations.Dequeue();
				_Play(pair.Key, string.Empty, _next_frame_index, 0.0f, 0.0f);
				// The dequeued clip's loop time is applied after _Play, which has already reset
				// the budget.
				_AddNextLoopAnim(_CurrentAnimState, pair.Value);
			}
		}
    }
    #endregion

    AnimationState _Play(string strAniName, string strNextAniName = "", int frame_index = 1, float fFadeTime = 0.2f, float start_time = 0.0f)
	{
		float next_loop_time = 0.0f;
		// 전환할 다음 애니메이션이 있는지 검색한다. //
		AnimationState anim = null;
		if(_mix_data != null )
		{
            //Animation chaining(연속된 애니메이션 체크)
            List<KeyValuePair<string, float>> anim_list = _mix_data.FindMixAnimation(strAniName);

			// If the clip has a mix chain, the whole chain is queued and its first entry replaces
			// the requested clip. For example, a chain of A with 0 and B with 2 plays A now and
			// leaves B queued with 2 s of loop time.
			if(anim_list.Count > 0)
			{
				foreach(KeyValuePair<string, float> mix_pair in anim_list)
				{
					_next_animations.Enqueue(mix_pair);
				}
				KeyValuePair<string,float> pair = _next_animations.Dequeue();
				strAniName = pair.Key;
				next_loop_time = pair.Value;
			}
		}

        if (anim == null)
        {
			anim = FindAnimation(strAniName);
        }

        // An unknown name returns null and leaves the current clip unchanged.
        if (anim == null)
        {
            return null;
        }
        
        // Replaying the current clip keeps its playback time; only a different clip is moved to
        // start_time.
        bool is_same = (_CurrentAnimState == anim) ? true : false;

		_strCurrentAnimName = strAniName;
		_CurrentAnimState = anim;
		_next_frame_index = frame_index;
		// The explicit next clip is queued behind any mix-chain entries.
		if(strNextAniName.Length > 0)
		{			
			_next_animations.Enqueue(new KeyValuePair<string,float>(strNextAniName, 0.0f));
		}
		
		// A zero fade stops and restarts the clip as a hard cut; any other value crossfades over
		// that many seconds.
		if(fFadeTime == 0.0f)
		{
			_animation.Stop(anim.name);
			_animation.Play(anim.name);
		}
		else
		{
			_animation.CrossFade(anim.name, fFadeTime);
		}

        if (!is_same)
            anim.time = start_time;

		if(_frameData != null )
		{
			_frameData.SetChangeAnimation(_CurrentAnimState, frame_index);
		}

        // While p_bNextAnimStop is set, every clip that is played is frozen at speed 0.
        if (_bNextAnimStop)
        {
            anim.speed = 0.0f;
        }
        else
        {
            float speed = 1.0f;
            if (_anim_speed_list.TryGetValue(strAniName, out speed))
            {
                anim.speed = speed;
            }
            else
            {
                anim.speed = 1.0f;
            }
        }
		
		// Arms or clears the loop budget for the new current clip; a non-looping clip always
		// clears it.
		_AddNextLoopAnim(_CurrentAnimState, next_loop_time);

		return anim;
	}

	public AnimationState Play(string strAniName, string strNextAniName = "", int frame_index = 1, float fFadeTime = 0.2f, float start_time = 0.0f)
	{
		// Clearing first makes an explicit Play cancel any pending chain, unlike the queued
		// playback that Update starts.
		_next_animations.Clear();

		return _Play(strAniName, strNextAniName, frame_index, fFadeTime, start_time);
	}

    public AnimationState FindAnimation(string strAniName)
    { 
        AnimationState animstate;
        if (_AnimationList.TryGetValue(strAniName, out animstate))
        {
            return animstate;
        }
        return null;
    }

    public void SetAnimationSpeed(string ani_name, float speed)
    {
        // The speed is stored before the lookup so that later _Play calls reapply it to this clip.
        if (_anim_speed_list.ContainsKey(ani_name) == false)
        {
            _anim_speed_list.Add(ani_name, speed);
        }
        else
        {
            _anim_speed_list[ani_name] = speed;
        }
        
        AnimationState anim = FindAnimation(ani_name);

        if (anim == null)
            return;

        anim.speed = speed;
    }

    public void SetAnimationSpeedZero(string ani_name, bool is_zero)
    {
        AnimationState anim = FindAnimation(ani_name);

        if (anim == null)
            return;

        // Unfreezing restores the stored speed, or 1 when none was set.
        if (is_zero == true)
        {
            anim.speed = 0.0f;
        }
        else
        {
            float speed = 1.0f;
            if (_anim_speed_list.TryGetValue(ani_name, out speed))
            {
                anim.speed = speed;
            }
            else
            {
                anim.speed = 1.0f;
            }
        }
    }

	public bool IsPlaying(string ani_name)
	{
		AnimationState _animstate;

		// Looks the clip up by short name, then asks the component about it by its full clip name.
		if(_AnimationList.TryGetValue(ani_name, out _animstate))
        {
			return _animation.IsPlaying(_animstate.name);
        }
		
		return false;
	}

	public void Stop()
	{
		_animation.Stop();
	}

    void _AddNextLoopAnim(AnimationState check_anim, float loop_time)
    {
        _loop_anim_state = null;
		_loop_time = 0.0f;
        if (check_anim.wrapMode != WrapMode.Loop)
            return;

        if(loop_time > 0.0f)
        {
            _loop_anim_state = check_anim;
			_loop_time = loop_time;
        }
    }

    public List<fcFrameAttack> GetFrameAttack(string anim_name)
    {
        // Returns an empty list rather than null when frame data or the clip is missing; frame
        // data is looked up by the clip's full name.
        if (_frameData == null)
            return new List<fcFrameAttack>();

        AnimationState anim_state = FindAnimation(anim_name);
        if (anim_state == null)
            return new List<fcFrameAttack>();

        return _frameData.GetFrameAttack(anim_state.name);
    }
}
