using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Com.Mimedor.Unity.Core;

public class LoadCustomAssetResourceManager : XSingleton<LoadCustomAssetResourceManager>
{
    private string url = "https://static.example/images/sample.jpeg";
    private Texture2D tagetiImg;
    private bool isDownloadSucced;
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
        return tagetiImg;
    }
    private IEnumerator LoadTextureWWWCor(string url)
    {
        WWW www = new WWW(url);

        // wait www load over
        yield return www;

        // Loading completed with no error
        if (www.isDone && www.error == null)
        {
            // On error or a null texture, tagetiImg and TextureData keep their earlier values.
            tagetiImg = www.texture;
            Texture2D texture2D = tagetiImg;
            if (texture2D != null)
            {
                // Re-encodes as PNG, so TextureData holds PNG bytes whatever the downloaded format
                // was.
                byte[] tempbytex = texture2D.EncodeToPNG();
                TextureData = tempbytex;
                isDownloadSucced = true;
            }
        }

        //Release resources held by the WWW instance
        www.Dispose();
    }
}
