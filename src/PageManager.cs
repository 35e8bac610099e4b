using UnityEngine;
using TornefenPage;

/// <summary>
/// On the page canvas: opens pages from UIResources/Page/TypeName under the canvas, one at a
/// time, below any open nodes.
/// </summary>
public class PageManager : MonoBehaviour
{
    private static PageManager instance;

    public static PageManager Instance
    {
        get
        {
            if (!instance) instance = FindObjectOfType<PageManager>();
            return instance;
        }
    }

    /// <summary>
    /// 当前页面
    /// </summary>
    [HideInInspector]
    public Page currentPage;

    private void Awake()
    {
        instance = this;
    }

    public T OpenPage<T>() where T : Page
    {
        if (currentPage is T open && open) return open;
        GameObject prefab = Resources.Load<GameObject>($"UIResources/Page/{typeof(T).Name}");
        if (!prefab)
        {
            LogUtils.LogError($"no page prefab UIResources/Page/{typeof(T).Name}", false);
            return null;
        }
        if (currentPage) Destroy(currentPage.gameObject);
        GameObject obj = Instantiate(prefab, transform, false);
        obj.name = typeof(T).Name;
        obj.transform.SetAsFirstSibling();
        currentPage = obj.GetComponent<T>();
        return (T)currentPage;
    }
}
