// Stand-in for UnityEngine.Ray: an origin and a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 _origin;
        Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }

        public Vector3 origin { get { return _origin; } set { _origin = value; } }
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }

        public Vector3 GetPoint(float distance) { return _origin + _direction * distance; }

        public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", _origin, _direction); }
    }
}
