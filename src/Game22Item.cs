/*
 * Handles one cell of a path-drawing grid. A press on the start cell begins a selection, dragging
 * onto neighbouring cells links them with line segments, and reaching the end cell from an
 * adjacent cell asks the page to check the result. Each cell remembers one entry and one exit
 * line, while the page's lastSelectItem and selectItems hold the growing path. Cells are reset
 * with Init when a map is built, and turned over by Flip to show or hide bombs and markers.
 */
using InputUtil;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game22Item:MonoBehaviour
{
    public Game22Node page;
    public GameObject main;
    public GameObject normal;
    public GameObject select;
    public GameObject target;
    public GameObject result;
    public GameObject bomb;
    public GameObject wrong;
    public GameObject resulRight;
    public GameObject End;
    public GameObject star1;
    public GameObject star2;
    //临边
    public GameObject line0;
    public GameObject line1;
    public GameObject line2;
    public GameObject line3;
    [HideInInspector]
    public GameObject enterLine;
    [HideInInspector]
    public GameObject exitLine;
    /// <summary>
    /// Grid position as passed to Init: x is the row and y the column.
    /// </summary>
    public Vector2 index;
    public bool isBomb;
    public bool isTarget;
    public bool isEnd;
    public CommonAnimation shankCA;
    /// <summary>
    /// Taken from main in Start, so Flip does nothing before Start has run.
    /// </summary>
    private CommonAnimation flipCA;

    #region Unity周期
    void Start()
    {
        flipCA = main.GetComponent<CommonAnimation>();
        UGUIEventListener.Get(gameObject).onDown = Down;
        UGUIEventListener.Get(gameObject).onEnter = Enter;
        UGUIEventListener.Get(gameObject).onUp = Up;
    }
    #endregion

    #region 事件监听
    private void Down(GameObject go)
    {
        if (InputUtils.GetTouchCount() == 1)
        {
            // Only a start cell can begin a path, and only while nothing is selected.
            if (page.isPlaying && isTarget && !page.lastSelectItem)
            {
                AudioManager.Instance.PlayTempSound("GameClick",null, false, 1f, 0f);
                SetSelectStatu();
            }
        }

    }

    private void Enter(GameObject go)
    {
        if (InputUtils.GetTouchCount() == 1 )
        {
            if (page.isPlaying && page.lastSelectItem&&page.lastSelectItem!=this)
            {
            if (isEnd) {

                    // Entering an already selected end cell drops the drag: Up clears the
                    // selection, and Down reselects only if this cell is also a start cell.
                    if (select.activeSelf) {
                        Up(gameObject);
						Down(gameObject);
					} else {
                        // Adjacent means one step along a row or column: (2,3) and (3,3) qualify,
                        // while the diagonal (2,3) and (3,4) does not.
                        var isAdjacent = Mathf.Abs(page.lastSelectItem.index.x - index.x) == 1 && page.lastSelectItem.index.y == index.y ||
                            Mathf.Abs(page.lastSelectItem.index.y - index.y) == 1 && page.lastSelectItem.index.x == index.x;
                        if (isAdjacent) {
                            SetLine();
                            page.CheckGameResult();
                        } else {
							page.lastSelectItem = null;
                            page.RemoveAfterTarget(null);
						}
					}

            }
            else
            {
                    // A cell with both lines is already inside the path, so entering it again
                    // backtracks. The cell becomes the last selected one and loses its exit line,
                    // and RemoveAfterTarget is called with it.
                    if (enterLine && exitLine)
                    {
                        SetSelectStatu();
                        SetExitStatu(exitLine,false);
                        page.RemoveAfterTarget(this);
                    }
                    else if (!enterLine && !exitLine)
                    {
                        // A fresh cell is linked only if adjacent, since SetLine connects nothing
                        // otherwise; a cell holding just one line is ignored.
                        SetLine();
                    }              				                			                    
                }
			}	
        }

    }

    internal void SetEndResult(bool isSuccess) {
		if (isSuccess) {
            End.SetActive(false);
            star1.SetActive(true);
            star2.SetActive(true);
			resulRight.SetActive(true);
		}
    }

    public void OnShake(float _time, UnityEngine.Events.UnityAction _callBack = null) {
        shankCA.alphaEndAction = () => {
            _callBack?.Invoke();
        };
        shankCA.alphaDelayTime = _time;
        shankCA.gameObject.SetActive(true);
    }
    private void Up(GameObject go)
    {
        if (InputUtils.GetTouchCount() == 1)
        {
            if (page.isPlaying )
            {
                // Releasing while playing ends the drag by dropping the page's selection.
                page.lastSelectItem = null;
                page.RemoveAfterTarget(null);
            }
        }
    }
    #endregion

    #region 内部方法
    private void SetLine()
    {
        // Lines pair up as line0 with line2 and line1 with line3. The previous cell gets the exit
        // line facing this cell, and this cell gets the entry line facing back.
        if (page.lastSelectItem.index.x == index.x)
        {
            if (index.y - page.lastSelectItem.index.y == 1)
                SetEnterAndExit(page.lastSelectItem.line1, line3);//下边连线
            else if (index.y - page.lastSelectItem.index.y == -1)
                SetEnterAndExit(page.lastSelectItem.line3, line1);//上边连线

        }
        if (page.lastSelectItem.index.y == index.y)
        {
            if (index.x - page.lastSelectItem.index.x == 1)
                SetEnterAndExit(page.lastSelectItem.line2, line0);//右边连线
            else if (index.x - page.lastSelectItem.index.x == -1)
                SetEnterAndExit(page.lastSelectItem.line0, line2);//左边连线

        }
    }

    private void SetEnterAndExit(GameObject lastExit,GameObject currentEnter)
    {
        // The previous cell must get its exit line before SetSelectStatu replaces lastSelectItem
        // with this cell.
        page.lastSelectItem.SetExitStatu(lastExit,true);        
        SetEnterStatu(currentEnter,true);
        SetSelectStatu();
    }

    public void Init(int indexX,int indexY)
    {
        SetNormalStatu();
        ClearSelectStatu();
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        isBomb = false;
        isTarget = false;
        isEnd = false;
        index = new Vector2(indexX, indexY);
        resulRight.SetActive(false);
        RefreshLinePointSpace(line0);
        RefreshLinePointSpace(line1);
        RefreshLinePointSpace(line2);
        RefreshLinePointSpace(line3);
    }

    private void RefreshLinePointSpace(GameObject line)
    {
        // Spaces a line's child points a quarter of the cell stride apart. Cell width 100 with
        // spacing 20 gives 30, so children sit at 0, 30 and 60 along local up.
        var spaceX = (page.map.gridGroup.cellSize.x + page.map.gridGroup.spacing.x)*0.25f;        

        for (int i = 0; i < line.transform.childCount; i++)
        {
            line.transform.GetChild(i).localPosition = Vector2.up * i * spaceX;
        }
    }

    public void SetEnterStatu(GameObject lineOb,bool isEnter)
    {
        if (lineOb)
        {
            lineOb.SetActive(isEnter);
            // Turning a line off also forgets it, so ClearSelectStatu on a cell with no lines
            // changes nothing.
            enterLine = isEnter ? lineOb : null;           
        }
    }

    public void SetExitStatu(GameObject lineOb, bool isExit)
    {
        if (lineOb)
        {
            lineOb.SetActive(isExit);
            exitLine = isExit ? lineOb : null;
        }
    }

    public void ClearSelectStatu()
    {
        normal.SetActive(true);
        select.SetActive(false);
        SetEnterStatu(enterLine,false);
        SetExitStatu(exitLine,false);
    }

    public void SetBomb()
    {
        isBomb = true;
    }

    public void SetStartImg()
    {
        isTarget = true;
    }
    public void SetEndImg()
    {
        isEnd = true;
    }
    #endregion

    #region 按钮事件

    public void Flip(bool isFront)
    {
        if (flipCA == null) return;
        flipCA.isFoward = true;
        // The first scale pass ends with the face swapped while isFoward is true. The flag is then
        // cleared and the animation replayed, so the second pass's end action does nothing.
        if (isFront)
        {
            flipCA.scaleEndAction = () =>
            {
                if (flipCA.isFoward)
                {
                    bomb.SetActive(isBomb);
                    flipCA.isFoward = false;
                    flipCA.Play();
                }
            };

        }
        else
        {
            flipCA.scaleEndAction = () =>
            {
                if (flipCA.isFoward)
                {
                    SetNormalStatu();
                    AudioManager.Instance.PlayTempSound("Game_Back",null, false, 1f, 0f);
                    target.SetActive(isTarget);
                    End.SetActive(isEnd);
                    flipCA.isFoward = false;
                    flipCA.Play();
                    // With no board flips configured, play begins here; otherwise the map
                    // manager's flip chain enables it.
                    if (page.game22DataModel.currentConfig.flipCount <= 0)
                        page.isPlaying = true;
                }

            };
        }
        flipCA.Play();
    }

    /// <summary>
    /// normalImg&系
    /// </summary>
    private void SetNormalStatu()
    {
        bomb.transform.localEulerAngles = Vector3.zero;
        result.transform.localEulerAngles = Vector3.zero;
        normal.SetActive(true);
        select.SetActive(false);
        target.SetActive(false);
		End.SetActive(false);
        bomb.SetActive(false);
        result.SetActive(false);
        wrong.SetActive(false);
        if (enterLine) enterLine.SetActive(false);
        if (exitLine) exitLine.SetActive(false);
    }

    private void SetSelectStatu()
    {
        normal.SetActive(false);
        select.SetActive(true);
        page.lastSelectItem = this;
        // The list gains each cell once, even when it is reselected while backtracking.
        if (!page.selectItems.Contains(this))
            page.selectItems.Add(this);
    }

    public void SetWrongStatu()
    {
        normal.SetActive(false);
        select.SetActive(false);
        target.SetActive(false);
        End.SetActive(false);
        bomb.SetActive(false);
        result.SetActive(false);
        wrong.SetActive(true);
    }

    public void SetResultStatu()
    {
        // Counter-rotates the bomb by the map's angles so it keeps its orientation after the board
        // has been flipped or rotated.
        bomb.transform.localEulerAngles = -page.map.transform.localEulerAngles;
        bomb.SetActive(true);
    }
    #endregion
}
