// Stand-in for UnityEngine.Animator and AnimatorStateInfo: keeps parameters and the state last played; states have no clips, so each has length 0 and counts as finished.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> _params = new Dictionary<string, object>();
        string _state = "";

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

        public void SetBool(string name, bool value) { _params[name] = value; }
        public void SetBool(int id, bool value) { _params[id.ToString()] = value; }
        public void SetFloat(string name, float value) { _params[name] = value; }
        public bool GetBool(int id) { return GetBool(id.ToString()); }
        public bool GetBool(string name) { object v; return _params.TryGetValue(name, out v) && v is bool && (bool)v; }
        public float GetFloat(string name) { object v; return _params.TryGetValue(name, out v) && v is float ? (float)v : 0f; }

        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state, 0f, 1f);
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
