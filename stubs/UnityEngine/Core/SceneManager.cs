// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene: scenes are built by the host's registered actions.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int _buildIndex;
        internal string _name;

        public int buildIndex { get { return _buildIndex; } }
        public string name { get { return _name; } }
    }

    public static class SceneManager
    {
        internal class Entry
        {
            public string name;
            public Action build;
        }

        internal static readonly Dictionary<int, Entry> s_table = new Dictionary<int, Entry>();
        static Scene s_active = new Scene { _buildIndex = -1, _name = "" };
        static int s_pending = -1;

        public static Scene GetActiveScene() { return s_active; }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (!s_table.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // Only an exact name match counts here, whereas Unity also accepts a scene's path.
            foreach (KeyValuePair<int, Entry> kv in s_table)
                if (kv.Value.name == sceneName) { LoadScene(kv.Key); return; }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // Start of a frame: unload the old scene's objects and build the requested one.
        internal static void ApplyPending()
        {
            if (s_pending < 0) return;
            int index = s_pending;
            s_pending = -1;
            foreach (GameObject root in Engine.LiveRoots())
                if (!root._dontDestroy) Engine.DestroyNow(root);
            Entry e = s_table[index];
            s_active = new Scene { _buildIndex = index, _name = e.name };
            try
            {
                e.build();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        internal static void Reset()
        {
            s_table.Clear();
            s_active = new Scene { _buildIndex = -1, _name = "" };
            s_pending = -1;
        }
    }
}
