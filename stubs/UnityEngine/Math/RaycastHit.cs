// Stand-in for UnityEngine.RaycastHit: what a ray hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// Unlike Unity, this ignores any attached rigidbody's transform.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
