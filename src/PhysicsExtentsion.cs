/*
 * Wraps Physics.Raycast so each cast is also drawn for one second without depth testing. The ray
 * is blue up to the hit point, or green over the full distance on a miss.
 */
using UnityEngine;

public static class PhysicsExtentsion
{
    const float RAY_DISPLAY_TIME = 1.0f;

    public static RaycastHit RaycastAndDraw(
        Ray ray,
        float maxDistance,
        int layerMask)
    {
        return RaycastAndDraw(
            ray.origin,
            ray.direction,
            maxDistance,
            layerMask);
    }

    public static RaycastHit RaycastAndDraw(
        Vector3 origin,
        Vector3 direction,
        float maxDistance,
        int layerMask)
    {
        RaycastHit hit;
        if (Physics.Raycast(
            origin,
            direction,
            out hit,
            maxDistance,
            layerMask))
        {
            Debug.DrawRay(
                origin,
                hit.point - origin,
                Color.blue,
                RAY_DISPLAY_TIME,
                false);

            return hit;
        }

        Debug.DrawRay(
            origin,
            direction * maxDistance,
            Color.green,
            RAY_DISPLAY_TIME,
            false);

        // A miss returns the default RaycastHit, whose collider is null. That null collider is
        // what distinguishes a miss from a hit.
        return hit;
    }
}
