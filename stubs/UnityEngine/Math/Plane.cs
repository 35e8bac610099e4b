// Stand-in for UnityEngine's Plane (math value types), written for this project's calls.
using System;

namespace UnityEngine
{
    /// <summary>A plane: the points p with Dot(normal, p) + distance == 0.</summary>
    [Serializable]
    public partial struct Plane
    {
        public Vector3 normal;
        public float distance;

        /// <summary>The plane through inPoint facing inNormal (normalised).</summary>
        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        /// <summary>Signed distance: positive on the side the normal points to.</summary>
        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
    }
}
