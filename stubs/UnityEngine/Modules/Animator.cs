// Stand-in for UnityEngine.Animator and AnimatorStateInfo: keeps parameters and the state last played; states have no clips, so each has length 0 and counts as finished; a view may give it its state machine (transitions).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, object> _params = new Dictionary<int, object>();
        string _state = "";

        // The controller's state machine as a view gives it: "From>To" (the state is done: no clips),
        // "From>To?flag" / "From>To?!flag" (a bool parameter set / clear); the first From is the entry.
        // One transition at most a frame, taken when the state is read.
        public string[] transitions;
        int _stepFrame = -1;

        Animator() { }

        public float speed { get; set; } = 1f;

        // FNV-1a hash of the name.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            return (int)h;
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime) { _state = stateName; }

        public void SetTime(double time) { }

        // Parameters are kept by the hash of their name, as StringToHash gives it to the callers.
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { _params[id] = value; }
        public void SetFloat(string name, float value) { _params[StringToHash(name)] = value; }
        public bool GetBool(int id) { object v; return _params.TryGetValue(id, out v) && v is bool && (bool)v; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public float GetFloat(string name) { object v; return _params.TryGetValue(StringToHash(name), out v) && v is float ? (float)v : 0f; }

        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (transitions != null && _stepFrame != Time.frameCount)
            {
                _stepFrame = Time.frameCount;
                if (_state.Length == 0 && transitions.Length > 0) _state = transitions[0].Split('>')[0];
                else Step();
            }
            return new AnimatorStateInfo(_state, 0f, 1f);
        }

        void Step()
        {
            foreach (string t in transitions)
            {
                string[] parts = t.Split('>', '?');
                if (parts[0] != _state) continue;
                if (parts.Length > 2 && GetBool(parts[2].TrimStart('!')) == parts[2].StartsWith("!")) continue;
                _state = parts[1];
                return;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string _name;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            _name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; }
        public float normalizedTime { get; }
        public int shortNameHash { get { return Animator.StringToHash(_name ?? ""); } }

        public bool IsName(string name) { return name == _name; }
    }
}
