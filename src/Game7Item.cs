/*
 * Drives one cell of the letter sudoku grid. Init places the cell's answer and colours it by
 * region, and RefreshOrderLine and RefreshBorder draw region outlines from the neighbouring cells.
 * InputNumWithRefresh sets or clears the shown letter and keeps the page's inputCount in step.
 * Taps on a non-innate cell select it through the page's CurrentItem and LastItem, which the
 * number buttons then fill; tapping the delete icon or dragging the letter away clears it. Each
 * player fill or clear is followed by the page's CheckClash, and correct fills add to the page's
 * RightCount at most once per cell through the private IsRight flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LorviVio;
using InputUtil;
using System;

public class Game7Item : MonoBehaviour
{
    /// <summary>
    /// Init always resets this to ItemLevel.ItemTwo.
    /// </summary>
    public ItemLevel itemLvel;
    //answerNum：代表当前数独盘面需要填写的值（数字范围与方格数量有关系，方格数量决定数值大小）
    public int answerNum;
    /// <summary>
    /// inputNum:代表当前玩家的填写的值
    /// </summary>
    public int inputNum;
    // row:代表当前方格的行下标
    public int row;
    // column:代表当前方格的列下标
    public int column;
    // groupIndex:代表当前方格所在的宫位的下标
    public int groupIndex;
    /// <summary>
    /// 宫位的颜色
    /// </summary>
    public List<Color> Colors;
    /// <summary>
    /// 字母的图片
    /// </summary>
    public List<Sprite> Sprites;
    #region 动画
    /// <summary>
    /// Plays the reveal of innate cells in PlayItemAnim; InputNumWithRefresh gives it a random
    /// scaleTime from 0 to 0.8 on every fill.
    /// </summary>
    public CommonAnimation headCa;
    public CommonAnimationNew HeadAngleAnimCa;
    #endregion
    /// <summary>
    /// True for given cells, which ignore taps, drags, selection highlighting and clash markers;
    /// Init and Clear set it to true, and ChangeItemStatu is the way to make a cell playable.
    /// </summary>
    public bool isInnate = true;
    #region 图片组件
    public Image image;
    // HeadImg： 代表显示当前字母的图片
    public Image HeadImg;
    // FixedImg:代表每一个方格中间的图片（区别是否被选中）
    public Image FixedImg;
    #endregion
    //代表当前item上级页面
    public Game7Node page;
    #region  图片控制
    // SeleteAdd： 未选中（可添加字母）时的图片
    public Sprite SeleteAdd;
    // SeleteImg： 选中图片
    public Sprite SeleteImg;
    #endregion
    #region 边框显示控制
    public Image lineUpImg;
    public Image lineLeftImg;
    public Image lineDownImg;
    public Image lineRightImg;
    #endregion
    #region 拖拽设置
    //拖拽图片组件
    public Image DragImg;
    #endregion
    #region 冲突图片

    /// <summary>
    /// Serves both as the delete button (DeleteClick is bound to it) and as the clash marker
    /// toggled by ChangeClashStatu, so showing one shows the other.
    /// </summary>
    public Image WrongImg;
    /// <summary>
    /// Corner pieces, shown by RefreshBorder only on the four corner cells of the grid.
    /// </summary>
    public Image UpLeft;
    public Image UpRight;
    public Image DownLeft;
    public Image DownRight;
    #endregion
    #region 点击字母，删除字母，拖拽的三个方法
    //canvas的组件
    private RectTransform CanvasRect;
    //canvas下拖拽的坐标
    private Vector2 pos;
    /// <summary>
    /// Handlers are bound here rather than in Init so that pooled cells keep them across rounds;
    /// CanvasRect needs page to be assigned before the first frame.
    /// </summary>
    private void Start()
    {
        UGUIEventListenerContainDrag.Get(gameObject).onDragStart = OnDragStart;
        UGUIEventListenerContainDrag.Get(gameObject).onDrag = OnDrag;
        UGUIEventListenerContainDrag.Get(gameObject).onDragEnd = OnEndDrag;
        UGUIEventListener.Get(gameObject).onClick = ItemClick;
        UGUIEventListener.Get(WrongImg.gameObject).onClick = DeleteClick;
        UGUIEventListener.Get(HeadImg.gameObject).onClick = HeadClick;
        CanvasRect = page.gamePnl.canvas.GetComponent<RectTransform>();
    }

    private void HeadClick(GameObject go)
    {
        if (isInnate) return;
        // Tapping the letter of a filled cell reveals the delete icon on it, then selects the cell
        // the same way ItemClick does.
        WrongImg.gameObject.SetActive(true);
        // With a previous selection, the old CurrentItem goes back to the unselected sprite and
        // becomes LastItem; on the first tap both fields point to this cell. Example: tapping A
        // then B leaves CurrentItem B and LastItem A, with only B highlighted.
        if (page.LastItem != null)
        {
            page.CurrentItem.FixedImg.sprite = SeleteAdd;
            page.LastItem = page.CurrentItem;
            page.CurrentItem = this;
            page.CurrentItem.FixedImg.sprite = SeleteImg;
        }
        else
        {
            FixedImg.sprite = SeleteImg;
            page.CurrentItem = this;
            page.LastItem = this;
        }
    }

    /// <summary>
    /// Same selection swap as HeadClick, but the delete icon stays hidden.
    /// </summary>
    private void ItemClick(GameObject go)
    {
        if (isInnate) return;
        if (page.LastItem != null)
        {
            page.CurrentItem.FixedImg.sprite = SeleteAdd;
            page.LastItem = page.CurrentItem;
            page.CurrentItem = this;
            page.CurrentItem.FixedImg.sprite = SeleteImg;
        }
        else
        {
            FixedImg.sprite = SeleteImg;
            page.CurrentItem = this;
            page.LastItem = this;
        }
    }

    private void DeleteClick(GameObject go)
    {
        // Acts only when exactly one touch is reported, so multi-finger taps are ignored.
        if (InputUtils.GetTouchCount() == 1)
        {
            AudioManager.Instance.PlayTempSound("GameDelete");
            WrongImg.gameObject.SetActive(false);
            // Checked before the clear because InputNumWithRefresh resets inputNum to 0; a correct
            // cell gives back its RightCount point, and resetting IsRight lets a later correct
            // fill count again.
            if (inputNum == answerNum)
            {
                page.RightCount--;
                IsRight = false;
            }
            InputNumWithRefresh();
            // Rerun after clearing so that markers caused by the removed value disappear.
            page.CheckClash();
        }
    }
    /// <summary>
    /// 拖拽
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnDragStart(GameObject go, PointerEventData eventData)
    {
        // Only filled, non-innate cells can be dragged, since an empty cell has a null HeadImg
        // sprite.
        if (HeadImg.sprite == null) return;
        if (isInnate) return;
        DragImg.gameObject.SetActive(true);
        // The floating image shows the same letter as the cell, taken from Sprites at inputNum -
        // 1, while the cell's own letter and delete icon are hidden.
        DragImg.sprite = Sprites[inputNum - 1];
        HeadImg.gameObject.SetActive(false);
        WrongImg.gameObject.SetActive(false);
    }
    private void OnDrag(GameObject go, PointerEventData eventData)
    {
        if (HeadImg.sprite == null) return;
        if (isInnate) return;
        // Converts the screen mouse position into the canvas's local space using the canvas's
        // world camera, so the drag image follows the pointer.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasRect, Input.mousePosition, page.gamePnl.canvas.worldCamera, out pos);
        DragImg.transform.localPosition = pos;
    }
    private void OnEndDrag(GameObject go, PointerEventData eventData)
    {
        if (HeadImg.sprite == null) return;
        if (isInnate) return;
        // Releasing the drag anywhere removes the value, because the drop position is never
        // examined; the same RightCount rollback as in DeleteClick runs before the clear.
        if (inputNum == answerNum)
        {
            page.RightCount--;
            IsRight = false;
        }
        DragImg.gameObject.SetActive(false);
        WrongImg.gameObject.SetActive(false);
        AudioManager.Instance.PlayTempSound("GameDelete");
        InputNumWithRefresh();
        page.CheckClash();
    }
    #endregion
    /// <summary>
    /// 方格初始化方法
    /// </summary>
    /// <param name="num">显示数据</param>
    /// <param name="row">行坐标</param>
    /// <param name="column">列坐标</param>
    /// <param name="groupIndex">所属宫的坐标</param>
    /// <param name="borderColor">边框颜色</param>
    public void Init(int num, int row, int column, int groupIndex, Color borderColor)
    {
        // All four border lines take the given colour; RefreshOrderLine decides later which of
        // them are visible.
        lineRightImg.color = borderColor;
        lineUpImg.color = borderColor;
        lineDownImg.color = borderColor;
        lineLeftImg.color = borderColor;
        answerNum = num;
        this.row = row;
        this.column = column;
        this.groupIndex = groupIndex;
        // inputNum is zeroed first so that the InputNumWithRefresh call below counts this cell in
        // page.inputCount and stores num as the shown value; since isInnate is already true, the
        // letter stays hidden at scale zero until PlayItemAnim.
        inputNum = 0;
        IsRight = false;
        isInnate = true;
        itemLvel = ItemLevel.ItemTwo;
        // The background colour is chosen from Colors by region index, so Colors needs at least as
        // many entries as there are regions.
        image.color = Colors[groupIndex];
        InputNumWithRefresh(num);
    }

    public void NumFadeOut()
    {
    }

    private void RefreshBorder(Color color)
    {
        // Each check matches one grid corner, using gamePnl.palaceNum as the side length; with
        // palaceNum 4, row 0 and column 3 show UpRight. Pieces are only turned on here, never off.
        if (row == 0 && column == page.gamePnl.palaceNum - 1)
        {
            UpRight.gameObject.SetActive(true);
            UpRight.color = color;
        }
        if (row == 0 && column == 0)
        {
            UpLeft.gameObject.SetActive(true);
            UpLeft.color = color;
        }
        if (row == page.gamePnl.palaceNum - 1 && column == 0)
        {
            DownLeft.gameObject.SetActive(true);
            DownLeft.color = color;
        }
        if (row == page.gamePnl.palaceNum - 1 && column == page.gamePnl.palaceNum - 1)
        {
            DownRight.gameObject.SetActive(true);
            DownRight.color = color;
        }
    }

    public void RefreshOrderLine()
    {
        // Cells are children of itemParent in row-major order, so the neighbour at (r, c) is child
        // r * palaceNum + c; with palaceNum 6, the cell above (2, 3) is child 1 * 6 + 3 = 9.
        var palaceNum = page.game7DataModel.currentConfig.palaceNum;
        //刷新上方的边线
        if (row == 0) lineUpImg.gameObject.SetActive(true);
        else
        {
            var tempItem = page.gamePnl.itemParent.GetChild((row - 1) * palaceNum + column).GetComponent<Game7Item>();
            // A side shows its line at the grid edge or where the neighbour belongs to a different
            // region, so the visible lines trace the region outlines.
            lineUpImg.gameObject.SetActive(tempItem.groupIndex != groupIndex);
        }
        //刷新下方的边线
        if (row == palaceNum - 1) {
            lineDownImg.gameObject.SetActive(true);
        } else {
            var tempItem = page.gamePnl.itemParent.GetChild((row + 1) * palaceNum + column).GetComponent<Game7Item>();
            lineDownImg.gameObject.SetActive(tempItem.groupIndex != groupIndex);
        }
        //刷新左边的边线
        if (column == 0) lineLeftImg.gameObject.SetActive(true);
        else{
            var tempItem = page.gamePnl.itemParent.GetChild(row * palaceNum + column-1).GetComponent<Game7Item>();
            lineLeftImg.gameObject.SetActive(tempItem.groupIndex != groupIndex);
        }
        //刷新右边边线
        if (column == palaceNum - 1) lineRightImg.gameObject.SetActive(true);
        else
        {
            var tempItem = page.gamePnl.itemParent.GetChild(row * palaceNum + column + 1).GetComponent<Game7Item>();
            lineRightImg.gameObject.SetActive(tempItem.groupIndex != groupIndex);
        }
    }
    /// <summary>
    ///  设置边框图片
    /// </summary>
    /// <param name="isShow"></param>
    public void SetFixImg(bool isShow = true)
    {
        // Innate cells never change their centre sprite.
        if (isInnate) return;
        if (isShow)
        {
            FixedImg.sprite = SeleteImg;
        }
        else
        {
            FixedImg.sprite = SeleteAdd;
        }
    }

    /// <summary>
    /// 回收后将点恢复成初始状态
    /// </summary>
    public void Clear()
    {
        // Resets position and region but not inputNum or IsRight; Init resets those when the
        // pooled cell is used again.
        answerNum = 0;
        row = 0;
        column = 0;
        groupIndex = 0;
        isInnate = true;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 填入数据的方法
    /// </summary>
    /// <param name="input"></param>
    public void InputNumWithRefresh(int input = 0)
    {
        // An input above 0 fills the cell and 0 or less clears it; a fill indexes Sprites[input -
        // 1], so input must be from 1 to Sprites.Count.
        if (input > 0)
        {
            // inputCount grows only when an empty cell is filled, so overwriting one letter with
            // another leaves the count unchanged.
            if (inputNum == 0)
            {
                page.inputCount++;
            }
            HeadImg.sprite = Sprites[input - 1];
            inputNum = input;
            // The solved check runs only once the panel reports the game started, so fills made
            // during grid setup cannot end the round.
            if (page.gamePnl.isStart)
                page.RefreshGameResult();
            headCa.scaleTime = UnityEngine.Random.Range(0f, 0.8f);
            // Innate cells wait hidden at scale zero for PlayItemAnim; player fills appear at once
            // at full scale.
            if (isInnate)
            {
                HeadImg.transform.localScale = Vector3.zero;
                HeadImg.gameObject.SetActive(false);
            }
            else
            {
                HeadImg.transform.localScale = Vector3.one;
                HeadImg.gameObject.SetActive(true);
            }
        }
        else
        {
            HeadImg.sprite = null;
            FixedImg.sprite = SeleteAdd;
            HeadImg.gameObject.SetActive(false);
            inputNum = 0;
            // Clearing decrements page.inputCount, undoing the increment made by the fill that set
            // inputNum.
            page.inputCount--;
        }
    }

    public void PlayItemAnim()
    {
        // Only innate cells animate; headCa plays with the scaleTime chosen when the cell was
        // filled.
        if (isInnate)
        {
            HeadImg.gameObject.SetActive(true);
            headCa.Play();
        }
    }

    public void ChangeItemStatu(bool isInnate=true)
    {
        this.isInnate = isInnate;
    }

    public void ChangeRightCount()
    {
        // IsRight caps this at one point per cell: repeated correct fills add nothing more to
        // RightCount until a clear resets the flag.
        if (!IsRight)
        {
            page.RightCount++;
            IsRight = true;
        }
       
    }

    public void ChangeClashStatu(bool isOpen)
    {
        // Innate cells never show the marker; because WrongImg also carries DeleteClick, which has
        // no isInnate check, keeping it hidden keeps given values from being deleted.
        if (isOpen&&!isInnate)
        {
            WrongImg.gameObject.SetActive(true);
            HeadAngleAnimCa.PlayAngle(0);
        }
        else
        {
            WrongImg.gameObject.SetActive(false);
        }
    }
    //记录当前数独方格是否填写正确
    private bool IsRight;
}
