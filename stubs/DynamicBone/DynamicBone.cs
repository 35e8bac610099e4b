// Stands in for the DynamicBone package: the bone component's enums and the collider base class.
using UnityEngine;

public partial class DynamicBone : MonoBehaviour
{
    public enum UpdateMode { Normal, AnimatePhysics, UnscaledTime, Default }

    public enum FreezeAxis { None, X, Y, Z }
}

public partial class DynamicBoneColliderBase : MonoBehaviour
{
    public enum Direction { X, Y, Z }

    public enum Bound { Outside, Inside }

    public Direction m_Direction;
    public Vector3 m_Center;
    public Bound m_Bound;

    /// <summary>Moves the particle out of the collider; the base has no shape, so nothing collides.</summary>
    public virtual bool Collide(ref Vector3 particlePosition, float particleRadius) => false;
}
