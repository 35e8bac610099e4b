// Stand-in for UnityEngine.RenderTexture: a texture of a given size that video or cameras draw into (nothing is drawn here).
namespace UnityEngine
{
    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }
}
