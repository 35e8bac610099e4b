/*
 * Drives the shared in-game HUD: score, target score, error count, progress bar with trophies,
 * game timer and countdown timer, plus the sound and menu buttons. Init picks the widgets to show
 * from a per-game JSON table matched on game mode and fail switch. It then fills the target score,
 * resets the timers, makes the countdown settle the round when it ends, and redraws progress. All
 * data comes from gameRootNode.currentGame.gameModel, read live. ChangeScore changes only the
 * model, so callers must call RefreshTopData afterwards. The timer helpers act only on timers
 * whose objects are active, so they depend on the visibility that Init sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using TipManagement;
using TornefenTimer;
public class GameCommonPnl : MonoBehaviour
{
    [SerializeField]
    private SingleGameRootNode gameRootNode;

    //通用菜单按钮
    public GameObject btnMenu;

    // 是否声音
    [SerializeField]
    private RadioButton btnSound;

    /// <summary>
    /// Null when no game is loaded, using Unity's implicit bool on the component. RefreshTopData
    /// dereferences this property, so it needs a current game.
    /// </summary>
    private GameModelBase GameModel
    {
        get
        {
            return gameRootNode.currentGame? gameRootNode.currentGame.gameModel : null;
        }
    }

    [SerializeField]
    private Text gameNameText;

    /// <summary>
    /// Rebuilt on every Init from the top-setting table; holds only the visibility flags.
    /// </summary>
    private GameCommonTop gameCommonTop;

    [SerializeField]
    private GameObject score;
    [SerializeField]
    private GameObject targetScore;
    [SerializeField]
    private GameObject wrongCount;
    [SerializeField]
    private GameObject progressBar;
    [SerializeField]
    private GameObject countdownTimerGo;

    [SerializeField]
    private Text txtScore;
    [SerializeField]
    private Text txtTargetScore;
    [SerializeField]
    private Text txtWrongCount;
    [SerializeField]
    private Image imgProgressBar;
    [SerializeField]
    private Image imgCountdownTimerBar;


    [SerializeField]
    private Timer gameTimer;
    [SerializeField]
    private Timer countdownTimer;

    public GameObject btnSoundOpen;
    public GameObject btnSoundClose;
    //通用进度条奖杯
    [SerializeField]
    private List<GameObject> TophyLists;
    [SerializeField]
    private Sprite SmallTophy;
    [SerializeField]
    private Sprite BigTophy;
    [SerializeField]
    private Sprite GrayTophy;
    [SerializeField]
    private Sprite GrayBigTophy;
    /// <summary>
    /// Needs at least four entries: indices 0, 1 and 2 tint the three milestone trophies once they
    /// are reached, and index 3 is the grey tint that RefreshProgress resets them to.
    /// </summary>
    [SerializeField]
    private List<Color> Colorlists;
    [SerializeField]
    private Image BigTophyImg;
    /// <summary>
    /// Assigning onClick with '=' replaces any earlier handler on these listeners. Only
    /// btnSoundOpen gets a click handler here.
    /// </summary>
    private void Start()
    {

        //通用声音按钮
        UGUIEventListener.Get(btnSoundOpen).onClick=OpenSound;
        //通用回退按钮
        UGUIEventListener.Get(btnMenu).onClick=BackProcess;
    }


    private void Update()
    {
        // The bar shows the countdown's currentTime as a share of the configured gameTime: with 45
        // of 60 seconds it fills 0.75.
        if(gameRootNode.currentGame && imgCountdownTimerBar.gameObject.activeInHierarchy)
            imgCountdownTimerBar.fillAmount = countdownTimer.currentTime / gameRootNode.currentGame.gameModel.gameConfig.commonConfig.gameTime;
    }

    private void BackProcess(GameObject go)
    {
        LorviVioManager.Instance.GameBackPress();
    }
    /// <summary>
    /// 播放说明音效
    /// </summary>
    private void OpenSound(GameObject go)
    {
        // The buttons switch to the playing state at once, and the callback passed to PlaySound
        // switches them back when the sound finishes.
        gameRootNode.currentGame.PlaySound(() =>
        {
            btnSoundClose.SetActive(false);
            btnSoundOpen.SetActive(true);
        });
        btnSoundClose.SetActive(true);
        btnSoundOpen.SetActive(false);

    }

    /// <summary>
    /// RefreshCommonTop must run first: the target-score text, ResetTimer and every later timer
    /// call check activeInHierarchy on the objects it toggles. activeInHierarchy is also false
    /// whenever this panel itself is inactive.
    /// </summary>
    public void Init(int gameId, GameMode gameMode, bool failSwitch)
    {
        gameNameText.text = SingleGameManager.Instance.gameName;
        RefreshCommonTop(gameId, gameMode, failSwitch);

        if (txtTargetScore.gameObject.activeInHierarchy)
            txtTargetScore.text = gameRootNode.currentGame.gameModel.gameConfig.commonConfig.targetScore.ToString();

        ResetTimer();
        // The countdown length is the level's gameTime from the common config; when it expires,
        // the round is settled through NextRoundOrSettle(false, true).
        countdownTimer.allLength = gameRootNode.currentGame.gameModel.gameConfig.commonConfig.gameTime;
        countdownTimer.endAction = () => {
            gameRootNode.NextRoundOrSettle(false, true);
        };
        // Greys out every trophy first, so RefreshTopData then lights only the milestones already
        // reached.
        RefreshProgress();
        RefreshTopData();

    }

    
    /// <summary>
    /// 刷新进度条
    /// </summary>
    private void RefreshProgress()
    {
        // Each trophy object expects child 1 to be the tinted image and child 2 the trophy icon,
        // and TophyLists needs at least three entries.
        TophyLists[0].transform.GetChild(1).GetComponent<Image>().color = Colorlists[3];
        TophyLists[0].transform.GetChild(2).GetComponent<Image>().sprite = GrayTophy;
        TophyLists[1].transform.GetChild(1).GetComponent<Image>().color = Colorlists[3];
        TophyLists[1].transform.GetChild(2).GetComponent<Image>().sprite = GrayTophy;
        TophyLists[2].transform.GetChild(1).GetComponent<Image>().color = Colorlists[3];
        TophyLists[2].transform.GetChild(2).GetComponent<Image>().sprite = GrayTophy;
        BigTophyImg.sprite = GrayBigTophy;
    }
    private void RefreshCommonTop(int gameId,GameMode gameMode,bool failSwitch)
    {
        gameCommonTop = new GameCommonTop(gameId, gameMode, failSwitch);

        gameTimer.gameObject.SetActive(gameCommonTop.showGameTimer);
        score.SetActive(gameCommonTop.showScore);
        targetScore.SetActive(gameCommonTop.showTargetScore);
        wrongCount.SetActive(gameCommonTop.showWrongCount);
        progressBar.SetActive(gameCommonTop.showProgressBar);
        countdownTimerGo.SetActive(gameCommonTop.showCountdownTimer);
    }

    /// <summary>
    /// With a positive targetScore and a visible bar, the fill is score / target: 30 of 120 gives
    /// 0.25. Otherwise the fill is the count of correct answers this round divided by
    /// curRoundTargetCount, which defaults to 1. This branch also runs when the bar is hidden.
    /// Image.fillAmount is clamped to 0..1.
    /// </summary>
    public void RefreshTopData()
    {

        if(txtScore.gameObject.activeInHierarchy)
            txtScore.text = GameModel.currentScore.ToString();
        if (txtWrongCount.gameObject.activeInHierarchy)
            txtWrongCount.text = string.Format("{0}/{1}", GameModel.allWrongCount, GameModel.gameConfig.commonConfig.maxWrongCount);

        // Multiplying by 1.0f forces float division; integer division would give 0 until the
        // target is fully reached.
        if (GameModel.gameConfig.commonConfig.targetScore > 0&& imgProgressBar.gameObject.activeInHierarchy)
            imgProgressBar.fillAmount = GameModel.currentScore * 1.0f / GameModel.gameConfig.commonConfig.targetScore;
        else
        {
            imgProgressBar.fillAmount = GameModel.curRoundRightCount * 1f / GameModel.gameConfig.roundConfig.curRoundTargetCount;

            // Milestones at 0.25, 0.5, 0.75 and 1: 3 correct out of 4 gives 0.75 and lights the
            // first three trophies, while the big trophy stays grey. These checks only light
            // trophies; greying happens in RefreshProgress.
            if (imgProgressBar.fillAmount >= 0.25f)
            {
                TophyLists[0].transform.GetChild(1).GetComponent<Image>().color = Colorlists[0];
                TophyLists[0].transform.GetChild(2).GetComponent<Image>().sprite = SmallTophy;
            }
            if (imgProgressBar.fillAmount >= 0.5f)
            {
                TophyLists[1].transform.GetChild(1).GetComponent<Image>().color = Colorlists[1];
                TophyLists[1].transform.GetChild(2).GetComponent<Image>().sprite = SmallTophy;
            }
            if (imgProgressBar.fillAmount >= 0.75f)
            {
                TophyLists[2].transform.GetChild(1).GetComponent<Image>().color = Colorlists[2];
                TophyLists[2].transform.GetChild(2).GetComponent<Image>().sprite = SmallTophy;
            }
            if (imgProgressBar.fillAmount >= 1f)
            {
                BigTophyImg.sprite = BigTophy;
            }
        }
             
    }
    /// <summary>
    ///  播放通用声音帮助
    /// </summary>
    /// <param name="gameLevel"></param>
    public void PlayHelpMusic(int gameLevel)
    {
        // Help audio plays automatically only for levels 1 to 3. For higher levels the buttons are
        // simply set to their idle state.
        if (gameLevel <= 3)
        {
            gameRootNode.currentGame.PlaySound(() =>
            {
                btnSoundClose.SetActive(false);
                btnSoundOpen.SetActive(true);
            });
            btnSoundClose.SetActive(true);
            btnSoundOpen.SetActive(false);
        }
        else
        {
            btnSoundClose.SetActive(false);
            btnSoundOpen.SetActive(true);
        }
    }
    public void RefreshTop()
    {
        if (gameNameText != null)
        {
            gameNameText.text = SingleGameManager.Instance.gameName;
        }
    }
    /// <summary>
    /// The score never drops below zero: 5 plus -8 gives 0. The display is not refreshed here.
    /// </summary>
    public void ChangeScore(int diffScore)
    {
        int newScore = gameRootNode.currentGame.gameModel.currentScore + diffScore;
        gameRootNode.currentGame.gameModel.currentScore = Mathf.Max(newScore, 0);
    }

    /// <summary>
    /// If both timers are active, the game timer wins. Returns null when neither timer is shown.
    /// </summary>
    public Timer GetCurrentTimer()
    {
        if (gameTimer.gameObject.activeInHierarchy)
            return gameTimer;
        else if (countdownTimer.gameObject.activeInHierarchy)
            return countdownTimer;
        else
            return null;
    }

    /// <summary>
    /// Each active timer is started, so both start if both are shown.
    /// </summary>
    public void StartTimer()
    {
        if(gameTimer.gameObject.activeInHierarchy)
            gameTimer.StartTime(-1);
        if (countdownTimer.gameObject.activeInHierarchy)
            countdownTimer.StartTime(-1);
    }

    public void ResetTimer()
    {
        if (gameTimer.gameObject.activeInHierarchy)
            gameTimer.ResetTimer(false, 0f);
        if (countdownTimer.gameObject.activeInHierarchy)
            countdownTimer.ResetTimer(false, 0f);
    }

    public void StopTimer()
    {
        if (gameTimer.gameObject.activeInHierarchy)
            gameTimer.PauseTime();
        if (countdownTimer.gameObject.activeInHierarchy)
            countdownTimer.PauseTime();
    }

    /// <summary>
    /// Uses the same priority as GetCurrentTimer and returns 0 when no timer is shown.
    /// </summary>
    public float GetCurrentTime()
    {
        if (gameTimer.gameObject.activeInHierarchy)
            return gameTimer.currentTime;
        else if (countdownTimer.gameObject.activeInHierarchy)
            return countdownTimer.currentTime;
        else
            return 0;
    }

    

    /// <summary>
    /// Reads the table "Game{id}TopSetting", for example "Game5TopSetting" for game 5. It takes the
    /// first row whose GameMode integer and FailSwitch both match; later matching rows are ignored.
    /// If no row matches, every flag stays false and RefreshCommonTop hides all six widgets.
    /// </summary>
    private class GameCommonTop
    {
        public bool showGameTimer;
        public bool showScore;
        public bool showTargetScore;
        public bool showWrongCount;
        public bool showProgressBar;
        public bool showCountdownTimer;

        public GameCommonTop(int gameId, GameMode gameMode, bool failSwitch)
        {
            JsonData json = SingleGameManager.Instance.GetGameJsonDataByGameId(string.Format("Game{0}TopSetting", gameId),gameId);

            JsonData currGameModeJson = null;
            for (int i = 0; i < json.Count; i++)
            {
                if (json[i].TryGetInt("GameMode", -1) == (int)gameMode && json[i].TryGetBoolBy_1_0("FailSwitch", false) == failSwitch)
                {
                    currGameModeJson = json[i];
                    break;
                }
            }

            if (currGameModeJson != null)
            {
                showGameTimer = currGameModeJson.TryGetBoolBy_1_0("GameTimer", false);
                showScore = currGameModeJson.TryGetBoolBy_1_0("Score", false);
                showTargetScore = currGameModeJson.TryGetBoolBy_1_0("TargetScore", false);
                showWrongCount = currGameModeJson.TryGetBoolBy_1_0("WrongCount", false);
                showProgressBar = currGameModeJson.TryGetBoolBy_1_0("ProgressBar", false);
                showCountdownTimer = currGameModeJson.TryGetBoolBy_1_0("CountdownTimer", false);
            }
        }
    }

    
}
