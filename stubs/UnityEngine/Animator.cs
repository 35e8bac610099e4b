// Stand-in for UnityEngine.Animator: the component type (a timeline track binds to it).
namespace UnityEngine
{
    public partial class Animator : Behaviour { }
}
