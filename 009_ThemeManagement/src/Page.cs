using UnityEngine;

namespace TornefenPage
{
    /// <summary>
    /// 页面: a full-screen view opened through PageManager; nodes open above it.
    /// </summary>
    public class Page : MonoBehaviour
    {
    }
}
