/*
 * Keeps one character's applied abnormal states keyed by uid, plus a second map of the
 * Immunity-type ones. AddAbnormal applies a new state or re-applies an existing one.
 * RemoveAbnormal undoes a state's effect and only flags it. The next Update drops flagged entries
 * from both maps after calling the RemoveConditionAbnormalType hook. IsImmunityAbnormal checks a
 * new state's data against the active immunity entries.
 */
using System.Collections.Generic;

public class fcAbnormalController
{
    protected fcCharacter _target;
    protected Dictionary<ulong, fcAbnormal> _abnormal_list = new Dictionary<ulong, fcAbnormal>(); //적용 된 이상상태 리스트
    protected List<fcAbnormal> _remove_abnormal_list = new List<fcAbnormal>(); //해제 될 이상상태 리스트
    /// <summary>
    /// Subset of _abnormal_list with entries whose data type is Immunity; entries leave it together
    /// with the main map in _RemoveList.
    /// </summary>
    protected Dictionary<ulong, fcAbnormal> _immunity_abnormal_list = new Dictionary<ulong, fcAbnormal>(); // 면역 이상상태 리스트

    public fcAbnormalController(fcCharacter target)
    {
        _target = target;
    }

    public Dictionary<ulong, fcAbnormal> p_abnormal_list
    {
        get
        {
            return _abnormal_list;
        }
    }

    public fcAbnormal AddAbnormal(fcDataInfoAbnormal data_abnormal, ulong abnormal_uid, int skill_level, int grade, fcCharacter attacker, float apply_time, int stack_count)
    {
        var ab = FindAbnormal(abnormal_uid);

        if (ab != null)
        {
            // True when the existing entry is still active, so its effect is undone before
            // re-applying, and this flag is passed to that Apply; a flagged but not yet purged
            // entry is revived here because clearing p_is_remove keeps Update from dropping it.
            var is_remove = !ab.p_is_remove;

            if (is_remove)
            {
                ab.Apply(false, true, true, false);
            }

            ab.SetInfo(data_abnormal, abnormal_uid, skill_level, grade, _target, attacker, apply_time);
            ab.p_stack_count = stack_count;

            if (ab.Apply(true, is_remove, true, false))
            {
                ab.p_is_remove = false;
                return ab;
            }
        }
        else
        {
            ab = fcAbnormal.CreateAbnormal(data_abnormal, abnormal_uid, skill_level, grade, _target, attacker, apply_time);
            ab.p_stack_count = stack_count;

            if (ab.Apply(true, false, true, false))
            {
                // Add cannot hit a duplicate key because FindAbnormal found no entry for this uid.
                _abnormal_list.Add(abnormal_uid, ab);

                //면역 이상상태 리스트에 추가
                if (data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Immunity)
                {
                    _immunity_abnormal_list.Add(abnormal_uid, ab);
                }

                return ab;
            }
        }

        return null;
    }

    /// <summary>
    /// 이상상태 프레임 마다 실행
    /// </summary>
    public virtual void Update()
    {
        foreach (var ab in _abnormal_list.Values)
        {
            //이상상태 타이밍 시간 체커
            if (!ab.p_is_remove)
            {
                ab.Update();
            }
            else
            {
                // Removal waits until after the loop because changing a Dictionary while
                // enumerating it throws.
                _remove_abnormal_list.Add(ab);
            }
        }

        _RemoveList();
    }

    //효과 해제
    protected void _RemoveList()
    {
        if (_remove_abnormal_list.Count > 0)
        {
            foreach (var ab in _remove_abnormal_list)
            {
                if (ab != null)
                {
                    // The hook runs while the entry is still in the maps; removing from the
                    // immunity map does nothing for other types.
                    RemoveConditionAbnormalType(ab);
                    _abnormal_list.Remove(ab.p_abnormal_uid);
                    _immunity_abnormal_list.Remove(ab.p_abnormal_uid);
                }
            }

            _remove_abnormal_list.Clear();
        }
    }

    public virtual void RemoveConditionAbnormalType(fcAbnormal abnormal)
    {
    }

    //이상상태를 제거한다.
    public void RemoveAbnormal(fcAbnormal abnormal, bool send = true, bool is_remove_only = false)
    {
        // Repeated calls do nothing, so the effect is undone once; the entry stays in the map
        // until the next Update purges it.
        if (abnormal.p_is_remove)
        {
            return;
        }

        abnormal.Apply(false, false, send, is_remove_only);

        abnormal.p_is_remove = true;
        abnormal.p_stack_count = 0;
    }

    //이상상태를 제거한다.
    public void RemoveAbnormal(ulong uid)
    {
        var ab = FindAbnormal(uid);

        if (ab != null)
        {
            RemoveAbnormal(ab, true, false);
        }
    }

    //죽음 시 이상상태들을 모두 제거
    public void OnDeadAbnoraml()
    {
        // Looping the map directly works because RemoveAbnormal only flags entries and never
        // changes the dictionary; send is passed as false.
        foreach (var ab in _abnormal_list.Values)
        {
            RemoveAbnormal(ab, false, false);
        }
    }

    /// <summary>
    /// 이상상태 uid로 이상상태를 찾는다.
    /// </summary>
    public fcAbnormal FindAbnormal(ulong uid)
    {
        fcAbnormal ab = null;

        if (_abnormal_list.TryGetValue(uid, out ab))
        {
            return ab;
        }

        return null;
    }

	public virtual void Reset()
    {
        // Clears the maps without undoing any effect or calling the removal hook.
        _abnormal_list.Clear();
        _remove_abnormal_list.Clear();
        _immunity_abnormal_list.Clear();
    }

    //적용 시킬 이상상태가 면역 대상인지 체크
    public bool IsImmunityAbnormal(fcDataInfoAbnormal apply_abnormal)
    {
        foreach (var ab in _immunity_abnormal_list.Values)
        {
            if (!ab.p_is_remove)
            {
                //체크 타입이 없을 때
                if (ab.p_data_abnormal._check_immunity_abnormal_type == fcE_IMMUNITY_ABNORMAL_TYPE.None &&
                    ab.p_data_abnormal._check_immunity_abnormal_list.Count <= 0)
                {
                    return true;
                }

                // States flagged for removal were skipped above, so only active immunities reach
                // these checks.
                switch (ab.p_data_abnormal._check_immunity_abnormal_type)
                {
                    case fcE_IMMUNITY_ABNORMAL_TYPE.CC:
                        if (apply_abnormal._is_crowd_control_abnormal)
                        {
                            return true;
                        }
                        break;
                }

                // The type check and the list check both apply, so a CC immunity whose list also
                // holds a type blocks crowd control states and that type as well.
                if (ab.p_data_abnormal._check_immunity_abnormal_list.ContainsKey(apply_abnormal._abnormal_type))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
