/*
 * A number tile in the sum puzzle: Init gives it a value, colour and size, and a tap adds that
 * value to the owning Game6Node's numberSum and marks the tile as picked. The node judges the sum.
 * On a wrong answer ShowWrongAction shakes the picked tiles, and RefreshItem, run when that
 * animation ends, restores them. Hide blanks a cell that holds no number.
 */
using UnityEngine;
using UnityEngine.UI;
using InputUtil;

public class Game6Item : MonoBehaviour
{
    public Game6Node page;
    public GameObject Item;
    public Text numTxt;
    [HideInInspector]
    public int num;
    public Image ItemBg;
    public Image hit;
    public CommonAnimation ItemAnim;
    public CommonAnimationNew scaleAnim;
    [HideInInspector]
    public bool isDisable = false;
    public Color imageColor, textColor;
    private int index;
    private Color SpriteColor;

    void Start()
    {
        // A picked tile returns to its normal look only when ItemAnim finishes, so the
        // wrong-answer shake ends with the tile reset.
        ItemAnim.lastEndAction = RefreshItem;
        UGUIEventListener.Get(gameObject).onClick = (a) =>
        {
            // Multi-touch taps are ignored. Turning the Button off below keeps a tile from adding
            // its value twice.
            if (InputUtils.GetTouchCount() > 1) return;
            if (!page.isPlaying) return;
            hit.gameObject.SetActive(true);
            transform.GetComponent<Button>().interactable = false;
            isDisable = true;
            page.numberSum += num;
            ItemBg.color = imageColor;
            numTxt.color = textColor;
            AudioManager.Instance.PlayTempSound("GameClick");

            // An exact match wins. A sum still below the target waits for more taps, and only a
            // sum above it, where CheckSurplusNum returns false, counts as wrong.
            if (page.numberSum == page.currentTargetNum)
            {
                page.isPlaying = false;
                page.Right();
            }
            else if (!page.CheckSurplusNum())
            {
                page.WrongAction();
            }
        };
    }

    public void Init(int num, Color SpriteColor, int index)
    {
        this.num = num;
        ItemBg.color = SpriteColor;
        this.index = index;
        this.SpriteColor = SpriteColor;
        numTxt.color = Color.white;
        // Small values get a smaller tile: 4 gives 0.7 and 12 gives 0.9, while above 20 the scale
        // is left as it was.
        if (num <= 5)
        {
            Item.transform.localScale = new Vector2(0.7f, 0.7f);
        }
        else if (num > 5 && num <= 20)
        {
            Item.transform.localScale = new Vector2(0.9f, 0.9f);
        }
        transform.GetComponent<Button>().interactable = true;
        numTxt.text = num.ToString();
        Item.transform.localPosition = Vector3.zero;
        Item.SetActive(true);
        scaleAnim.PlayScale();
    }

    public void ShowWrongAction()
    {
        if (isDisable)
        { 
            ItemAnim.Play();
        }
    }

    public void RefreshItem()
    {
        transform.localScale = Vector2.one;
        transform.GetComponent<Button>().interactable = true;
        ItemBg.color = SpriteColor;
        numTxt.color = Color.white;
        isDisable = false;
    }

    public void SetShadowSize(float cellShadowSizeWidth, float cellShadowSizeHeight)
    {

    }

    /// <summary>
    /// 隐藏Item
    /// </summary>
    public void Hide()
    {
        num = 0;
        numTxt.text = null;
        Item.SetActive(false);
    }
}
