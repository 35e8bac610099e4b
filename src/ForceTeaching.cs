/*
 * Dims the screen around one UI rectangle using four mask panels, leaving a hole over the Option
 * object, which closes the overlay and runs a stored callback when tapped. Either ShowOption
 * overload copies a size and local position onto Option, sizes the masks to cover the space above,
 * below, left and right of it, then activates the overlay. OnSkip, wired in Awake, hides the
 * overlay again.
 */
using UnityEngine;
using UnityEngine.Events;

public class ForceTeaching : MonoBehaviour
{
    public Transform[] masks;
    public Transform Option;

    private UnityAction callBack = null;
    private void Awake()
    {
        UGUIEventListener.Get(Option.gameObject).onClick = OnSkip;
    }
    public void ShowOption(GameObject go,UnityAction _callback=null)
    {
        callBack = _callback;
        Vector2 size = go.GetComponent<RectTransform>().sizeDelta;
        Vector2 pos = go.transform.localPosition;
        Option.transform.localPosition = pos;
        Option.GetComponent<RectTransform>().sizeDelta = size;

        // The masks above and below fill the space between the hole's edge and the screen's edge,
        // with local positions treated as offsets from the screen centre; for example, a screen
        // height of 1000, pos.y 100 and size.y 200 gives 500-100-100=300.
        masks[0].GetComponent<RectTransform>().sizeDelta = new Vector2(masks[0].GetComponent<RectTransform>().sizeDelta.x, Screen.height * 0.5f - pos.y - size.y * 0.5f);
        masks[2].GetComponent<RectTransform>().sizeDelta = new Vector2(masks[2].GetComponent<RectTransform>().sizeDelta.x, Screen.height * 0.5f + pos.y - size.y * 0.5f);
        // The side masks are only as tall as the hole and sit at pos.y on the screen's left and
        // right edges; a screen width of 1080, pos.x 0 and size.x 200 gives 540-100=440 each.
        masks[1].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.5f + pos.x - size.x * 0.5f, size.y);
        masks[3].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.5f - pos.x - size.x * 0.5f, size.y);
        masks[1].localPosition = new Vector2(-Screen.width * 0.5f, pos.y);
        masks[3].localPosition = new Vector2( Screen.width * 0.5f, pos.y);
        gameObject.SetActive(true);
    }

    public void ShowOption(Vector3 _size, Vector3 _pos, UnityAction _callback = null)
    {
        callBack = _callback;
        Vector2 size = _size;
        Vector2 pos = _pos;
        Option.transform.localPosition = pos;
        Option.GetComponent<RectTransform>().sizeDelta = size;

        masks[0].GetComponent<RectTransform>().sizeDelta = new Vector2(masks[0].GetComponent<RectTransform>().sizeDelta.x, Screen.height * 0.5f - pos.y - size.y * 0.5f);
        masks[2].GetComponent<RectTransform>().sizeDelta = new Vector2(masks[2].GetComponent<RectTransform>().sizeDelta.x, Screen.height * 0.5f + pos.y - size.y * 0.5f);
        masks[1].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.5f + pos.x - size.x * 0.5f, size.y);
        masks[3].GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.5f - pos.x - size.x * 0.5f, size.y);
        masks[1].localPosition = new Vector2(-Screen.width * 0.5f, pos.y);
        masks[3].localPosition = new Vector2(Screen.width * 0.5f, pos.y);
        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }

    private void OnSkip(GameObject go)
    {
        // Close runs first so that a callback which calls ShowOption again leaves the overlay
        // active.
        Close();
        if (callBack != null)
        {
            UnityAction action = callBack;
            // Cleared before the call so a later tap does not run it again, while a callback it sets
            // (the next step's) stays.
            callBack = null;
            action();
        }
    }
}
