/*
 * Pushes Dynamic Bone particles to one side of a plane through the collider's center, with the
 * plane normal taken from the transform axis that m_Direction selects, and draws that normal as a
 * gizmo.
 */
using UnityEngine;

[AddComponentMenu("Dynamic Bone/Dynamic Bone Plane Collider")]
public class DynamicBonePlaneCollider : DynamicBoneColliderBase
{
    private void OnValidate()
    {

    }

    /// <summary>
    /// Returns true only when the particle was moved. It is moved straight along the normal onto
    /// the plane. Example: normal up, plane at y = 0, Outside bound, particle at y = -0.3 gives
    /// dist -0.3, and subtracting up * -0.3 puts it at y = 0.
    /// </summary>
    public override bool Collide(ref Vector3 particlePosition, float particleRadius)
    {
        Vector3 planeNormal = Vector3.up;
        // Any other m_Direction value keeps the world up vector.
        switch (m_Direction)
        {
            case Direction.X:
                planeNormal = transform.right;
                break;
            case Direction.Y:
                planeNormal = transform.up;
                break;
            case Direction.Z:
                planeNormal = transform.forward;
                break;
        }

        Vector3 point = transform.TransformPoint(m_Center);
        Plane plane = new Plane(planeNormal, point);

        // The distance is signed: positive on the side the normal points to.
        float dist = plane.GetDistanceToPoint(particlePosition);
        // Outside keeps particles on the positive side of the plane; the other bound keeps them on
        // the negative side.
        if (m_Bound == Bound.Outside)
        {
            if (dist < 0.0f)
            {
                particlePosition -= planeNormal * dist;
                return true;
            }
        }
        else
        {
            if (dist > 0.0f)
            {
                particlePosition -= planeNormal * dist;
                return true;
            }
        }
        return false;
    }

    private void OnDrawGizmosSelected()
    {
        if (!enabled)
            return;

        if (m_Bound == Bound.Outside)
            Gizmos.color = Color.yellow;
        else
            Gizmos.color = Color.magenta;

        Vector3 planeNormal = Vector3.up;
        switch (m_Direction)
        {
            case Direction.X:
                planeNormal = transform.right;
                break;
            case Direction.Y:
                planeNormal = transform.up;
                break;
            case Direction.Z:
                planeNormal = transform.forward;
                break;
        }

        Vector3 point = transform.TransformPoint(m_Center);
        // The line is one world unit long and starts at the plane point.
        Gizmos.DrawLine(point, point + planeNormal);
    }
}
