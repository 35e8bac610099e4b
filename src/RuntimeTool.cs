/*
 * Plays screen feedback: a short shake of the current page and a 0.1 second flash of the
 * "LightScreen" child under the single-game root, in red or white. Each effect is switched by its
 * own flag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RuntimeTool
{
    /// <summary>
    /// Adds a new CommonAnimation to the current page on each shake, destroyed when the shake ends.
    /// </summary>
    public static void ShakeScreen(bool isLightScreen = true,bool isShake = true, bool isRed = true)
    {
        if(isShake)
        {      
            CommonAnimation ca = PageManager.Instance.currentPage.gameObject.AddComponent<CommonAnimation>();
            ca.point = true;
            ca.pointTime = 0.1f;
            // The animation gets four alternating points of 4 and -4 on both axes, with pointTime
            // 0.1, and a last point of zero.
            ca.pointList.Add(Vector2.one * 4);
            ca.pointList.Add(Vector2.one * -4);
            ca.pointList.Add(Vector2.one * 4);
            ca.pointList.Add(Vector2.one * -4);
            ca.pointList.Add(Vector2.zero);
            ca.pointEndAction = delegate {
                Object.Destroy(ca);
            };
            ca.Play();
        }
        if(isLightScreen)
        {
            Transform lightScreen = null;
            // With no root node or no LightScreen child, the flash is skipped without error.
            if (SingleGameManager.Instance.singleGameRootNode)
            {
                lightScreen = SingleGameManager.Instance.singleGameRootNode.transform.Find("LightScreen");
                if (lightScreen)
                {
                    if (isRed)
                        lightScreen.GetComponent<Image>().color = Color.red;
                    else
                        lightScreen.GetComponent<Image>().color = Color.white;
                    lightScreen.gameObject.SetActive(true);
                    UIUtils.DelayExecuteAction(0.1f, () =>
                    {
                        // Checked again because the light screen may have been destroyed during
                        // the 0.1 second delay.
                        if (lightScreen)
                            lightScreen.gameObject.SetActive(false);
                    });
                }
            }           
        }
    

    }
}
