using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Bundles under LorviVioManager.StreamingPath, named by their path there,
/// loaded once and kept.
/// </summary>
public class BundleManager
{
    private static BundleManager instance;
    public static BundleManager Instance => instance ?? (instance = new BundleManager());

    private readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// The bundle at path, or null (logged) when there is none.
    /// </summary>
    public AssetBundle GetBundle(string path)
    {
        string fullPath = Path.Combine(LorviVioManager.StreamingPath ?? "", path);
        if (bundles.TryGetValue(fullPath, out AssetBundle bundle) && bundle) return bundle;
        bundle = AssetBundle.LoadFromFile(fullPath);
        if (!bundle)
        {
            LogUtils.Log("找不到资源包: " + fullPath);
            return null;
        }
        bundles[fullPath] = bundle;
        return bundle;
    }

    /// <summary>
    /// A sprite bundle; group names the set it belongs to (the shared ones are "CommonResources").
    /// </summary>
    public AssetBundle GetSpriteBundle(string path, string group)
    {
        return GetBundle(path);
    }

    /// <summary>
    /// A new instance of the prefab prefabName from the bundle at path. It keeps the prefab's name,
    /// since games find their tables by their object's name.
    /// </summary>
    public GameObject GetGameObject(string prefabName, string path)
    {
        AssetBundle bundle = GetBundle(path);
        GameObject prefab = bundle ? bundle.LoadAsset<GameObject>(prefabName) : null;
        if (!prefab)
        {
            LogUtils.Log($"找不到预制体: {path}/{prefabName}");
            return null;
        }
        GameObject obj = Object.Instantiate(prefab);
        obj.name = prefabName;
        return obj;
    }

    /// <summary>
    /// The JSON table jsonName from the bundle at path, or null.
    /// </summary>
    public JsonData GetCommonJsonData(string jsonName, string path)
    {
        AssetBundle bundle = GetBundle(path);
        TextAsset text = bundle ? bundle.LoadAsset<TextAsset>(jsonName) : null;
        return text ? JsonMapper.ToObject(text.text) : null;
    }

    public Sprite GetSprite(string spriteName, AssetBundle bundle)
    {
        return bundle ? bundle.LoadAsset<Sprite>(spriteName) : null;
    }
}
