// Stand-in for UnityEngine.Collider, BoxCollider, CapsuleCollider and MeshCollider: shapes kept as values; their world boxes serve Physics.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }

        // World-space box around the collider's local shape.
        public Bounds bounds
        {
            // The box is computed here whether or not the collider is enabled, while Unity gives
            // an empty box for a disabled collider or an inactive object.
            get
            {
                Bounds local = LocalBounds();
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = local.center, e = local.extents;
                Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(m.MultiplyPoint3x4(c + corner));
                }
                return world;
            }
        }
    }

    public class BoxCollider : Collider
    {
        protected BoxCollider() { }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalBounds() { return new Bounds(center, size); }
    }

    public class CapsuleCollider : Collider
    {
        protected CapsuleCollider() { }

        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Bounds LocalBounds()
        {
            float d = radius * 2f, h = Mathf.Max(height, d);
            Vector3 size = direction == 0 ? new Vector3(h, d, d) : direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
            return new Bounds(center, size);
        }
    }

    public class MeshCollider : Collider
    {
        protected MeshCollider() { }

        public Mesh sharedMesh { get; set; }

        internal override Bounds LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds(); }
    }
}
