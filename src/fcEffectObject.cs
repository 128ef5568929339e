/*
 * Tracks the lifetime of one spawned effect and asks fcEffectManager to destroy it once it is
 * done. fcEffectManager.CreateEffect calls Create, which caches the child particle systems, scales
 * their start size and records a time limit per system. Update then picks between a plain timer, a
 * delayed loop shutdown armed by SetDestroyLoop, and the countdown of those limits.
 */
using UnityEngine;


public class fcEffectObject : MonoBehaviour
{
    // 멤버 변수
    bool _bDestroyLoop = false;
    float _fUpdateLife = 0.0f;
    float _fLifeTime = 0.0f;

    ParticleSystem[] _arrayPS;
    float[] _limit_times;

    GameObject _go_effect;
    bool _is_loop_effect;
    float _scale = 1.0f;

    public GameObject p_go_effect
    {
        get { return _go_effect; }
    }

    public float p_scale
    {
        get { return _scale; }
    }

    public bool p_is_loop_effect
    {
        get { return _is_loop_effect; }
    }

    /// <summary>
    /// Each limit is duration plus start delay plus start lifetime, so 2 + 0.5 + 1 gives 3.5
    /// seconds. A single looping system marks the whole effect as looping.
    /// </summary>
    public void Create(GameObject go_effect, float scale)
    {
        _go_effect = go_effect;
        _scale = scale;

        ParticleSystem[] arr_ps = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        // With no particle systems _arrayPS stays null and Update falls back to the _fLifeTime
        // timer.
        if (arr_ps.Length == 0)
        {
            return;
        }

        _arrayPS = arr_ps;
        _limit_times = new float[_arrayPS.Length];
        for (int i = 0; i < _arrayPS.Length; ++i)
        {
            ParticleSystem ps = _arrayPS[i];

            if (ps.loop == true)
            {
                _is_loop_effect = true;
            }

            ps.startSize *= _scale;

            _limit_times[i] = ps.duration + ps.startDelay + ps.startLifetime;
        }
    }

    void Update()
    {
        // Timer path: if SetDestroyLoop was never called, _fLifeTime is still 0, so the first
        // frame meets the condition and the effect is destroyed.
        if (_arrayPS == null || _arrayPS[0] == null)
        {
            _fUpdateLife += Time.deltaTime;
            if (_fLifeTime <= _fUpdateLife)
            {
                fcSingleton<fcEffectManager>.Instance.DestroyEffect(this);
            }
            return;
        }

        // Only the first system is checked; Destroy takes effect at frame end, so the rest of
        // Update still runs this frame.
        if (_arrayPS[0].IsAlive() == false)
        {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect(this);
        }

        // After the delay given to SetDestroyLoop, looping systems stop looping so their emission
        // can finish, and those with a start lifetime above 5 seconds are removed at once.
        if (_bDestroyLoop == true)
        {
            _fUpdateLife += Time.deltaTime;
            if (_fLifeTime <= _fUpdateLife)
            {
                foreach (ParticleSystem ps in _arrayPS)
                {
                    if (ps.loop == true)
                    {
                        ps.loop = false;
                        if (ps.startLifetime > 5f)
                            GameObject.Destroy(ps.gameObject);
                    }
                }
                _bDestroyLoop = false;
            }
        }
        else
        {
            // Countdown path, used only when the first system does not loop.
            if (_arrayPS[0].loop == false)
            {
                // isAlive stays true only when every limit has reached 0 or below, and only then
                // is the effect destroyed; one limit still above 0 keeps it.
                bool isAlive = true;
                for (int i = 0; i < _limit_times.Length; ++i)
                {
                    _limit_times[i] -= Time.deltaTime;
                    if (_limit_times[i] > 0)
                    {
                        isAlive = false;
                    }
                }
                if (isAlive == true)
                {
                    fcSingleton<fcEffectManager>.Instance.DestroyEffect(this);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the tracked systems and recomputes limits without applying the scale; a null entry
    /// keeps a limit of 0.
    /// </summary>
    public void SetParticleSystem(ParticleSystem[] arrayPS)
    {
        _arrayPS = arrayPS;
        if (arrayPS == null)
        {
            return;
        }

        _limit_times = new float[arrayPS.Length];
        for (int i = 0; i < arrayPS.Length; ++i)
        {
            ParticleSystem ps = arrayPS[i];
            if (ps != null)
            {
                _limit_times[i] = ps.duration + ps.startDelay + ps.startLifetime;
            }
        }
    }


    // 지연 후 루프 종료
    public void SetDestroyLoop(float fLifeTime)
    {
        // Arms the loop shutdown checked in Update; calling again restarts the delay from zero.
        _bDestroyLoop = true;
        _fUpdateLife = 0.0f;
        _fLifeTime = fLifeTime;
    }
}
