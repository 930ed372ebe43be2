// Stand-in for Unity's physics queries (Collider, BoxCollider, MeshCollider, RaycastHit, Physics.Raycast/RaycastAll).
// Every collider is a box: `size` (default 1,1,1) around `center` (default 0,0,0) in its object's local space,
// so its world box follows the object's position, rotation and lossyScale. Rays are tested against those boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A box-shaped collider in the object's local space.</summary>
    public class Collider : Component
    {
        /// <summary>Size of the box in local units.</summary>
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>Centre of the box in local coordinates.</summary>
        public Vector3 center { get; set; } = new Vector3(0f, 0f, 0f);

        /// <summary>
        /// Distance along the ray (direction of unit length) to where it enters the box, or -1 when it misses.
        /// As in Unity, a ray starting inside the box does not hit it.
        /// </summary>
        internal float Intersect(Vector3 origin, Vector3 direction)
        {
            Transform t = transform;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 worldCenter = t.TransformPoint(center);
            Vector3 scale = t.lossyScale;

            // Into the box's frame: rotation undone, scale kept on the box's half extents (so a flat box works).
            Vector3 o = inv * (origin - worldCenter);
            Vector3 d = inv * direction;
            float[] oc = { o.x, o.y, o.z };
            float[] dc = { d.x, d.y, d.z };
            float[] half =
            {
                Math.Abs(size.x * scale.x) * 0.5f,
                Math.Abs(size.y * scale.y) * 0.5f,
                Math.Abs(size.z * scale.z) * 0.5f
            };

            double tMin = double.NegativeInfinity;
            double tMax = double.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (float.IsNaN(oc[axis]) || float.IsNaN(dc[axis]) || float.IsNaN(half[axis])) return -1f;
                if (Math.Abs(dc[axis]) < 1e-12)
                {
                    // Parallel to this slab: inside it or never.
                    if (oc[axis] < -half[axis] || oc[axis] > half[axis]) return -1f;
                    continue;
                }
                double t1 = (-half[axis] - oc[axis]) / (double)dc[axis];
                double t2 = (half[axis] - oc[axis]) / (double)dc[axis];
                if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) tMin = t1;
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return -1f;
            }
            if (tMin < 0) return -1f; // starts inside (or the box is behind)
            return (float)tMin;
        }
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>Here a MeshCollider is a box too (see Collider).</summary>
    public class MeshCollider : Collider
    {
    }

    /// <summary>Where a ray hit a collider.</summary>
    public struct RaycastHit
    {
        /// <summary>The world point where the ray entered the collider.</summary>
        public Vector3 point { get; set; }

        /// <summary>Distance from the ray's origin to <see cref="point"/>.</summary>
        public float distance { get; set; }

        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    /// <summary>Ray queries against the colliders of the active objects in the scene.</summary>
    public static class Physics
    {
        /// <summary>The nearest hit along the ray, if any.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        /// <summary>The nearest hit along the ray no farther than maxDistance, if any.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance);
            if (hits.Count == 0)
            {
                hitInfo = default(RaycastHit);
                return false;
            }
            hitInfo = hits[0];
            return true;
        }

        /// <summary>Every collider the ray hits, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return Cast(ray, float.PositiveInfinity).ToArray();
        }

        private static List<RaycastHit> Cast(Ray ray, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 origin = ray.origin;
            Vector3 dir = ray.direction.normalized;
            if (dir.x == 0f && dir.y == 0f && dir.z == 0f) return hits;

            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                Collider c = colliders[i];
                if (c == null) continue;
                float distance = c.Intersect(origin, dir);
                if (distance < 0f || distance > maxDistance) continue;
                RaycastHit hit = new RaycastHit();
                hit.point = origin + dir * distance;
                hit.distance = distance;
                hit.collider = c;
                hits.Add(hit);
            }
            // Stable: equal distances keep the scene order.
            List<KeyValuePair<int, RaycastHit>> indexed = new List<KeyValuePair<int, RaycastHit>>();
            for (int i = 0; i < hits.Count; i++) indexed.Add(new KeyValuePair<int, RaycastHit>(i, hits[i]));
            indexed.Sort((a, b) =>
            {
                int byDistance = a.Value.distance.CompareTo(b.Value.distance);
                return byDistance != 0 ? byDistance : a.Key.CompareTo(b.Key);
            });
            hits.Clear();
            foreach (KeyValuePair<int, RaycastHit> pair in indexed) hits.Add(pair.Value);
            return hits;
        }
    }
}
