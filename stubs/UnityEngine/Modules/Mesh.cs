// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance: mesh data kept in arrays, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        Vector3[] _normals = new Vector3[0];
        Vector2[] _uv = new Vector2[0];
        Vector2[] _uv2 = new Vector2[0];
        Color[] _colors = new Color[0];
        int[] _triangles = new int[0];

        public Mesh() { }

        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name;
            m._vertices = (Vector3[])_vertices.Clone();
            m._normals = (Vector3[])_normals.Clone();
            m._uv = (Vector2[])_uv.Clone();
            m._uv2 = (Vector2[])_uv2.Clone();
            m._colors = (Color[])_colors.Clone();
            m._triangles = (int[])_triangles.Clone();
            m.bounds = bounds;
            return m;
        }

        /// <summary>
        /// Always true here, whereas Unity gives false for a mesh imported without read/write
        /// enabled.
        /// </summary>
        public bool isReadable { get { return true; } }
        public Bounds bounds { get; set; }

        public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])_normals.Clone(); } set { _normals = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = (Vector2[])value.Clone(); } }
        public Vector2[] uv2 { get { return (Vector2[])_uv2.Clone(); } set { _uv2 = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
        /// <summary>
        /// Indices are not checked against the vertex count here, while Unity rejects triangles
        /// that reference vertices outside the mesh.
        /// </summary>
        public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }

        public void Clear()
        {
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _uv = new Vector2[0];
            _uv2 = new Vector2[0];
            _colors = new Color[0];
            _triangles = new int[0];
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(_vertices[0], Vector3.zero);
            for (int i = 1; i < _vertices.Length; i++) b.Encapsulate(_vertices[i]);
            bounds = b;
        }

        // Area-weighted face normals summed per vertex.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[_vertices.Length];
            for (int i = 0; i + 2 < _triangles.Length; i += 3)
            {
                int a = _triangles[i], b = _triangles[i + 1], c = _triangles[i + 2];
                Vector3 face = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                n[a] += face;
                n[b] += face;
                n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            _normals = n;
        }

        public void CombineMeshes(CombineInstance[] combine)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector3> norms = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<Vector2> uvs2 = new List<Vector2>();
            List<Color> cols = new List<Color>();
            List<int> tris = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                Mesh m = ci.mesh;
                int offset = verts.Count;
                foreach (Vector3 v in m._vertices) verts.Add(ci.transform.MultiplyPoint(v));
                if (m._normals.Length == m._vertices.Length)
                    foreach (Vector3 v in m._normals) norms.Add(ci.transform.MultiplyVector(v).normalized);
                if (m._uv.Length == m._vertices.Length) uvs.AddRange(m._uv);
                if (m._uv2.Length == m._vertices.Length) uvs2.AddRange(m._uv2);
                if (m._colors.Length == m._vertices.Length) cols.AddRange(m._colors);
                foreach (int t in m._triangles) tris.Add(t + offset);
            }
            _vertices = verts.ToArray();
            _normals = norms.Count == verts.Count ? norms.ToArray() : new Vector3[0];
            _uv = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
            _uv2 = uvs2.Count == verts.Count ? uvs2.ToArray() : new Vector2[0];
            _colors = cols.Count == verts.Count ? cols.ToArray() : new Color[0];
            _triangles = tris.ToArray();
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        Mesh _mesh;
        [System.NonSerialized] bool _instanced;

        MeshFilter() { }

        public Mesh sharedMesh
        {
            get { return _mesh; }
            set { _mesh = value; _instanced = false; }
        }

        // The first access gives this filter its own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (!_instanced)
                {
                    // The copy keeps the shared mesh's name, whereas Unity names its per-filter
                    // copy with " Instance" appended.
                    _mesh = _mesh == null ? new Mesh() : _mesh.Copy();
                    _instanced = true;
                }
                return _mesh;
            }
            set { _mesh = value; _instanced = true; }
        }
    }
}
