/*
 * Generates and displays a sudoku-style number board. CreateGame stores the board size and how
 * many cells stay visible, then CreateSudoku does four things: it splits the board into palaceNum
 * regions, fills it row by row so each row, column and region holds the values 1..palaceNum once,
 * lays out pooled or new Game7Item cells in CreateMap, and blanks some cells in DeletePartData.
 * sudokuAllData, sudokuGroupData and allSurplusBlock are working state during generation. items
 * and the row, column and region lookups hold the finished board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//main:小目标上的数字展示，方阵创建
public class Game7GamePnl : MonoBehaviour
{
    public Game7Node node;
    public Game7Item g20ItemPfb;
    public Transform itemParent;
    public Transform hidePool;
    public RectTransform BgRt;
    /// <summary>
    /// Indexed by region index in CreateMap, so it needs at least palaceNum entries.
    /// </summary>
    public List<Color> Colors;
    //展示出現动画class参数
    [HideInInspector]
    public CommonAnimation EnterAnim;
    //当前是否展示中
    public bool IsPlay;
    //木盘方阵数据
    [HideInInspector]
    public int palaceNum, knownNum;
    /// <summary>
    /// Pool of cell views reused across games. Entries beyond palaceNum * palaceNum stay parented
    /// under hidePool.
    /// </summary>
    public List<Game7Item> items = new List<Game7Item>();
    public List<Game7Item> AllItems = new List<Game7Item>();
    /// <summary>
    /// Keyed by region index 0..palaceNum-1. InitItemGroup empties these lists before CreateMap
    /// fills them, so the lookup must be prepared before the map is built.
    /// </summary>
    public Dictionary<int, List<Game7Item>> groupItems = new Dictionary<int, List<Game7Item>>();
    public Dictionary<int, List<Game7Item>> rowItems = new Dictionary<int, List<Game7Item>>();
    public Dictionary<int, List<Game7Item>> columnItems = new Dictionary<int, List<Game7Item>>();
    /// <summary>
    /// Generated answers indexed [row, column]. A value of 0 means not filled yet, since real
    /// values start at 1.
    /// </summary>
    int[,] sudokuAllData;
    /// <summary>
    /// One dictionary per region. Each maps a cell as Vector2(row, column) to its current value, so
    /// BuildRandomArray can test region membership with ContainsValue.
    /// </summary>
    List<Dictionary<Vector2, int>> sudokuGroupData = new List<Dictionary<Vector2, int>>();
    List<int> originalData = new List<int>();
    [HideInInspector]
    public Canvas canvas;
    //数字是否完成显示动画（开始游戏）
    public bool isMapCreate = false;
    /// <summary>
    /// When true, region growth extends from the most recently added cell. Otherwise it extends
    /// from the region's start cell.
    /// </summary>
    public bool isRandom = false;
    public bool IsMapCreate = false;
    public bool IsRoundStart = false;
    public bool isGroup = false;
    //开始游戏后
    [HideInInspector]
    public bool isStart = false;
    /// <summary>
    /// 生成随机数字数组的运算次数上限
    /// </summary>
    private int MAX_CALL_RANDOM_ROW_TIMES = 80;
    /// <summary>
    /// 重置单行数组的调用次数上限
    /// </summary>
    private int MAX_RESET_ARRAY_TIMES = 220;
    /// <summary>
    /// Cells not yet assigned to any region while regions are being built.
    /// </summary>
    List<Vector2> allSurplusBlock = new List<Vector2>();
    const int gridMaxWidth = 900;
    const int cellMaxWidth = 230;

    /// <summary>
    /// Caches the entry animation on this object and the Canvas on the PageManager singleton.
    /// </summary>
    private void Awake()
    {
        EnterAnim = GetComponent<CommonAnimation>();
        canvas = PageManager.Instance.GetComponent<Canvas>();
    }

    void PlayItemAnim()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].PlayItemAnim();
        }
    }

    /// <summary>
    /// Setup must run in this order: the value pool and the empty grid first, then the row, column
    /// and region lists that CreateMap fills.
    /// </summary>
    public void CreateGame(int palaceNum, int knownNum)
    {
        this.palaceNum = palaceNum;
        this.knownNum = knownNum;
        //消除组判断
        isGroup = node.game7DataModel.currentConfig.Isgroup == 0;
        CreateOriginalData();
        sudokuAllData = new int[palaceNum, palaceNum];
        InitItemGroup();
        gameObject.SetActive(true);
        StartCoroutine(CreateSudoku());
    }

    /// <summary>
    /// Runs to completion inside StartCoroutine because its only yield is the final yield break.
    /// </summary>
    IEnumerator CreateSudoku()
    {
        isMapCreate = false;
        int resetArrayCount = 0;
        int resetAllCount = 0;
        CreateRandomGroup(palaceNum);
        for (int row = 0; row < palaceNum; row++)
        {
            // Returns null when no valid row is found after MAX_CALL_RANDOM_ROW_TIMES retries.
            var tempRandomArray = this.BuildRandomArray(row);
            if (tempRandomArray == null)
            {
                resetArrayCount++;
                // Setting -1 makes the for loop resume at row 0, so the whole grid is rebuilt from
                // scratch.
                row = -1;
                // Below the limit, the same regions are kept and only values are cleared. Once
                // MAX_RESET_ARRAY_TIMES failed rows accumulate, new regions are drawn instead.
                if (resetArrayCount < this.MAX_RESET_ARRAY_TIMES)
                {
                    ResetAllValuesToZeros();
                    RefreshGroupData();
                }
                else
                {
                    resetArrayCount = 0;
                    resetAllCount++;
                    CreateRandomGroup(palaceNum);
                }

            }
            else
            {
                for (var i = 0; i < tempRandomArray.Length; i++)
                {
                    this.sudokuAllData[row, i] = tempRandomArray[i];
                }
                // Copies the committed row into the region dictionaries so that later rows see its
                // values when checking region uniqueness.
                RefreshGroupData();            //更新
            }
        }
        CreateMap();
        DeletePartData();
        yield break;
    }

    /// <summary>
    /// Chooses which cells to hide. deleteCount is the number hidden: on a 4x4 grid with knownNum
    /// 10, 16 - 10 = 6 cells are hidden. It first takes at most one random cell per region, then
    /// per row, then per column, so hidden cells spread across the board. ItemOne marks a cell as
    /// already chosen.
    /// </summary>
    void DeletePartData()
    {
        int allCount = palaceNum * palaceNum;

        // CreateMap has already made items.Count at least allCount, so the difference allCount -
        // knownNum is what normally decides the value.
        int deleteCount = Mathf.Min(allCount - knownNum, allCount, items.Count);

        float tempPercent = deleteCount * 1f / allCount;

        var endLevelItems = new List<Game7Item>(items.GetRange(0, allCount));
        var deleteList = new List<Game7Item>();

        // isOver becomes true as soon as deleteList reaches deleteCount. Each later stage is
        // skipped once it is set.
        bool isOver = false;
        if (!isOver)
        {
            // Each of these passes adds at most palaceNum cells, so together they add at most 3 *
            // palaceNum. A random pick that hits an already chosen cell is skipped, not retried,
            // so a pass can add fewer.
            isOver = DeleteRowGroupColumn(groupItems, deleteList, deleteCount);
        }
        if (!isOver)
        {
            isOver = DeleteRowGroupColumn(rowItems, deleteList, deleteCount);
        }
        if (!isOver)
        {
            isOver = DeleteRowGroupColumn(columnItems, deleteList, deleteCount);
        }


        // Runs only if the three passes fell short. It is handled only for 4 and 6 boards; other
        // sizes simply hide fewer cells.
        if (!isOver)
        {
            //4宫的必删数据判断 如果只有1个L1的情况下删.会造成必删,以至于双解
            //删除规则为,先找到1L没删除的L1

            if (palaceNum == 4)
            {
                for (int i = 0; i < allCount; i++)
                {
                    var isSoleRowItem = false;
                    var soleItem = items[i];
                    if (!deleteList.Contains(items[i]) && items[i].itemLvel != ItemLevel.ItemOne)
                    {
                        var tempRow = items[i].row;
                        // Pairs rows 0 with 1 and 2 with 3, the two rows of the same 2-row band.
                        if (tempRow % 2 == 0)
                        {
                            tempRow = tempRow + 1;
                        }
                        else
                        {
                            tempRow = tempRow - 1;
                        }

                        //获取行
                        for (int t = 0; t < rowItems[tempRow].Count; t++)
                        {
                            // Looks for the current cell's value in the paired row, skipping cells
                            // already marked ItemOne.
                            if (rowItems[tempRow][t].answerNum == items[i].answerNum && rowItems[tempRow][t].itemLvel != ItemLevel.ItemOne)
                            {
                                soleItem = rowItems[tempRow][t];
                                isSoleRowItem = true;
                                break;
                            }
                        }

                        if (isSoleRowItem)
                        {
                            var columnIndex = items[i].column;
                            // Pairs columns the same way: 0 with 1, and 2 with 3.
                            if (columnIndex % 2 == 0)
                            {
                                columnIndex = columnIndex + 1;
                            }
                            else
                            {
                                columnIndex = columnIndex - 1;
                            }

                            for (int t = 0; t < columnItems[columnIndex].Count; t++)
                            {
                                if (columnItems[columnIndex][t].answerNum == items[i].answerNum && columnItems[columnIndex][t].itemLvel != ItemLevel.ItemOne)
                                {
                                    // Example: (0,0)=3, with 3 at (1,2) in the paired row and at
                                    // (2,1) in the paired column. (0,0) is hidden, and (1,2) and
                                    // (2,1) are marked ItemOne, so later cells cannot use them as
                                    // partners and this pass will not hide them.
                                    deleteList.Add(items[i]);
                                    columnItems[columnIndex][t].itemLvel = ItemLevel.ItemOne;
                                    soleItem.itemLvel = ItemLevel.ItemOne;
                                    isSoleRowItem = true;

                                    //传出点
                                    if (deleteList.Count == deleteCount)
                                    {
                                        isOver = true;
                                        // Both branches leave the column scan after the first
                                        // match. Only a full deleteList also stops the outer loop.
                                        break;
                                    }
                                    else
                                    {
                                        isSoleRowItem = false;
                                        break;
                                    }
                                }

                            }

                            //在列中确定,找到的物品

                        }

                        if (isOver) break;
                    }
                }
            }

            //同理,删除规则为,先找到1L没删除的L1

            if (palaceNum == 6)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var isSoleRowItem = false;
                    var soleItem = items[i];
                    if (!deleteList.Contains(items[i]) && items[i].itemLvel != ItemLevel.ItemOne)
                    {
                        // Each case checks the other two rows of the cell's 3-row band. Rows 0-2
                        // form one band and rows 3-5 the other. If the first row has no match, the
                        // second is tried.
                        var TheRow = soleItem.row;
                        switch (TheRow)
                        {
                            case 0:
                                isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow + 1);
                                if (!isSoleRowItem)
                                    isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow + 2);
                                break;
                            case 1:
                                isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow - 1);
                                if (!isSoleRowItem)
                                    isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow + 1);
                                break;
                            case 2:
                                isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow - 1);
                                if (!isSoleRowItem)
                                    isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow - 2);
                                break;
                            case 3:
                                isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow + 1);
                                if (!isSoleRowItem)
                                    isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow + 2);
                                break;
                            case 4:
                                isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow - 1);
                                if (!isSoleRowItem)
                                    isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow + 1);
                                break;
                            case 5:
                                isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow - 1);
                                if (!isSoleRowItem)
                                    isSoleRowItem = GetSoleRow(soleItem, deleteList, TheRow - 2);
                                break;
                        }
                        if (isSoleRowItem)
                        {
                            var columnIndex = items[i].column;
                            // Pairs columns 0-1, 2-3 and 4-5.
                            if (columnIndex % 2 == 0)
                            {
                                columnIndex = columnIndex + 1;
                            }
                            else
                            {
                                columnIndex = columnIndex - 1;
                            }

                            for (int t = 0; t < columnItems[columnIndex].Count; t++)
                            {
                                if (columnItems[columnIndex][t].answerNum == items[i].answerNum && columnItems[columnIndex][t].itemLvel != ItemLevel.ItemOne)
                                {
                                    // GetSoleRow hands back only a bool, so soleItem is still
                                    // items[i]. The cell hidden and marked here is therefore the
                                    // current cell itself.
                                    deleteList.Add(soleItem);
                                    columnItems[columnIndex][t].itemLvel = ItemLevel.ItemOne;
                                    soleItem.itemLvel = ItemLevel.ItemOne;
                                    isSoleRowItem = true;

                                    //传出点
                                    if (deleteList.Count == deleteCount)
                                    {
                                        isOver = true;
                                        break;
                                    }
                                    else
                                    {
                                        isSoleRowItem = false;
                                        break;
                                    }
                                }
                            }

                            //在列中确定,找到的物品

                        }
                        else
                        {
                            continue;
                        }

                        if (isOver) break;
                    }
                }
            }
        }
        // Applies the choice: each chosen cell gets 0 through InputNumWithRefresh and is switched
        // by ChangeItemStatu(false).
        for (int i = 0; i < deleteList.Count; i++)
        {
            deleteList[i].InputNumWithRefresh(0);
            deleteList[i].ChangeItemStatu(false);
        }
        isStart = true;
    }

    /// <summary>
    /// True when the given row has a cell with the same answer whose level is ItemTwo. The
    /// assignment to deleteItem only changes the local parameter, so the caller gets just the bool.
    /// </summary>
    bool GetSoleRow(Game7Item deleteItem, List<Game7Item> deleteList, int row)
    {
        //找行
        for (int i = 0; i < rowItems[row].Count; i++)
        {
            if (rowItems[row][i].answerNum == deleteItem.answerNum && rowItems[row][i].itemLvel == ItemLevel.ItemTwo)
            {
                deleteItem = rowItems[row][i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// For each index 0..palaceNum-1, takes one random cell from that row, column or region list.
    /// The pick is added and marked ItemOne only if it is new. Returns true the moment the list
    /// reaches count.
    /// </summary>
    bool DeleteRowGroupColumn(Dictionary<int, List<Game7Item>> Itemlists, List<Game7Item> DeleteList, int count)
    {
        for (int i = 0; i < palaceNum; i++)
        {
            var item = Itemlists[i][Random.Range(0, palaceNum)];
            if (!DeleteList.Contains(item) && item.itemLvel != ItemLevel.ItemOne)
            {
                DeleteList.Add(item);
                item.itemLvel = ItemLevel.ItemOne;
                if (DeleteList.Count == count)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //构造阵列
    void CreateMap()
    {
        // Sizes the layout before any cell is parented, so the grid lays out with the new column
        // count.
        GetGridSize();
        for (int i = 0; i < items.Count; i++)
        {
            GameObject obj = items[i].gameObject;
            // Parks every pooled cell first. Only the first palaceNum * palaceNum are moved back
            // below, so leftovers from a larger earlier board stay hidden.
            obj.transform.SetParent(hidePool);
        }
        isStart = false;
        for (int i = 0; i < palaceNum; i++)
        {
            for (int j = 0; j < palaceNum; j++)
            {
                // Row-major index, for example row 2 column 1 on a 4 board gives 9.
                int tempIndex = palaceNum * i + j;
                Game7Item item = null;
                if (tempIndex < items.Count)
                {
                    item = items[tempIndex];
                    item.transform.SetParent(itemParent);
                }
                else
                {
                    item = Instantiate<Game7Item>(g20ItemPfb, itemParent);
                    items.Add(item);
                }

                // The region index comes from sudokuGroupData order. It picks the color and the
                // groupItems list. It is -1 if no region holds the cell.
                int groupIndex = sudokuGroupData.FindIndex((ss) => ss.ContainsKey(new Vector2(i, j)));

                item.Init(sudokuAllData[i, j], i, j, groupIndex, Colors[groupIndex]);
                groupItems[groupIndex].Add(item);
                rowItems[i].Add(item);
                columnItems[j].Add(item);
            }
        }
        IsMapCreate = true;
        // When the round has already started, the numbers fade one frame later through DelayFade.
        if (IsRoundStart)
        {
            StartCoroutine(DelayFade());
        }
    }

    void GetGridSize()
    {
        GridLayoutGroup gridLayOut = itemParent.GetComponent<GridLayoutGroup>();
        gridLayOut.constraintCount = palaceNum;
        // Raw width is n * 230 plus 3 per gap, capped at 900. For 3 that gives 696, so full 230
        // cells are used. For 4 it gives 929, which caps to 900 and takes the scaled branch.
        float tmpWidth = Mathf.Min(gridMaxWidth, palaceNum * cellMaxWidth + (palaceNum - 1) * 3);
        if (tmpWidth < gridMaxWidth)
        {
            gridLayOut.cellSize = new Vector2(cellMaxWidth, cellMaxWidth);
            // Background is 250 per cell, for example 750 x 750 for a 3 board.
            BgRt.sizeDelta = new Vector2(250 * palaceNum, 250 * palaceNum);
        }
        else
        {
            // Cell side is (900 + spacing.x) / palaceNum, so the cells plus their gaps come to
            // roughly 900 wide. The background adds 60 and 65 margins.
            float tCellsize = ((gridMaxWidth + gridLayOut.spacing.x) / palaceNum);
            gridLayOut.cellSize = new Vector2(tCellsize, tCellsize);
            BgRt.sizeDelta = new Vector2(tCellsize * palaceNum + 60, tCellsize * palaceNum + 65);
        }

        // The numbers strip takes the background's width and a fixed height of 219.
        node.numsTf.GetComponent<RectTransform>().sizeDelta = new Vector2(BgRt.sizeDelta.x, 219);
    }

    void RefreshGroupData()
    {
        for (var i = 0; i < sudokuAllData.GetLength(0); i++)
        {
            for (var j = 0; j < sudokuAllData.GetLength(1); j++)
            {
                var gamePosition = new Vector2(i, j);
                var groupIndex = this.GetGroupIndex(gamePosition);
                // Refreshes every cell, including unfilled zeros. Zero never matches a candidate
                // value, so it does not block anything.
                sudokuGroupData[groupIndex][gamePosition] = sudokuAllData[i, j];
            }
        }
    }

    void ResetAllValuesToZeros()
    {
        for (int row = 0; row < palaceNum; row++)
        {
            for (var col = 0; col < palaceNum; col++)
                sudokuAllData[row, col] = 0;
        }
    }

    /// <summary>
    /// Builds one row left to right. Each column's candidates are 1..palaceNum minus values already
    /// in this row, minus values above in the same column, minus values already in the cell's
    /// region. Example on a 4 board with 2x2 regions: row 1, column 0, with 3 above and 1 beside it
    /// in the region, leaves {2, 4}.
    /// </summary>
    int[] BuildRandomArray(int row)
    {
        int reset = 0;
        var list = new List<int>();
        var array = new List<int>();
        for (var currentCol = 0; currentCol < palaceNum; currentCol++)
        {
            list.Clear();
            list.AddRange(originalData);//重置list
            //1. 去掉当前数组中重复的
            list.RemoveAll((target) => array.Contains(target));
            if (list.Count > 0)
            {
                for (var checkRow = 0; checkRow < row; checkRow++)
                {
                    var valueInRow = this.sudokuAllData[checkRow, currentCol];
                    if (list.Contains(valueInRow))
                        list.Remove(valueInRow);
                }
                if (list.Count > 0)
                {
                    var groupIndex = GetGroupIndex(new Vector2(row, currentCol));
                    // Region values come only from rows already committed through
                    // RefreshGroupData. Duplicates within the current row are removed by the first
                    // filter.
                    list.RemoveAll((target) => sudokuGroupData[groupIndex].ContainsValue(target));
                }
            }

            if (list.Count > 0)
                array.Add(list[Random.Range(0, list.Count)]);//获取随机数
            else
            {
                reset++;
                // A dead end restarts the row from column 0 with an empty array. After
                // MAX_CALL_RANDOM_ROW_TIMES dead ends, null is returned so CreateSudoku can
                // restart the grid.
                if (reset < MAX_CALL_RANDOM_ROW_TIMES)//重新获得
                {
                    currentCol = -1;
                    array.Clear();
                    continue;
                }
                else
                {
                    reset = 0;
                    return null;
                }
            }
        }

        return array.ToArray();
    }

    /// <summary>
    /// Linear search over regions. Returns -1 when no region holds the position.
    /// </summary>
    int GetGroupIndex(Vector2 position)
    {
        for (int j = 0; j < sudokuGroupData.Count; j++)
        {
            if (sudokuGroupData[j].ContainsKey(position))
            {
                return j;
            }
        }
        return -1;
    }

    /// <summary>
    /// Divides the board into palaceNum regions of palaceNum cells each, either fixed blocks or
    /// connected shapes grown from a start cell.
    /// </summary>
    void CreateRandomGroup(int gongNum)
    {
        sudokuGroupData.Clear();
        InitAllSurplusBlock();
        if (isGroup)
        {
            CreatePalace();
        }
        else
        {
            for (int i = 0; i < palaceNum; i++)
            {
                Dictionary<Vector2, int> tempGroup = new Dictionary<Vector2, int>();

                //去掉剩余块中除大于board的剩余块 x 为小 y 为大

                Vector2 startPos = allSurplusBlock.Find(target =>
                {
                    // The predicate ignores target when computing minPos. It scans the remaining
                    // cells in list order and replaces minPos whenever a cell has a smaller row or
                    // a smaller column, and Find then returns the cell equal to the result.
                    // Example on a 4 board after {(0,0),(0,1),(1,0),(1,1)} are taken: the scan
                    // settles on (2,0).
                    Vector2 minPos = Vector2.one * gongNum;
                    for (int i = 0; i < allSurplusBlock.Count; i++)
                    {
                        if (allSurplusBlock[i].x < minPos.x || allSurplusBlock[i].y < minPos.y)
                        {
                            minPos = allSurplusBlock[i];
                        }
                    }
                    return minPos.Equals(target);
                });



                tempGroup.Add(startPos, 0);
                allSurplusBlock.Remove(startPos);

                // If a region cannot reach full size, every region is discarded. i = -1 restarts
                // the loop at 0 with the whole board free again.
                if (!RandomGetPosition(startPos, tempGroup))
                {
                    i = -1;
                    sudokuGroupData.Clear();
                    InitAllSurplusBlock();
                }
                else
                    sudokuGroupData.Add(tempGroup);


            }
        }
    }

    /// <summary>
    /// Tiles fixed blocks using Vector2(row, column) keys: 2x2 on a 4 board, 2 rows by 3 columns on
    /// a 6 board, and a whole row on a 3 board. For other sizes no region is added.
    /// </summary>
    public void CreatePalace()
    {
        for (int i = 0; i < palaceNum; i++)
        {
            for (int j = 0; j < palaceNum; j++)
            {
                Dictionary<Vector2, int> tempGroup = new Dictionary<Vector2, int>();
                if (palaceNum == 4)
                {
                    tempGroup.Add(new Vector2(i, j), 0);
                    tempGroup.Add(new Vector2(i + 1, j), 0);
                    tempGroup.Add(new Vector2(i, j + 1), 0);
                    tempGroup.Add(new Vector2(i + 1, j + 1), 0);

                    allSurplusBlock.Remove(new Vector2(i, j));
                    allSurplusBlock.Remove(new Vector2(i + 1, j));
                    allSurplusBlock.Remove(new Vector2(i, j + 1));
                    allSurplusBlock.Remove(new Vector2(i + 1, j + 1));
                    // Together with the loop's own increment, j advances by the block width. The
                    // i++ at the end of the outer loop advances rows by 2 for 4 and 6 boards.
                    j++;
                    sudokuGroupData.Add(tempGroup);
                }
                else if (palaceNum == 6)
                {
                    tempGroup.Add(new Vector2(i, j), 0);
                    tempGroup.Add(new Vector2(i + 1, j), 0);
                    tempGroup.Add(new Vector2(i, j + 1), 0);
                    tempGroup.Add(new Vector2(i + 1, j + 1), 0);
                    tempGroup.Add(new Vector2(i, j + 2), 0);
                    tempGroup.Add(new Vector2(i + 1, j + 2), 0);

                    allSurplusBlock.Remove(new Vector2(i, j));
                    allSurplusBlock.Remove(new Vector2(i + 1, j));
                    allSurplusBlock.Remove(new Vector2(i, j + 1));
                    allSurplusBlock.Remove(new Vector2(i + 1, j + 1));
                    allSurplusBlock.Remove(new Vector2(i, j + 2));
                    allSurplusBlock.Remove(new Vector2(i + 1, j + 2));

                    j = j + 2;
                    sudokuGroupData.Add(tempGroup);
                }

                if (palaceNum == 3)
                {
                    tempGroup.Add(new Vector2(i, j), 0);
                    tempGroup.Add(new Vector2(i, j + 1), 0);
                    tempGroup.Add(new Vector2(i, j + 2), 0);
                    allSurplusBlock.Remove(new Vector2(i, j));
                    allSurplusBlock.Remove(new Vector2(i, j + 1));
                    allSurplusBlock.Remove(new Vector2(i, j + 2));
                    sudokuGroupData.Add(tempGroup);
                    j = j + 2;
                }
            }

            if (palaceNum == 4 || palaceNum == 6)
                i++;
        }
    }

    /// <summary>
    /// Adds palaceNum - 1 orthogonally adjacent free cells to the group, picking randomly among the
    /// candidates. If the chosen anchor has no free neighbor, it falls back to the first group cell
    /// that has one. Returns false when the group is completely boxed in.
    /// </summary>
    bool RandomGetPosition(Vector2 startpos, Dictionary<Vector2, int> targetGroup)
    {
        Vector2 tempPos = startpos;
        List<Vector2> temps;
        for (int i = 0; i < palaceNum - 1; i++)
        {
            if (targetGroup.Count < palaceNum)
            {
                if (isRandom)
                {
                    temps = GetAdjoinBlock(tempPos);
                }
                else
                {
                    temps = GetAdjoinBlock(startpos);
                }

                //如果获取的size为0 随机选中一个方格继续拼接
                if (temps.Count == 0)
                {
                    foreach (var key in targetGroup.Keys)
                    {
                        temps = GetAdjoinBlock(key);
                        if (temps.Count > 0)
                        {
                            break;
                        }
                    }
                }
                if (temps.Count < 1)
                    return false;
                int index = Random.Range(0, temps.Count);
                tempPos = temps[index];
                targetGroup.Add(tempPos, 0);
                allSurplusBlock.Remove(tempPos);
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the orthogonal neighbors still in allSurplusBlock, in the order up, down, left,
    /// right by row. Positions off the board are never in that list, so they drop out.
    /// </summary>
    List<Vector2> GetAdjoinBlock(Vector2 targetPos)
    {
        //左
        List<Vector2> resultList = new List<Vector2>();
        Vector2 pos1 = new Vector2(targetPos.x - 1, targetPos.y);
        if (allSurplusBlock.Contains(pos1))
            resultList.Add(pos1);

        Vector2 pos2 = new Vector2(targetPos.x + 1, targetPos.y);
        if (allSurplusBlock.Contains(pos2))
            resultList.Add(pos2);

        Vector2 pos3 = new Vector2(targetPos.x, targetPos.y - 1);
        if (allSurplusBlock.Contains(pos3))
            resultList.Add(pos3);

        Vector2 pos4 = new Vector2(targetPos.x, targetPos.y + 1);
        if (allSurplusBlock.Contains(pos4))
            resultList.Add(pos4);
        return resultList;
    }

    /// <summary>
    /// Refills allSurplusBlock with every cell of the palaceNum x palaceNum board in row-major
    /// order. That order decides which start cell CreateRandomGroup finds.
    /// </summary>
    void InitAllSurplusBlock()
    {
        allSurplusBlock.Clear();
        for (int i = 0; i < palaceNum; i++)
        {
            for (int j = 0; j < palaceNum; j++)
            {
                allSurplusBlock.Add(new Vector2(i, j));
            }
        }

    }

    /// <summary>
    /// pointList needs at least three entries. Delegates run in the order they were added, so the
    /// caller's action runs before the cell animations start.
    /// </summary>
    public void PlayMapCa(Vector2 _from, Vector2 _middle, Vector2 _to, UnityEngine.Events.UnityAction action)
    {
        EnterAnim.transform.localPosition = _from;
        EnterAnim.pointList[0] = _from;
        EnterAnim.pointList[1] = _middle;
        EnterAnim.pointList[2] = _to;
        EnterAnim.pointEndAction = action;
        EnterAnim.gameObject.SetActive(true);
        EnterAnim.pointEndAction += () =>
        {
            PlayItemAnim();
        };
        EnterAnim.Play();
    }
    /// <summary>
    /// Makes sure keys 0..palaceNum-1 exist and hold empty lists, reusing any existing lists.
    /// </summary>
    void InitItemGroup()
    {
        for (int i = 0; i < palaceNum; i++)
        {
            if (groupItems.ContainsKey(i))
                groupItems[i].Clear();
            else groupItems.Add(i, new List<Game7Item>());
        }

        for (int i = 0; i < palaceNum; i++)
        {
            if (rowItems.ContainsKey(i))
                rowItems[i].Clear();
            else rowItems.Add(i, new List<Game7Item>());
        }

        for (int i = 0; i < palaceNum; i++)
        {
            if (columnItems.ContainsKey(i))
                columnItems[i].Clear();
            else columnItems.Add(i, new List<Game7Item>());
        }
    }
    /// <summary>
    /// The candidate values 1..palaceNum. Starting at 1 leaves 0 free to mean empty in
    /// sudokuAllData.
    /// </summary>
    void CreateOriginalData()
    {
        originalData.Clear();
        for (int i = 0; i < palaceNum; i++)
        {
            originalData.Add(i + 1);
        }
    }
    public void NumFadeOutPlay()
    {
        // Does nothing until CreateMap has built the board. After that it fades every pooled item,
        // including parked ones.
        if (!IsMapCreate) return;
        for (int i = 0; i < items.Count; i++)
        {
            items[i].NumFadeOut();
        }
    }

    IEnumerator DelayFade()
    {
        // Waits one frame first, so the fade starts after the freshly laid out cells have been
        // through a frame.
        yield return WaitForUtils.WaitFrame;
        NumFadeOutPlay();
    }
}
