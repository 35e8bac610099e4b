using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Com.Mimedor.Unity.Core;

public class LoadCustomAssetResourceManager : XSingleton<LoadCustomAssetResourceManager>
{
    private string url = "https://static.example/images/sample.jpeg";
    private Texture2D targetImg;
    private bool isDownloadSucceeded;
    public byte[] TextureData;
    /// <summary>
    /// The result arrives later; poll GetTexture2DAction or TextureData after the coroutine
    /// finishes.
    /// </summary>
    public void StartLoadTextureWWWCor(string path)
    {
        StartCoroutine(LoadTextureWWWCor(path));
    }
    public Texture2D GetTexture2DAction()
    {
        return targetImg;
    }
    private IEnumerator LoadTextureWWWCor(string url)
    {
        WWW www = new WWW(url);

        // wait www load over
        yield return www;

        // Loading completed with no error
        if (www.isDone && www.error == null)
        {
            // On error, targetImg and TextureData keep their earlier values; a null texture leaves
            // TextureData as it was.
            targetImg = www.texture;
            if (targetImg != null)
            {
                // Re-encodes as PNG, so TextureData holds PNG bytes whatever the downloaded format
                // was.
                TextureData = targetImg.EncodeToPNG();
                isDownloadSucceeded = true;
            }
        }

        //Release resources held by the WWW instance
        www.Dispose();
    }
}
