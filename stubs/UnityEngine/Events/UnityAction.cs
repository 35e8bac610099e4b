// Stand-in for UnityEngine.Events' UnityAction, the callback type of Unity's events.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
