// Stand-in for URP's per-camera data (UniversalAdditionalCameraData) and the Camera extension that fetches or adds it.
namespace UnityEngine.Rendering.Universal
{
    [DisallowMultipleComponent, RequireComponent(typeof(Camera))]
    public partial class UniversalAdditionalCameraData : MonoBehaviour
    {
        [SerializeField] bool m_RenderPostProcessing;
        /// <summary>-1: the pipeline asset's default renderer.</summary>
        [SerializeField] int m_RendererIndex = -1;

        public bool renderPostProcessing { get => m_RenderPostProcessing; set => m_RenderPostProcessing = value; }

        /// <summary>Picks the renderer, by its index in the pipeline asset's renderer list, that draws this camera.</summary>
        public void SetRenderer(int index) => m_RendererIndex = index;

        internal override string DumpInfo() => $"[renderer {m_RendererIndex}{(m_RenderPostProcessing ? ", post-processing" : "")}]";
    }

    public static class CameraExtensions
    {
        /// <summary>The camera's URP data, added to it on first use.</summary>
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera)
        {
            var data = camera.GetComponent<UniversalAdditionalCameraData>();
            return data ? data : camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
        }
    }
}
