using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Com.Mimedor.Unity.Core;
using Mimedor.Com.Unity.Core.Asyncoroutine;

namespace Com.Mimedor.Unity.UI
{
    /// <summary>
    /// UI管理：界面都挂在基础画布下
    /// </summary>
    public class UIManager : XSingleton<UIManager>
    {
        private Canvas _baseCanvas;

        /// <summary>
        /// The root canvas the UI sits under: a camera-drawn root Canvas of the scene if there is one, else one made
        /// under this object (so it outlives scene loads), drawn by a UI camera beside it.
        /// </summary>
        public Canvas BaseCanvas
        {
            get
            {
                if (_baseCanvas) return _baseCanvas;
                foreach (var canvas in FindObjectsOfType<Canvas>())
                {
                    if (canvas.isRootCanvas && canvas.worldCamera) return _baseCanvas = canvas;
                }

                var go = new GameObject("Canvas");
                go.transform.SetParent(transform, false);
                _baseCanvas = go.AddComponent<Canvas>();
                _baseCanvas.renderMode = RenderMode.ScreenSpaceCamera;
                var cameraObject = new GameObject("UICamera");
                cameraObject.transform.SetParent(transform, false);
                _baseCanvas.worldCamera = cameraObject.AddComponent<Camera>();
                return _baseCanvas;
            }
        }

        /// <summary>
        /// Hides every UI under the base canvas.
        /// </summary>
        public void HideAll()
        {
            foreach (Transform child in BaseCanvas.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys every UI under the base canvas; done on the next frame, once they are gone.
        /// </summary>
        public async Task ForceClear(CancellationToken? token)
        {
            token?.ThrowIfCancellationRequested();
            foreach (Transform child in BaseCanvas.transform)
            {
                Destroy(child.gameObject);
            }
            await new WaitForNextFrame();
        }
    }
}
