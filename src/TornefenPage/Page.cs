using UnityEngine;

namespace TornefenPage
{
    /// <summary>
    /// A full-screen view opened through PageManager; nodes open above it.
    /// </summary>
    public class Page : MonoBehaviour
    {
    }
}
