// Stand-in for UnityEngine.Material: a shader and the property values set on it, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<int, object> _values = new Dictionary<int, object>();
        HashSet<string> _keywords = new HashSet<string>();
        object _valuesOwner;
        int _renderQueue = -1;

        static readonly int s_color = Shader.PropertyToID("_Color");
        static readonly int s_mainTex = Shader.PropertyToID("_MainTex");

        public Shader shader { get; set; }

        // A shallow copy (Object.Instantiate) shares the tables until it first writes to them.
        void Own()
        {
            if (ReferenceEquals(_valuesOwner, this)) return;
            _values = new Dictionary<int, object>(_values);
            _keywords = new HashSet<string>(_keywords);
            _valuesOwner = this;
        }

        void Put(int nameID, object value) { Own(); _values[nameID] = value; }

        public Material(Shader shader)
        {
            _valuesOwner = this;
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            _valuesOwner = this;
            shader = source.shader;
            name = source.name;
            _renderQueue = source._renderQueue;
            foreach (KeyValuePair<int, object> kv in source._values) _values[kv.Key] = kv.Value;
            foreach (string k in source._keywords) _keywords.Add(k);
        }

        /// <summary>
        /// The default of 2000 is fixed here, while Unity reports the shader's own queue for a
        /// material whose queue was never set.
        /// </summary>
        public int renderQueue { get { return _renderQueue < 0 ? 2000 : _renderQueue; } set { _renderQueue = value; } }

        public Color color { get { return GetColor(s_color); } set { SetColor(s_color, value); } }
        public Texture mainTexture { get { return GetTexture(s_mainTex); } set { SetTexture(s_mainTex, value); } }

        // Every material has a colour and a main texture; other properties exist once a value is set.
        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        public bool HasProperty(int nameID) { return nameID == s_color || nameID == s_mainTex || _values.ContainsKey(nameID); }

        public void SetColor(string name, Color value) { Put(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { Put(nameID, value); }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID)
        {
            object v;
            // Unity answers HasProperty from the shader's declared properties and gives an unset
            // property the shader's default value; this stub has no shader data, so any other
            // unset colour reads as transparent black.
            if (!_values.TryGetValue(nameID, out v)) return nameID == s_color ? Color.white : new Color(0f, 0f, 0f, 0f);
            return v is Vector4 ? (Color)(Vector4)v : (Color)v;
        }

        public void SetVector(string name, Vector4 value) { Put(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { Put(nameID, value); }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID)
        {
            object v;
            if (!_values.TryGetValue(nameID, out v)) return Vector4.zero;
            return v is Color ? (Vector4)(Color)v : (Vector4)v;
        }

        public void SetFloat(string name, float value) { Put(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { Put(nameID, value); }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { object v; return _values.TryGetValue(nameID, out v) ? (float)v : 0f; }

        public void SetInt(string name, int value) { SetFloat(name, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }

        public void SetTexture(string name, Texture value) { Put(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { Put(nameID, value); }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { object v; return _values.TryGetValue(nameID, out v) ? v as Texture : null; }

        // Scale and offset of a texture property, kept as Unity does in "<name>_ST" (scale.xy, offset.zw).
        public void SetTextureScale(string name, Vector2 value)
        {
            Vector4 st = GetVector(name + "_ST");
            if (!HasProperty(name + "_ST")) st = new Vector4(1f, 1f, 0f, 0f);
            SetVector(name + "_ST", new Vector4(value.x, value.y, st.z, st.w));
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            Vector4 st = GetVector(name + "_ST");
            if (!HasProperty(name + "_ST")) st = new Vector4(1f, 1f, 0f, 0f);
            SetVector(name + "_ST", new Vector4(st.x, st.y, value.x, value.y));
        }

        public Vector2 GetTextureScale(string name)
        {
            if (!HasProperty(name + "_ST")) return Vector2.one;
            Vector4 st = GetVector(name + "_ST");
            return new Vector2(st.x, st.y);
        }

        public void EnableKeyword(string keyword) { Own(); _keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { Own(); _keywords.Remove(keyword); }
    }
}
