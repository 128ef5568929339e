// Stand-in for UnityEngine.ParticleSystem: keeps its settings and play state over Time.time, emits nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [System.NonSerialized] bool _playing;
        [System.NonSerialized] bool _paused;
        [System.NonSerialized] float _playStart;
        [System.NonSerialized] float _stopTime = float.NegativeInfinity;

        ParticleSystem() { }

        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public bool enableEmission { get; set; } = true;

        // A system that does not loop stops emitting after its delay and duration.
        void Check()
        {
            if (_playing && !loop && Time.time - _playStart >= startDelay + duration)
            {
                _playing = false;
                _stopTime = _playStart + startDelay + duration;
            }
        }

        public bool isPlaying { get { Check(); return _playing; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (!_paused) _playStart = Time.time;
            _playing = true;
            _paused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            if (_playing || _paused) _stopTime = Time.time;
            _playing = false;
            _paused = false;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            if (isPlaying) { _playing = false; _paused = true; }
            if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false);
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            _stopTime = float.NegativeInfinity;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Clear(false);
        }

        public bool IsAlive() { return IsAlive(true); }

        // Alive while playing or paused, and until the last particles emitted before a stop have lived out.
        public bool IsAlive(bool withChildren)
        {
            Check();
            // Unity checks whether any particles are still alive; this stub estimates that from
            // the stop time plus startLifetime.
            bool alive = _playing || _paused || Time.time < _stopTime + startLifetime;
            if (!alive && withChildren)
                foreach (ParticleSystem p in Children()) if (p.IsAlive(false)) return true;
            return alive;
        }

        ParticleSystem[] Children()
        {
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
            return System.Array.FindAll(all, p => p != this);
        }
    }
}
