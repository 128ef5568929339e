// Stand-in for UnityEngine.Physics: rays and spheres tested against the world boxes of enabled colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static IEnumerable<Collider> LiveColliders(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                    yield return c;
        }

        // Slab test of a ray against a box; gives the entry distance and the face normal.
        static bool RayBox(Vector3 origin, Vector3 dir, Bounds b, out float dist, out Vector3 normal)
        {
            float tmin = 0f, tmax = float.PositiveInfinity;
            Vector3 mn = b.min, mx = b.max;
            normal = Vector3.zero;
            dist = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis], d = dir[axis];
                if (Math.Abs(d) < 1E-12f)
                {
                    if (o < mn[axis] || o > mx[axis]) return false;
                    continue;
                }
                float t1 = (mn[axis] - o) / d, t2 = (mx[axis] - o) / d;
                float sign = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
                if (t1 > tmin)
                {
                    tmin = t1;
                    normal = Vector3.zero;
                    normal[axis] = sign;
                }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                float dist;
                Vector3 normal;
                // The slab test starts tmin at 0, so a ray starting inside a box hits it at
                // distance 0 with a zero normal, unlike Unity, whose raycasts ignore colliders
                // that contain the origin.
                if (!RayBox(origin, dir, c.bounds, out dist, out normal) || dist > maxDistance) continue;
                RaycastHit hit = new RaycastHit();
                hit.point = origin + dir * dist;
                hit.normal = normal;
                hit.distance = dist;
                hit.collider = c;
                hits.Add(hit);
            }
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (RaycastHit h in RaycastAll(origin, direction, maxDistance, layerMask))
                if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                Bounds b = c.bounds;
                Vector3 closest = Vector3.Max(b.min, Vector3.Min(b.max, position));
                // This tests against the collider's world-aligned box, so a sphere can report a
                // rotated or round collider that Unity's real shapes would miss.
                if ((closest - position).sqrMagnitude <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
