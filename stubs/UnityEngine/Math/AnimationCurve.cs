// Stand-in for UnityEngine.AnimationCurve: keys evaluated by linear interpolation between them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationCurve
    {
        readonly List<Keyframe> _keys = new List<Keyframe>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys)
        {
            foreach (Keyframe k in keys) AddKey(k);
        }

        public Keyframe[] keys
        {
            get { return _keys.ToArray(); }
            set { _keys.Clear(); foreach (Keyframe k in value) AddKey(k); }
        }

        public int length { get { return _keys.Count; } }

        public Keyframe this[int index] { get { return _keys[index]; } }

        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < _keys.Count && _keys[i].time < key.time) i++;
            if (i < _keys.Count && _keys[i].time == key.time) return -1;
            _keys.Insert(i, key);
            return i;
        }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        public float Evaluate(float time)
        {
            if (_keys.Count == 0) return 0f;
            if (time <= _keys[0].time) return _keys[0].value;
            Keyframe last = _keys[_keys.Count - 1];
            if (time >= last.time) return last.value;
            for (int i = 1; i < _keys.Count; i++)
            {
                Keyframe b = _keys[i];
                if (time <= b.time)
                {
                    Keyframe a = _keys[i - 1];
                    float t = (time - a.time) / (b.time - a.time);
                    return a.value + (b.value - a.value) * t;
                }
            }
            return last.value;
        }
    }
}
