// Stand-in for the Unity engine: plain sphere physics and a perspective camera, without rendering.
using System.Linq;

namespace UnityEngine
{
    /// <summary>A sphere around its object; `radius` is in the object's scale.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>
        /// Every collider is a sphere of this radius here; Unity's base Collider has no radius.
        /// </summary>
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal Vector3 Center => transform.TransformPoint(center);
        internal float WorldRadius
        {
            get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }
    }
    public class SphereCollider : Collider { }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The colliders that a sphere of <paramref name="radius"/> swept along the ray touches, nearest first.</summary>
        public static RaycastHit[] SphereCastAll(Ray ray, float radius)
        {
            // Unlike Unity, hits come sorted nearest first, and distance and point lie where the
            // ray passes the collider's centre, not at first contact with its surface.
            return Engine.ActiveColliders().Select(c =>
            {
                Vector3 toCenter = c.Center - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float off = (toCenter - ray.direction * along).magnitude;
                return (c, along, off);
            })
            .Where(h => h.along >= 0 && h.off <= radius + h.c.WorldRadius)
            .OrderBy(h => h.along)
            .Select(h => new RaycastHit { collider = h.c, distance = h.along, point = ray.GetPoint(h.along) })
            .ToArray();
        }
    }

    /// <summary>A plain perspective camera looking along its forward axis onto the stand-in screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        float Focal => Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = Mathf.Approximately(local.z, 0f) ? 0.0001f : local.z;
            return new Vector3(Screen.width * 0.5f + local.x / z * Focal, Screen.height * 0.5f + local.y / z * Focal, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x - Screen.width * 0.5f) / Focal * position.z, (position.y - Screen.height * 0.5f) / Focal * position.z, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var dir = new Vector3((position.x - Screen.width * 0.5f) / Focal, (position.y - Screen.height * 0.5f) / Focal, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }
}
