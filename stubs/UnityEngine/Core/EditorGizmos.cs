// Stand-in for the Unity editor's scene view gizmo pass: calls OnDrawGizmos on the live scripts; Gizmos draw nothing.
namespace UnityEngine
{
    public static partial class EngineHost
    {
        // One repaint of the scene view: every enabled script on an active object that has OnDrawGizmos.
        // Nothing is selected in the stand-in, so OnDrawGizmosSelected is not called.
        public static void DrawGizmos()
        {
            foreach (Object o in Engine.FindLive(typeof(MonoBehaviour)))
            {
                MonoBehaviour mb = (MonoBehaviour)o;
                if (!mb._enabled) continue;
                Engine.Call(mb, "OnDrawGizmos");
            }
        }
    }
}
