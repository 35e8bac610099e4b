/*
 * Runs the sum puzzle rounds. RoundStart starts CreateNumGroup, which rebuilds the grid, picks a
 * target, splits it into formTargetCount distinct parts, adds interfering numbers and places them
 * on random cells one by one. Only then does play open. Game6Item taps feed numberSum: an exact
 * sum calls Right, which counts solved puzzles and builds another until curRoundTargetCount is
 * reached, while an overshoot calls WrongAction. isPlaying gates taps and the help sound, and it
 * is closed while numbers are placed and after each answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LorviVio;
using UnityEngine.UI;
using LitJson;
using UnityEngine.Events;

public class Game6Node : SingleGameBase
{
    [HideInInspector]
    public Game6Model game6DataModel;
    [HideInInspector]
    public bool isPlaying;
    public int numberSum;
    public int currentTargetNum;
    public Text targetNumTxt;
    public Game6MapManager mapManager;
    public CommonAnimation targetTextCa;

    public List<Color> colors = new List<Color>();//颜色随机值
    [HideInInspector]
    List<int> formNumGroup = new List<int>();
    [HideInInspector]
    public List<Game6Item> currentTargetItems = new List<Game6Item>();
    List<Game6Item> surplusFormItems = new List<Game6Item>();
    List<Game6Item> allSurplusItems = new List<Game6Item>();

    /// <summary>
    /// 正确的计数
    /// </summary>
    [HideInInspector]
    public int Rightcount = 0;
    List<Game6Item> temp=new List<Game6Item>();

    public CommonAnimationNew TargetAnim;
    public GameObject RightImg;
    public GameObject WrongImg;
    public GameObject FaceImg;//小笑脸
    private Coroutine coroutine;
   

    /// <summary>
    /// 生成数字组合
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateNumGroup()
    {
        numberSum = 0;
        // formNumGroup holds the target's parts first and then the interfering numbers, and cells
        // are filled in that order.
        formNumGroup.Clear();
        currentTargetItems.Clear();
        allSurplusItems.Clear();
        // allSurplusItems is a copy of the fresh grid, and a cell leaves it once it gets a number.
        // Every cell starts hidden, so unused cells stay blank.
        allSurplusItems.AddRange(mapManager.RefreshMapData());
        for (int i = 0; i < allSurplusItems.Count; i++)
        {
            allSurplusItems[i].Hide();
        }
        //生成目标数
        currentTargetNum = Random.Range(game6DataModel.currentConfig.targetMin, game6DataModel.currentConfig.targetMax+1);

        // Distinct positive parts need a sum of at least n(n+1)/2, so with formTargetCount 3 any
        // target below 6 is raised to targetMax. The +1 is there because Random.Range with int
        // bounds excludes the upper bound.
        if (currentTargetNum < (game6DataModel.currentConfig.formTargetCount + 1)*game6DataModel.currentConfig.formTargetCount / 2) currentTargetNum = game6DataModel.currentConfig.targetMax;
        targetNumTxt.text = currentTargetNum.ToString();
        targetTextCa.Play();
        //分解目标数，生成目标数组
        GetNumGroup(currentTargetNum, game6DataModel.currentConfig.formTargetCount);
        //生成干扰项
        GetInterfereNumGroup(game6DataModel.currentConfig.interfereCount);
        for (int i = 0; i < formNumGroup.Count; i++)
        {
            //生成目标数Item
            CreateTargetItem(formNumGroup[i]);
            // Waiting 0.06 s between cells makes them appear one after another, and isPlaying
            // stays false until the last one is placed.
            yield return WaitForUtils.WaitForSecond(0.06f);
            //添加需要删除的数量
            if (i < game6DataModel.currentConfig.formTargetCount) surplusFormItems.Add(currentTargetItems[i]);
        }
        isPlaying = true;
    }
    /// <summary>
    /// 判断是否全部选中
    /// </summary>
    public void Right()
    {
        // Rightcount counts the puzzles solved in this round, and IsRoundOver compares it with
        // curRoundTargetCount.
        Rightcount++;
        if (!IsRoundOver(true))
        {
            AudioManager.Instance.PlayTempSound("Game17Right");
            RightImg.SetActive(true);
            // Before the round's last puzzle, the next one is built after 0.8 s. After the last
            // puzzle, RightAction runs without a restart.
            UIUtils.DelayExecuteAction(0.8f, () =>
            {
                RightAction();//已通关的关卡
                RoundStart();
            });
        }
        else
        {
            RightImg.SetActive(true);
            AudioManager.Instance.PlayTempSound("Game17Right");
            RightAction();//已通关的关卡
        }
    }
    /// <summary>
    /// 创建目标数
    /// </summary>
    void CreateTargetItem(int num)
    {
        //随机取出一个Item
        if (allSurplusItems.Count == 0)
        {
            LogUtils.Log("随机生成异常，无法找到合适的目标Item");
            return;
        }
        
        // A random free cell and a random colour are picked. Removing the cell from
        // allSurplusItems keeps two numbers from sharing one cell.
        int index = Random.Range(0, allSurplusItems.Count);
        Game6Item item = allSurplusItems[index];
        //随机生成颜色
        int colorIndex = Random.Range(0, colors.Count);
        item.Init(num, colors[colorIndex],colorIndex);
        //缓存一份
        currentTargetItems.Add(item);
        //删除剩余的
        allSurplusItems.Remove(item);
    }
    /// <summary>
    /// 分解组
    /// </summary>
    /// <param name="targetNum"></param>
    /// <param name="formCount"></param>
    void GetNumGroup(int targetNum, int formCount)
    {
        // Each part except the last is drawn from (int)(average*0.6) up to average+formCount-1,
        // where average is the remaining target divided by formCount. The part must be positive
        // and leave a positive rest that differs from it, and neither the part nor its rest may
        // already be in the group. The last part is whatever remains. Target 20 in 3 parts:
        // average 6 allows 3 to 8, say 5; the rest 15 gives average 5 and 3 to 7, say 7; the last
        // part is 8.
        for (int i = 0; i < formCount; i++)
        {
            if (i == formCount - 1)
            {
                //添加最终值
                formNumGroup.Add(targetNum);
                return;
            }
            //计算平均值
            int averagePart = targetNum / formCount;
            int compNum, tries = 0;
            do
            {
                //计算自己的值
               compNum = Random.Range((int)(averagePart * 0.6f), averagePart + formCount);
            } while ((compNum == 0 || targetNum - compNum <= 0 ||
                     formNumGroup.Contains(compNum) || formNumGroup.Contains(targetNum - compNum)
                     || targetNum - compNum == compNum) && ++tries < 100);
            // Near the smallest sum a part can leave a rest that no value in the range splits (7 in
            // three parts: 3 leaves 4, and 1+3 and 2+2 are barred); the split then starts again.
            if (tries == 100) { formNumGroup.Clear(); GetNumGroup(currentTargetNum, formCount); return; }
            formNumGroup.Add(compNum);
            targetNum -= compNum;
        }
    }

    void GetInterfereNumGroup(int interfereCount)
    {
        int number;
        for (int i = 0; i < interfereCount; i++)
        {
            do
            {
                // Interfering values run from 1 to one below the target and differ from every
                // value already in the group, so each cell shows a different number.
                number = Random.Range(1, currentTargetNum);
            } while (formNumGroup.Contains(number));
            formNumGroup.Add(number);
        }
    }

    public bool CheckSurplusNum(bool isFront = true)
    {
        if (numberSum > currentTargetNum)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    #region Override Methods

    /// <summary>
    /// 初始化游戏数据以及相应的pnl为游戏未开始状态
    /// </summary>
    public override void InitGameDataAndPnl()
    {
        isPlaying = false;
        // Each child under the map's first child is hidden as a Game6Item, leaving the cells in
        // place but blank.
        for (int i = 0; i < mapManager.transform.GetChild(0).childCount; i++)
            mapManager.transform.GetChild(0).GetChild(i).GetComponent<Game6Item>().Hide();
        targetNumTxt.text = "0";

    }

    /// <summary>
    /// 初始化游戏model
    /// </summary>
    public override void InitGameModel(int gameid, int level)
    {
        Rightcount = 0;
        game6DataModel = new Game6Model(new Game6RoundConfig(), this);
        // gameModel gets the same instance, so the base class and this class share one model.
        gameModel = game6DataModel;

    }

    /// <summary>
    /// 关卡结束（准备下一关）,判断关卡结束条件
    /// </summary>
    public override bool IsRoundOver(bool isRoundSuccess)
    {
        if (Rightcount == game6DataModel.currentConfig.curRoundTargetCount)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// 游戏结束,加载全部通关界面（初始还原加载下关）
    /// </summary>
    public override void LoadRoundScene()
    {
        // Stopping the generation coroutine keeps it from placing numbers into the cells that
        // ClearItem destroys.
        if (coroutine != null)
            StopCoroutine(coroutine);
        mapManager.ClearItem();
        Rightcount = 0;
    }

    /// <summary>
    /// 结束游戏后所做的统一操作
    /// </summary>
    /// <param name="resultCount">RightAction推进的关卡数，0为失败</param>
    /// <param name="targetItemId">正确答案的Item对象ID</param>
    public override void WrongAction(int resultCount = 1, int targetItemId = -1)
    {
        base.WrongAction(resultCount, targetItemId);
        WrongImg.SetActive(true);
        isPlaying = false;
        // numberSum returns to 0, so the next attempt starts from an empty sum.
        numberSum = 0;
        AudioManager.Instance.PlayTempSound("GameWrong");
        // With isRefresh 1 a wrong answer builds a new puzzle; otherwise the same grid stays and
        // the tapped items shake and reset through their animation.
        if (game6DataModel.currentConfig.isRefresh == 1)
        {
            RoundStart();
        }
        else
        {
            for (int i = 0; i < currentTargetItems.Count; i++)
            {
                currentTargetItems[i].ShowWrongAction();

            }
        }
        // After 0.5 s the wrong sign hides and taps open again.
        UIUtils.DelayExecuteAction(0.5f, () =>
        {
            WrongImg.SetActive(false);
            isPlaying = true;
        });
    }


   /// <summary>
   /// 本轮结束
   /// </summary>
    public override void RoundOver()
    {
        UIUtils.DelayExecuteAction(0.5f, () =>
        {
            // The state is checked after the 0.5 s delay, so if play has resumed by then, the
            // target and items are not scaled away.
            if (gameRoot.curGameState == SingleGameStatu.GamePlaying) return;
            isPlaying = false;
            TargetAnim.PlayScale(0);
            for (int i = 0; i < currentTargetItems.Count; i++)
            {
                currentTargetItems[i].scaleAnim.PlayScale(0);
            }
        });

    }

    /// <summary>
    /// 开始新一关
    /// </summary>
    public override void RoundStart()
    {
       TargetAnim.PlayScale();
        coroutine = StartCoroutine(CreateNumGroup());
    }
    Coroutine currcoroutine;
    /// <summary>
    ///游戏音效帮助
    /// </summary>
    public override void PlaySound(UnityAction callBack = null)
    {
        // A previous help wait is stopped, so only the latest request invokes its callback. The
        // help clip plays only while taps are open; otherwise callBack is not invoked.
        if (currcoroutine != null)
            StopCoroutine(currcoroutine);
        if (isPlaying)
        {
            var source=AudioManager.Instance.PlayTempSound("Game6Help");
            currcoroutine = StartCoroutine(PlaySoundOrStop(source.clip.length, callBack));
        }
    }
    IEnumerator PlaySoundOrStop(float time, UnityAction callBack)
    {
        yield return new WaitForSeconds(time);
        callBack?.Invoke();
    }
    protected override int ThemeIndex => RandomThemeIndex;


    #endregion
}
