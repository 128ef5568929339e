/*
 * Plays a character's frame events in step with its animation. Awake parses the XML once per
 * prefab name into a shared fcFrameCharacter cached in fcFrameDataManager. It then keeps a private
 * clone and indexes attack events per clip. SetChangeAnimation must be called whenever a clip
 * starts: it ends the previous events and caches the index 0 events plus any chosen index. Update
 * then reads the clip time each frame and fires events whose time has passed, with extra handling
 * when a looping clip wraps.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcFrameData : MonoBehaviour
{
    /// <summary>
    /// Raw frame XML, parsed only when no cached character exists yet for this object's name.
    /// </summary>
    [HideInInspector]
    public string m_strFrameXml = string.Empty;


    private fcFrameCharacter _frameCharacter = new fcFrameCharacter();

    private AnimationState _animState = null;

    /// <summary>
    /// Cursors to the next unfired event in _default_frames and _index_frames. They reset to 0 on a
    /// new clip and on a loop wrap.
    /// </summary>
    private int _default_event = 0;

    private int _index_event = 0;

    /// <summary>
    /// Clip time seen in the last Update. The initial -1 lets events at time 0 fire on the first
    /// frame.
    /// </summary>
    private float _fPrevTime = -1f;

    private fcFrameAnim _frameAnim = null;

    private List<fcFrameBase> _index_frames = null;

    private List<fcFrameBase> _default_frames = null;

    private int _index = 0;

    private bool _is_visible = false;

    private Renderer[] _lst_renderer = null;

    private Dictionary<string, List<fcFrameAttack>> _attack_infos = new Dictionary<string, List<fcFrameAttack>>();


    private void Awake()
    {
        string name = gameObject.name;
        // Instances share cached data with their prefab by dropping Unity's "(Clone)" suffix, e.g.
        // "Orc(Clone)" uses the "Orc" entry.
        name = name.Replace("(Clone)", string.Empty);

        fcFrameCharacter character = fcSingleton<fcFrameDataManager>.Instance.GetFrameCharacter(name);
        if (character == null)
        {
            character = new fcFrameCharacter();
            character.LoadXml(m_strFrameXml);

            character.CollectFrameSort();

            fcSingleton<fcFrameDataManager>.Instance.AddFrameCharacter(name, character);
        }

        // Each instance works on its own clone rather than on the cached copy.
        _frameCharacter = character.Clone() as fcFrameCharacter;

        List<fcFrameAnim> all_anim = _frameCharacter.GetChilds<fcFrameAnim>();
        if (all_anim.Count > 0)
        {
            for (int i = 0; i < all_anim.Count; ++i)
            {
                List<fcFrameAttack> attack_list = all_anim[i].GetChilds<fcFrameAttack>();
                if (attack_list.Count > 0)
                {
                    // Dictionary.Add throws if two clips share a name.
                    _attack_infos.Add(all_anim[i].p_Name, attack_list);
                }
            }
        }
    }


    private void Start()
    {
        _lst_renderer = GetComponentsInChildren<Renderer>();
        if (_lst_renderer == null) return;
    }


    void Update()
    {
        if (_animState == null || _frameAnim == null)
        {
            return;
        }

        if (_default_frames == null && _index_frames == null)
        {
            return;
        }

        // 루핑을 체크한다
        bool roop_ani = (_animState.wrapMode == WrapMode.Loop) ? true : false;
        int diff_loop_time = 0;
        if (roop_ani == true)
        {
            // Counts completed loops: with length 2 and time 5.3 this gives 2, so current_time
            // becomes 1.3.
            diff_loop_time = (int)(_animState.time / _animState.length);
        }


        // 현재 프레임 
        float current_time = _animState.time - (diff_loop_time * _animState.length);


        // 0 프레임 처리
        if (_default_frames != null)
        {
            // The index 0 events and the chosen index's events keep separate cursors but share
            // _fPrevTime.
            _default_event = _UpdateFrames(_default_event, _default_frames, current_time, roop_ani);
        }
        // 인덱스 프레임 처리
        if (_index_frames != null)
        {
            _index_event = _UpdateFrames(_index_event, _index_frames, current_time, roop_ani);
        }





        _fPrevTime = current_time;
    }


    private int _UpdateFrames(int event_index, List<fcFrameBase> frames, float current_time, bool roop_ani)
    {
        // Time going backwards means a looping clip wrapped, or the clip was restarted.
        if (current_time < _fPrevTime)
        {
            // On a loop wrap, events left between the previous time and the loop end run first.
            if (roop_ani == true && event_index < frames.Count)
            {
                _is_visible = isVisible();
                while (_frameAnim != null && event_index < frames.Count)
                {
                    // A leftover event fires only if it was within 0.2 seconds of the wrap. With
                    // length 2, an event at 1.9 and current time 0.05, the gap is 0.15 and it
                    // runs. An event at 1.5 gives 0.55 and is skipped.
                    if ((_animState.length - frames[event_index].p_fTime + current_time) < 0.2f)
                    {
                        frames[event_index].Execute(gameObject, current_time, _is_visible);
                    }
                    ++event_index;
                }
            }
            event_index = 0;
        }

        if (event_index < frames.Count)
        {
            _is_visible = isVisible();

            while(true)
            {
                if(current_time < frames[event_index].p_fTime)
                {
                    break;
                }

                bool is_execute = true;

                if (roop_ani == true)
                {
                    // On looping clips, events more than 0.2 seconds overdue are passed over
                    // without running, so a long frame does not fire a burst of stale events.
                    // Non-looping clips run every passed event.
                    is_execute = ((current_time - frames[event_index].p_fTime) < 0.2f);
                }

                if (is_execute == true)
                {
                    frames[event_index].Execute(gameObject, current_time, _is_visible);
                }

                ++event_index;
                // Also stops if _frameAnim became null while an event was executing.
                if (_frameAnim == null || event_index >= frames.Count)
                {
                    break;
                }

            }
        }

        return event_index;
    }


    private void _EndProcess(List<fcFrameBase> call_list)
    {
        // A null list means no clip was set yet, so there is nothing to end.
        if (call_list == null) return;

        foreach (fcFrameBase call_item in call_list)
        {
            call_item.EndProcess(gameObject);
        }
    }


    public void SetChangeAnimation(AnimationState animState, int index)
    {
        // Re-entering the same looping clip keeps the cursors and previous time, so its events are
        // not replayed from the start.
        bool keep_loop = (_animState == animState && animState.wrapMode == WrapMode.Loop);

        _animState = animState;

        // 계속 루프인 경우가 아니면 초기화 하기
        if (keep_loop == false)
        {
            _default_event = 0;
            _index_event = 0;
            _fPrevTime = -1f;
        }

        _index = index;

        // 새로운 애니메이션이 올라오면 기존 애니메이션 끝내기
        _EndProcess(_default_frames);
        // EndProcess runs on every event in both old lists, including events that never fired.
        // This re-issues the color, glow and zoom timers.
        _EndProcess(_index_frames);

        // 초기화
        _index_frames = null;
        _default_frames = null;

        // The clip is matched by AnimationState name. If no fcFrameAnim matches, both lists stay
        // null and Update does nothing.
        _frameAnim = _frameCharacter.GetChild(animState.name) as fcFrameAnim;
        if (_frameAnim != null)
        {
            // 0 프레임 캐시로 갖고 있기
            _default_frames = _frameAnim.GetFrameData(0);

            // 인덱스 처리 변경이면
            if (_index != 0)
            {
                // Index 0 is always the base set, and a non-zero index adds a second set that runs
                // alongside it.
                _index_frames = _frameAnim.GetFrameData(_index);
            }
        }
    }


    // 리소시 미리 불러오기
    public List<string> GetPreloadList(List<fcFramePreloadInfo> preload_info)
    {
        return _frameCharacter.GetPreloadList(preload_info);
    }


    public List<string> GetPreloadListAll()
    {
        return _frameCharacter.GetPreloadListAll();
    }


    /// <summary>
    /// True if any renderer under this object is visible to some camera, skipping destroyed ones.
    /// Decals use this to avoid spawning off screen.
    /// </summary>
    public bool isVisible()
    {
        if (_lst_renderer == null)
        {
            return false;
        }

        for (int i = 0; i < _lst_renderer.Length; ++i)
        {
            if (_lst_renderer[i] == null)
            {
                continue;
            }

            if (_lst_renderer[i].isVisible == true)
            {
                return true;
            }
        }

        return false;
    }

    public List<fcFrameAttack> GetFrameAttack(string anim_name)
    {
        List<fcFrameAttack> infos;
        if(_attack_infos.TryGetValue(anim_name, out infos))
        {
            return infos;
        }


        // Clips without attack events get a new empty list.
        return new List<fcFrameAttack>();
    }
}
