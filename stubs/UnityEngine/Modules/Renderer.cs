// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: hold their materials and settings, draw nothing.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] _materials;
        [System.NonSerialized] bool _instanced;

        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

        // A renderer without art starts with one blank default material.
        Material[] Materials()
        {
            if (_materials == null)
            {
                Material m = new Material(Shader.Find("Default"));
                m.name = "Default-Material";
                _materials = new[] { m };
            }
            return _materials;
        }

        public Material sharedMaterial
        {
            get { Material[] m = Materials(); return m.Length > 0 ? m[0] : null; }
            // The setter does not change _instanced, so a renderer that has not yet called
            // materials will still copy this material on its first materials or material read.
            set { Material[] m = (Material[])Materials().Clone(); if (m.Length == 0) m = new Material[1]; m[0] = value; _materials = m; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Materials().Clone(); }
            set { _materials = (Material[])value.Clone(); _instanced = false; }
        }

        // The first access gives this renderer its own copies of its materials.
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    Material[] src = Materials();
                    Material[] copy = new Material[src.Length];
                    for (int i = 0; i < src.Length; i++)
                        if (src[i] != null)
                        {
                            copy[i] = new Material(src[i]);
                            copy[i].name = src[i].name + " (Instance)";
                        }
                    _materials = copy;
                    _instanced = true;
                }
                return (Material[])_materials.Clone();
            }
            set { _materials = (Material[])value.Clone(); _instanced = true; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { Material[] m = (Material[])Materials().Clone(); if (m.Length == 0) m = new Material[1]; m[0] = value; _materials = m; _instanced = true; }
        }

        internal virtual Mesh RenderedMesh()
        {
            MeshFilter f = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
            return f != null ? f.sharedMesh : null;
        }

        // World-space box around the rendered mesh (a point at the position when there is none).
        public Bounds bounds
        {
            get
            {
                Mesh mesh = RenderedMesh();
                Matrix4x4 m = transform.localToWorldMatrix;
                if (mesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds local = mesh.bounds;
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

        // Visible when enabled, active and inside the view of an enabled camera.
        public bool isVisible
        {
            get
            {
                if (!enabled || gameObject == null || !gameObject.activeInHierarchy) return false;
                Bounds b = bounds;
                // The result is computed when read, from camera frustums, whereas Unity reports
                // whether the renderer was drawn by any camera, shadow passes and the scene view
                // included.
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (!cam.isActiveAndEnabled) continue;
                    if ((cam.cullingMask & (1 << gameObject.layer)) == 0) continue;
                    if (GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(cam), b)) return true;
                }
                return false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        protected MeshRenderer() { }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        protected SkinnedMeshRenderer() { }

        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];

        /// <summary>
        /// The bounds getter then transforms the unskinned mesh's box by this object's transform,
        /// while Unity bounds a skinned renderer by its current pose.
        /// </summary>
        internal override Mesh RenderedMesh() { return sharedMesh; }
    }
}
