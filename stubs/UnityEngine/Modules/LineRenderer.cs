// Stand-in for UnityEngine.LineRenderer: keeps its points, widths and colours, draws nothing.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
        /// <summary>
        /// Both points start at zero here; a new Unity line renderer's two points are (0,0,0) and
        /// (0,0,1).
        /// </summary>
        Vector3[] _positions = new Vector3[2];

        LineRenderer() { }

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return _positions.Length; }
            set { System.Array.Resize(ref _positions, value); }
        }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
        public Vector3 GetPosition(int index) { return _positions[index]; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }
}
