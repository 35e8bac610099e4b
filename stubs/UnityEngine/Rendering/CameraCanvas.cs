// Stand-in for UnityEngine's Camera and Canvas: only what the shell (001) calls, until the UI area's Camera and Canvas land; then this file goes.
namespace UnityEngine
{
    public partial class Camera : Behaviour { }

    public partial class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
