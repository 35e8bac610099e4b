// Stand-in parts the mini games (009) use beyond the engine core: Transform.Rotate about an axis,
// MonoBehaviour.StopCoroutine by method name, ParticleSystem.Play, the UnityEngine.Assertions namespace.
using System.Linq;

namespace UnityEngine
{
    public partial class Transform
    {
        /// <summary>Turns angle degrees about axis, in this object's own space or the world's.</summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) _localRotation = _localRotation * q;
            else rotation = q * rotation;
        }
    }

    public partial class MonoBehaviour
    {
        /// <summary>Stops this behaviour's coroutines started from the iterator method of that name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var co in _coroutines.Where(c => c.Root != null && c.Root.GetType().Name.StartsWith("<" + methodName + ">")).ToList())
                Coroutines.Stop(this, co);
        }
    }
}

namespace UnityEngine
{
    /// <summary>A particle effect: with no renderer here, playing shows nothing.</summary>
    public partial class ParticleSystem : Component
    {
        public void Play() { }
    }
}

namespace UnityEngine.Assertions
{
    // Named in using lines only; a namespace is seen from another assembly only through a type in it.
    internal static class AssertionsNamespace { }
}
