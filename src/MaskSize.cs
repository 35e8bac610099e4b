/*
 * Sizes this rect to the canvas width and 1.5 times the canvas height. On Android it moves up 36
 * units and, unless isBackGround, shifts each child down 36 so the children keep their place.
 */
using UnityEngine;

public class MaskSize : MonoBehaviour
{
    public bool isBackGround = false;
    private void Awake()
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(EternalGameObject.canvasWidth, EternalGameObject.canvasHeight * 1.5f);
        if(Application.platform == RuntimePlatform.Android)
        {
            transform.localPosition = new Vector3(0, 36, 0);
            if (!isBackGround)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).localPosition += new Vector3(0, -36, 0);
                }
            }
        }
    }
}
