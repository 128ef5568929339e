// Stand-in for UnityEngine.LayerMask: a 32-bit layer mask and the project's layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        // The project's layer table (index = layer).
        static readonly string[] s_names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "UI_NORMAL", "UI_GLOBAL", "Character", "Boss", "NotPicking", "Terrain", "PickTerrain", "BackGround",
            "UI_CutScene", "Decal", "HideObject", "EvasionObject", "", "", "", "",
            "", "", "", "", "", "", "", ""
        };

        int _mask;

        public int value { get { return _mask; } set { _mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask._mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m._mask = intVal; return m; }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_names.Length ? s_names[layer] : "";
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < s_names.Length; i++)
                if (s_names[i] == layerName) return i;
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l != -1) mask |= 1 << l;
            }
            return mask;
        }
    }
}
