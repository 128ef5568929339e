// Stand-in for UnityEngine.Animation, AnimationState and AnimationClip: states keep time from Time.time, nothing is posed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        /// <summary>
        /// length can be set here and starts at zero; in Unity it is read-only and comes from the
        /// clip's own data.
        /// </summary>
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }

        // The stand-in clips carry no curves, so sampling poses nothing.
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed class AnimationState
    {
        internal Animation _owner;
        bool _enabled;
        float _time;
        float _stamp;
        float _speed = 1f;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            _owner = owner;
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float weight { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        WrapMode EffectiveWrap()
        {
            if (wrapMode != WrapMode.Default) return wrapMode;
            if (_owner != null && _owner.wrapMode != WrapMode.Default) return _owner.wrapMode;
            return clip != null ? clip.wrapMode : WrapMode.Default;
        }

        float RawTime { get { return _enabled ? _time + (Time.time - _stamp) * _speed : _time; } }

        // A state that plays once stops when its time passes its length.
        void Check()
        {
            if (!_enabled) return;
            WrapMode w = EffectiveWrap();
            if ((w == WrapMode.Once || w == WrapMode.Default) && RawTime >= length)
            {
                _enabled = false;
                _time = 0f;
            }
        }

        public float time
        {
            get
            {
                Check();
                float t = RawTime;
                if (EffectiveWrap() == WrapMode.ClampForever && t > length) t = length;
                return t;
            }
            set { _time = value; _stamp = Time.time; }
        }

        public float normalizedTime
        {
            get { float l = length; return l > 0f ? time / l : 1f; }
            set { time = value * length; }
        }

        public float speed
        {
            get { return _speed; }
            set { _time = RawTime; _stamp = Time.time; _speed = value; }
        }

        public bool enabled
        {
            get { Check(); return _enabled; }
            set
            {
                if (value == _enabled) return;
                _time = RawTime;
                _stamp = Time.time;
                _enabled = value;
            }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        // The clips and their names are the serialized part; the states are built from them per instance.
        List<AnimationClip> _clips = new List<AnimationClip>();
        List<string> _clipNames = new List<string>();
        [System.NonSerialized] List<AnimationState> _stateList;
        [System.NonSerialized] string _queued;

        Animation() { }

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }

        List<AnimationState> States
        {
            get
            {
                if (_stateList == null)
                {
                    _stateList = new List<AnimationState>();
                    for (int i = 0; i < _clips.Count; i++) _stateList.Add(new AnimationState(this, _clips[i], _clipNames[i]));
                }
                if (clip != null && !_clips.Contains(clip)) AddClip(clip, clip.name);
                return _stateList;
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in States) if (s.name == name) return s;
                return null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(States).GetEnumerator();
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = _clipNames.IndexOf(newName);
            if (i >= 0)
            {
                _clips.RemoveAt(i);
                _clipNames.RemoveAt(i);
                if (_stateList != null) _stateList.RemoveAll(s => s.name == newName);
            }
            _clips.Add(clip);
            _clipNames.Add(newName);
            if (_stateList != null) _stateList.Add(new AnimationState(this, clip, newName));
            if (this.clip == null) this.clip = clip;
        }

        void StartQueued()
        {
            if (_queued == null) return;
            foreach (AnimationState s in States) if (s.enabled) return;
            string n = _queued;
            _queued = null;
            Play(n);
        }

        public bool isPlaying
        {
            get
            {
                StartQueued();
                foreach (AnimationState s in States) if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            StartQueued();
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool Play()
        {
            if (clip == null) return false;
            foreach (AnimationState s in States) if (s.clip == clip) return Play(s.name);
            return false;
        }

        // Stops the other states of the same layer and plays this one from the start.
        public bool Play(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) return false;
            foreach (AnimationState s in States)
                if (s != st && s.layer == st.layer) { s.enabled = false; s.time = 0f; }
            // This rewinds even a state that is already playing, while Unity's Play leaves an
            // animation that is already playing at its current time and only stops the others.
            st.time = 0f;
            st.weight = 1f;
            st.enabled = true;
            return true;
        }

        public void CrossFade(string animation) { CrossFade(animation, 0.3f); }

        /// <summary>
        /// fadeLength is ignored here: the layer's other states stop at once and the weight jumps
        /// to 1, while Unity blends the weights over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            AnimationState st = this[animation];
            if (st == null) return;
            if (!st.enabled) { Play(animation); return; }
            foreach (AnimationState s in States)
                if (s != st && s.layer == st.layer) { s.enabled = false; s.time = 0f; }
            st.weight = 1f;
        }

        public void Blend(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) return;
            st.weight = 1f;
            if (!st.enabled) { st.time = 0f; st.enabled = true; }
        }

        /// <summary>
        /// Only one queued name is held, so a later call replaces an earlier one, and the named
        /// state itself is returned; Unity queues each call on a copy of the state and returns that
        /// copy.
        /// </summary>
        public AnimationState PlayQueued(string animation)
        {
            AnimationState st = this[animation];
            if (st == null) return null;
            _queued = animation;
            StartQueued();
            return st;
        }

        public void Stop()
        {
            _queued = null;
            foreach (AnimationState s in States) { s.enabled = false; s.time = 0f; }
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0f; }
        }
    }
}
