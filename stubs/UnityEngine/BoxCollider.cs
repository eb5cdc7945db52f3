// Stand-in for the Unity engine's BoxCollider: the engine can't run here.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A box along the world axes around its transform's position, whatever way that faces.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// True when the ray enters the box within maxDistance; as in the engine, a ray that starts
        /// inside the box does not meet it.
        /// </summary>
        internal bool Meets(Ray ray, float maxDistance)
        {
            Vector3 middle = transform.position + center;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            Slab(ray.origin.x, ray.direction.x, middle.x, size.x, ref enter, ref exit);
            Slab(ray.origin.y, ray.direction.y, middle.y, size.y, ref enter, ref exit);
            Slab(ray.origin.z, ray.direction.z, middle.z, size.z, ref enter, ref exit);
            return enter <= exit && enter > 0f && enter <= maxDistance;
        }

        private static void Slab(float origin, float direction, float middle, float size, ref float enter, ref float exit)
        {
            if (direction == 0f)
            {
                // Parallel to this pair of sides: the ray is between them or misses the box.
                if (Math.Abs(origin - middle) > size / 2f)
                {
                    enter = float.PositiveInfinity;
                }
                return;
            }
            float near = (middle - size / 2f - origin) / direction;
            float far = (middle + size / 2f - origin) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
        }
    }
}
