// Stand-in for UnityEngine.Physics (Unity engine, not available here): raycasts against the world bounds of the enabled colliders of loaded scenes.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (length < 1e-6f)
            {
                return false;
            }
            Vector3 dir = direction / length;
            bool found = false;
            // Every enabled collider on an active object is tested, triggers included, and
            // Physics.queriesHitTriggers is never read; Unity's Raycast skips triggers when that
            // setting is false.
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || !collider.gameObject.activeInHierarchy
                    || (layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                float distance;
                Vector3 normal;
                if (!Enter(collider.bounds, origin, dir, out distance, out normal)
                    || distance > maxDistance || (found && distance >= hitInfo.distance))
                {
                    continue;
                }
                found = true;
                hitInfo.point = origin + dir * distance;
                hitInfo.distance = distance;
                hitInfo.normal = normal;
                hitInfo.collider = collider;
            }
            return found;
        }

        // Slab test: where the ray enters the box. A ray starting inside the box does not hit it (as in Unity).
        private static bool Enter(Bounds bounds, Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = origin[axis];
                float d = dir[axis];
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < min[axis] || o > max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[axis] - o) / d;
                float t2 = (max[axis] - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    normal = Vector3.zero;
                    normal[axis] = d > 0f ? -1f : 1f;
                }
                far = Mathf.Min(far, t2);
                if (near > far)
                {
                    return false;
                }
            }
            if (near < 0f)
            {
                return false;
            }
            distance = near;
            return true;
        }
    }
}
