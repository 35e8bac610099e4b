/*
 * Abstract MonoBehaviour base for one single-player game scene. GameInit runs a fixed setup order:
 * it stores the id and level, pushes ThemeIndex to an optional ConfigHandler, adjusts layout on
 * iOS, lets the subclass build gameModel, loads the language and audio JSON tables keyed by that
 * model's game id, lets the subclass build data and panels, refreshes gameRoot's common panel, and
 * starts background music. RightAction, WrongAction and MissingAction update counters on
 * gameModel, forward feedback to gameRoot, then call the OperationResult hook; IsRoundOver and
 * GetStarCount read those counters against config thresholds. Sound lookups depend on the audio
 * table loaded during GameInit, and the sprite bundle given to SetSpriteAB is unloaded when the
 * component is destroyed.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace LorviVio
{
    /// <summary>
    /// 单机游戏场景类，统一管理单机游戏流程所用到的方法
    /// </summary>
    public abstract class SingleGameBase : MonoBehaviour
    {
        /// <summary>
        /// 游戏主体适配区域
        /// </summary>
        [SerializeField]
        public RectTransform main;

        /// <summary>
        /// 游戏功能类实例，集成了该游戏所需的方法	
        /// </summary>
        [System.NonSerialized]
        public GameModelBase gameModel;

        /// <summary>
        /// 该游戏的根节点实例			
        /// </summary>
        [System.NonSerialized]
        public SingleGameRootNode gameRoot;

        /// <summary>
        /// 该游戏Id
        /// </summary>
        [System.NonSerialized]
        public int gameId;

        /// <summary>
        /// 该游戏等级
        /// </summary>
        [System.NonSerialized]
        public int gameLevel;
        
        /// <summary>
        /// 游戏sprite张集
        /// </summary>
        protected AssetBundle SpriteAB;
        
        /// <summary>
        /// 声音配置数据
        /// </summary>
        private JsonData _audioConfig;
        
        /// <summary>
        /// 多语言配置数据
        /// </summary>
        private JsonData _languageConfig;
        
        /// <summary>
        /// 初始化游戏数据及界面
        /// </summary>
        public abstract void InitGameDataAndPnl();

        /// <summary>
        /// 初始化游戏数据
        /// </summary>
        /// <param name="gameId">游戏ID</param>
        /// <param name="level">游戏等级</param>
        public abstract void InitGameModel(int gameId, int level);

        /// <summary>
        /// 加载游戏单回合场景
        /// </summary>
        public abstract void LoadRoundScene();

        /// <summary>
        /// 游戏单回合开始
        /// </summary>
        public abstract void RoundStart();

        /// <summary>
        /// 游戏单回合结束
        /// </summary>
        public abstract void RoundOver();

        /// <summary>
        /// 按顺序播放音效，音效播完后执行回调
        /// </summary>
        /// <param name="callBack">播放音效列表后的回调</param>
        public abstract void PlaySound(UnityAction callBack);

        /// <summary>
        /// 适配不同分辨率（适配：刘海屏，长宽比大于一定阈值等情况调整ui位置）
        /// </summary>
        public virtual void RefreshAdaptUI()
        {
            //目前仅在iOS端需要此设置
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return;
            
            //针对特殊屏幕比例做的适配
            if (main && EternalGameObject.canvasHeight / EternalGameObject.canvasWidth>2)
            {
                // Only a canvas whose height divided by width exceeds 2 is changed: offsetMax
                // (0,-88) moves the top edge of main down 88 units and offsetMin (0,68) moves the
                // bottom edge up 68. Assigning whole vectors also sets the left and right offsets
                // to zero, so any horizontal inset on main is cleared.
                main.offsetMax = Vector2.down*88f;
                main.offsetMin = Vector2.up * 68;
            }
        }

        /// <summary>
        /// 游戏场景销毁时释放资源
        /// </summary>
        private void OnDestroy()
        {
            //游戏退出后释放当前游戏占用的资源
            if (SpriteAB)
                SpriteAB.Unload(true);

            // Unload(true) also destroys objects already loaded from the bundle, so nothing may
            // still use its sprites after destroy; UnloadUnusedAssets then frees whatever is left
            // unreferenced and runs even when no bundle was set.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 加载资源及配置表
        /// </summary>
        private void LoadResourceOrConfig()
        {
            // The file names come from gameModel's config id, not from the gameId field, so
            // gameModel.gameConfig must already be filled; that is why GameInit calls this after
            // InitGameModel. An id of 12 gives "Game12" followed by the constant suffix.
            _languageConfig = SingleGameManager.Instance.GetGameJsonData($"Game{gameModel.gameConfig.commonConfig.gameId}{ConfigConstantUtils.LanguageConfig}");
            _audioConfig = SingleGameManager.Instance.GetGameJsonData($"Game{gameModel.gameConfig.commonConfig.gameId}{ConfigConstantUtils.AudioConfig}");
        }
        
        /// <summary>
        /// 游戏初始化重置
        /// </summary>
        /// <param name="gameId">游戏ID</param>
        /// <param name="level">游戏等级</param>
        public void GameInit(int gameId, int level)
        {
            // Stored before any other step so that overrides of ThemeIndex, RefreshAdaptUI and
            // InitGameModel can already read the id and level.
            this.gameId = gameId;
            this.gameLevel = level;
            //应用选用的主题配置
            ApplyTheme();
            //刷新界面适配
            RefreshAdaptUI();
            //初始化游戏数据
            InitGameModel(gameId, level);
            //加载资源及配置表
            LoadResourceOrConfig();
            //初始化游戏数据
            InitGameDataAndPnl();
            //刷新通用界面
            gameRoot.RefreshGameCommonPnl(level);
            //播放背景音乐
            PlayGameBgm();
        }

        /// <summary>
        /// 应用选用的主题配置
        /// </summary>
        private void ApplyTheme()
        {
            // The ConfigHandler is optional; without one on this GameObject the theme step is
            // skipped and ThemeIndex is never read.
            var configHandler = GetComponent<ThemeManagement.ConfigHandler>();
            if (configHandler)
            {
                //设置子关卡的颜色，sprite等配置
                configHandler.ThemeIndex = ThemeIndex;
            }
        }
        
        /// <summary>
        /// 当前游戏的主题，为方便获取而暴露
        /// </summary>
        protected virtual int ThemeIndex
        {
            get
            {
                // The base always uses theme 0; a subclass can override this to return
                // RandomThemeIndex or its own choice.
                return DefaultThemeIndex;
            }
        }
        
        /// <summary>
        /// 默认配置的索引
        /// </summary>
        private int DefaultThemeIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// 随机的主题索引
        /// </summary>
        protected int RandomThemeIndex
        {
            get
            {
                var configHandler = GetComponent<ThemeManagement.ConfigHandler>();
                // The int overload of Random.Range excludes its upper bound, so a ValidThemeCount
                // of 3 yields 0, 1 or 2; Mathf.Max keeps the bound at least 1, so a count of 0 or
                // less yields 0. Every read rolls again and repeats GetComponent, so read it once
                // when the same value is needed twice.
                return configHandler ?
                    Random.Range(0, Mathf.Max(configHandler.ValidThemeCount, 1))
                    : 0;
            }
        }
        
        /// <summary>
        /// 处理单个游戏销毁逻辑
        /// </summary>
        public virtual void Close() { }
       
        /// <summary>
        /// 播放场景越换动画
        /// </summary>
        /// <param name="isEnter">是否进入游戏场景</param>
        /// <param name="isRoundSuccess">是否回合成功</param>
        /// <param name="callback">动效播放后的回调</param>
        public virtual void PlaySceneAnimation(bool isEnter, bool isRoundSuccess, UnityAction callback = null)
        {
            // Without an animation the callback runs at once, synchronously; an override that
            // animates must invoke the callback itself, or the caller's next step never runs.
            callback?.Invoke();
        }

        /// <summary>
        /// 当答对了
        /// </summary>
        /// <param name="resultCount">增加的结算数量</param>
        /// <param name="targetItemId">目标的ID</param>
        public virtual void RightAction(int resultCount = 1, int targetItemId = -1)
        {
            //各种次数加1
            gameModel.allRightCount++;
            // Both counters rise before gameRoot's feedback and OperationResult run, so those
            // already see the updated counts.
            gameModel.curRoundRightCount++;
            //答题正确的反馈                
            gameRoot.RightAction(resultCount, targetItemId);
            //处理操作结果
            OperationResult();
        }

        /// <summary>
        /// 当答错了
        /// </summary>
        /// <param name="resultCount">增加的结算数量</param>
        /// <param name="targetItemId">目标的ID</param>
        public virtual void WrongAction(int resultCount = 1, int targetItemId = -1)
        {
            //各种次数加1
            gameModel.allWrongCount++;
            // allWrongCount is the total that IsRoundOver compares with maxWrongCount when a wrong
            // answer may end the round.
            gameModel.curRoundWrongCount++;
            //答题错误反馈
            gameRoot.WrongAction(resultCount, targetItemId);
            //处理操作结果
            OperationResult();
        }

        /// <summary>
        /// 处理漏选
        /// </summary>
        /// <param name="resultCount">增加的结算数量</param>
        /// <param name="targetItemId">目标的ID</param>
        public virtual void MissingAction(int resultCount = 1, int targetItemId = -1)
        {
            //漏选反馈
            gameRoot.MissAction(resultCount, targetItemId);
            //处理操作结果
            OperationResult();
        }

        /// <summary>
        /// 操作后处理操作结果 （执行该方法的逻辑：1.答对了  2答错了）
        /// </summary>
        public virtual void OperationResult()
        {
        }

        /// <summary>
        /// 判断本回合是否结束，根据游戏胜败情况区分，返回true表示回合正常结束，返回false表示回合还没有结束
        /// </summary>
        /// <param name="isRightAction">是否正确回合</param>
        /// <returns></returns>
        public virtual bool IsRoundOver(bool isRightAction)
        {
            //回合正常结束
            if (isRightAction)
            {
                //1.回合中不允许失败
                if (!gameRoot.IsEnableFailure())
                {
                    //回答正确时，总分底线>0且当前总分>=总分底线，代表此单回合游戏胜利
                    bool isScoreWin = gameModel.gameConfig.commonConfig.targetScore > 0 && gameModel.currentScore >= gameModel.gameConfig.commonConfig.targetScore;
                    //回答正确时，回合目标数量>0且当前回合回答正确数量>=当前回合目标数量，代表此单回合游戏胜利
                    bool isTargetCountWin = gameModel.gameConfig.roundConfig.curRoundTargetCount > 0 && gameModel.curRoundRightCount >= gameModel.gameConfig.roundConfig.curRoundTargetCount;
                
                    // When failure is not allowed, a right answer ends the round once either
                    // threshold is reached, and a threshold of 0 or less disables its check. With
                    // targetScore 100 and currentScore 100 this returns true even if
                    // curRoundTargetCount has not been met.
                    return isScoreWin || isTargetCountWin;
                }
                //2.在回合中允许失败
                else
                {
                    //回答正确时，回合目标数量>0且当前回合回答正确数量>=当前回合目标数量，代表此单回合游戏胜利
                    bool isTargetCountWin = gameModel.gameConfig.roundConfig.curRoundTargetCount > 0 && gameModel.curRoundRightCount >= gameModel.gameConfig.roundConfig.curRoundTargetCount;
                
                    // When failure is allowed, score is ignored for right answers. For a wrong
                    // answer the result is true only when failure is allowed, maxWrongCount is 0
                    // or more and allWrongCount is strictly greater: with maxWrongCount 2 the
                    // third wrong answer ends the round, and a negative maxWrongCount never ends
                    // it.
                    return isTargetCountWin;
                }
            }
            //回合异常结束
            else
            {
                //最大错误次数大于等于0且所有错误数量大于最大允许错误数量，判定为本回合出现异常失败结束
                bool isWrongCountWin = gameModel.gameConfig.commonConfig.maxWrongCount >= 0 && gameModel.allWrongCount > gameModel.gameConfig.commonConfig.maxWrongCount;
                //回合中允许失败时，判定为单回合游戏失败
                return gameRoot.IsEnableFailure() && isWrongCountWin;
            }
        }
        
        /// <summary>
        /// 计算得到的玩法结束的星级
        /// </summary>
        /// <param name="time"></param>
        /// <param name="rightCount"></param>
        /// <param name="wrongCount"></param>
        /// <returns></returns>
        public virtual int GetStarCount(float time, int rightCount = 0, int wrongCount = 0)
        {
            //游戏结束且成功时给的星级数量
            GameDataToStarConfig gameDataToStar = gameModel.gameConfig.gameDataToStarConfig;//数据转遇到的配置信息

            // Both branches below assign 1, 2 or 3, so a finished game never scores 0 stars. With
            // failure allowed only currentScore counts and the time and count arguments are not
            // read.
            int starCount = 0;//游戏结束且成功时，实际得到的星级数量
            //如果该游戏开启了能够失败的机制，以分数来判定
            if (gameRoot.IsEnableFailure())
            {
                // Checked from the top down: with scoreToStar3 80 and scoreToStar2 50, a score of
                // 60 gives 2 stars and 30 gives 1.
                if (gameModel.currentScore >= gameDataToStar.scoreToStar3)
                    starCount = 3;
                else if (gameModel.currentScore >= gameDataToStar.scoreToStar2)
                    starCount = 2;
                else
                    starCount = 1;
            }
            //游戏结束且成功时以时间和错误次数来判定
            else
            {
                //三颗星
                if (time <= gameDataToStar.timeToStar1 && wrongCount <= gameDataToStar.errorToStar2)
                    starCount = 3;
                //一颗星
                else if ((time > gameDataToStar.timeToStar1 && wrongCount > gameDataToStar.errorToStar2)
                         || time > gameDataToStar.timeToStar2 || wrongCount > gameDataToStar.errorToStar1)
                    starCount = 1;
                else //两颗星
                    starCount = 2;
            }
            // In the time branch, 3 stars need time ≤ timeToStar1 and wrongCount ≤ errorToStar2; 1
            // star is given when both of those are exceeded, or time > timeToStar2, or wrongCount
            // > errorToStar1; anything else is 2. With timeToStar1 30, timeToStar2 60,
            // errorToStar2 1, errorToStar1 3: time 40 with 0 wrong gives 2, time 20 with 2 wrong
            // gives 2, time 70 with 0 wrong gives 1.
            return starCount;
        }

        /// <summary>
        /// 设置当前Sprite AB资源包
        /// </summary>
        /// <param name="assetBundle">资源包</param>
        public void SetSpriteAB(AssetBundle assetBundle)
        {
            // Setting only replaces the reference; OnDestroy unloads just the bundle held at that
            // moment.
            SpriteAB = assetBundle;
        }

        /// <summary>
        /// 获取当前Sprite AB资源包
        /// </summary>
        /// <returns></returns>
        public AssetBundle GetSpriteAB()
        {
            return SpriteAB;
        }

        /// <summary>
        /// 从当前资源包获取sprite
        /// </summary>
        /// <param name="spriteName">sprite名</param>
        public Sprite GetSpriteByDefaultAB(string spriteName)
        {
            // Sprites come from whichever bundle SetSpriteAB last stored, so this depends on that
            // call having happened first.
            return BundleManager.Instance.GetSprite(spriteName, SpriteAB);
        }

        /// <summary>
        /// 获取当前游戏的jsonData
        /// </summary>
        /// <param name="jsonName">json名</param>
        public JsonData GetJsonData(string jsonName)
        {
            // The folder path is built from this GameObject's name, so a renamed object, such as
            // one with the "(Clone)" suffix Instantiate adds, looks in a different folder.
            return BundleManager.Instance.GetCommonJsonData(jsonName, "Game/SingleGame/"+name);
        }
        
        /// <summary>
        /// 获取正确后的当前得分差额（默认是正确后得到的分数，如果需要错误后也走此方法，返回为负）
        /// </summary>
        /// <param name="resultCount">得到多少分</param>
        /// <param name="targetItemId">目标Id</param>
        /// <returns>获取的得分差额</returns>
        public virtual int GetCurrentScoreDiffByRight(int resultCount, int targetItemId)
        {
            //获得当前的当前分数，得到目标物体的分数（正数）
            return resultCount * GetRightActionScore(targetItemId);
        }
        
        /// <summary>
        /// 根据目标的ID获取分数
        /// </summary>
        /// <param name="itemId">目标Id</param>
        /// <returns>得分差额</returns>
        public virtual int GetRightActionScore(int itemId)
        {
            // The score is looked up per item id and then multiplied by resultCount in
            // GetCurrentScoreDiffByRight: id 5 mapped to 10 with resultCount 3 gives 30.
            Dictionary<int, int> scoreDic = gameModel.gameConfig.commonConfig.clickRightScoreDic;
            //如果字典中有这个键，那么就返回这个键对应的值
            if (scoreDic.ContainsKey(itemId))
                return scoreDic[itemId];
            //如果没有，那么说明目标的id是错误的，直接返回0
            else
            {
                //ID错误
                LogUtils.LogError("错误的加分目标ID：" + itemId, true);
                // An unknown id logs an error and scores 0, so the difference is 0 whatever
                // resultCount is, and play continues.
                return 0;
            }
        }
        
        /// <summary>
        /// 获取错误后的当前得分差额
        /// </summary>
        /// <param name="resultCount">得到多少分</param>
        /// <param name="targetItemId">目标Id</param>
        /// <returns>获取的得分差额</returns>
        public virtual int GetCurrentScoreDiffByWrong(int resultCount, int targetItemId)
        {
            //获得当前的当前分数，得到目标物体的分数
            return resultCount * GetWrongActionScore(targetItemId);
        }

        /// <summary>
        /// 根据目标的ID获取分数
        /// </summary>
        /// <param name="itemId">目标Id</param>
        /// <returns>得分差额</returns>
        public virtual int GetWrongActionScore(int itemId)
        {
            // Wrong-answer scores use a separate dictionary; GetCurrentScoreDiffByWrong multiplies
            // the value as stored without negating it, so any sign comes from the config.
            Dictionary<int, int> scoreDic = gameModel.gameConfig.commonConfig.clickWrongScoreDic;
            //如果字典中有这个键，那么就返回这个键对应的值
            if (scoreDic.ContainsKey(itemId))
                return scoreDic[itemId];
            //如果没有，那么说明目标的id是错误的，直接返回0
            else
            {
                //ID错误
                LogUtils.LogError("错误的减分目标ID：" + itemId, true);
                // As with right answers, an unknown id logs and yields 0.
                return 0;
            }
        }

        /// <summary>
        /// 播放游戏背景音乐
        /// </summary>
        private void PlayGameBgm()
        {
            //获取背景音乐的配置
            JsonData bgmJsonData = GetAudioConfig("bgm");
            //音乐配置为空直接返回
            if (bgmJsonData == null)
            {
                // GetAudioConfig gives null both before the audio table is loaded and when no
                // entry is tagged "bgm"; this and the checks below skip music without logging.
                return;
            }
            //获取音乐AB包
            var audioAb = bgmJsonData.TryGetString("AssetName");
            if (string.IsNullOrEmpty(audioAb))
            {
                return;
            }
            //获取音乐名称
            string audioName = bgmJsonData.TryGetString("AudioName");
            if (string.IsNullOrEmpty(audioName))
            {
                return;
            }
            //播放音乐
            AudioManager.Instance.PlayMusic(audioName, audioAb);
        }

        /// <summary>
        /// 播放临时音效
        /// </summary>
        /// <param name="soundTag">音效标识</param>
        public AudioSource PlayTempSound(string soundTag)
        {
            //获取音效的配置
            JsonData audioJsonData = GetAudioConfig(soundTag);
            // Each of the five fields below must be present and non-empty, or nothing plays and
            // null is returned, so callers must handle a null AudioSource.
            if (audioJsonData == null) return null;
            //获取音乐AB包
            var audioAb = audioJsonData.TryGetString("AssetName");
            if (string.IsNullOrEmpty(audioAb))
            {
                return null;
            }
            //获取音乐名称
            string audioName = audioJsonData.TryGetString("AudioName");
            if (string.IsNullOrEmpty(audioName))
            {
                return null;
            }
            //获取是否循环
            string isLoop = audioJsonData.TryGetString("isLoop");
            // isLoop, pitch and playTime are read as strings and are required even for a sound
            // that does not loop.
            if (string.IsNullOrEmpty(isLoop))
            {
                return null;
            }
            string pitch = audioJsonData.TryGetString("pitch");
            if (string.IsNullOrEmpty(pitch))
            {
                return null;
            }

            // playTime is parsed and handed to AudioManager together with the loop flag and pitch.
            string playTime = audioJsonData.TryGetString("playTime");
            if (string.IsNullOrEmpty(playTime))
            {
                return null;
            }
            //是否循环
            bool isLoopBool = isLoop != "0";
            // Any isLoop value other than "0" makes the sound loop. float.Parse throws on text
            // that is not a number; the tables write a dot, whatever the device's culture.
            float pitchFloat = float.Parse(pitch, System.Globalization.CultureInfo.InvariantCulture);
            //音效的播放时间
            float playTimeFloat = float.Parse(playTime, System.Globalization.CultureInfo.InvariantCulture);
            //播放音乐
            return AudioManager.Instance.PlayTempSound(audioName, audioAb, isLoopBool, pitchFloat, playTimeFloat);
        }

        /// <summary>
        /// 获取声音的配置
        /// </summary>
        /// <param name="configTag">声音的唯一标识</param>
        public JsonData GetAudioConfig(string configTag)
        {
            JsonData audioConfig = null;
            //获取声音的配置
            if (_audioConfig != null)
            {
                // The entry is matched by its "AudioTag" field against configTag; without a loaded
                // table the method returns null instead of searching.
                audioConfig = _audioConfig.MatchJsonByIndex(configTag,"AudioTag",false);
            }
            return audioConfig;
        }

        /// <summary>
        /// 停止一切声音
        /// </summary>
        public void StopSound()
        {
            //停止循环播放的背景音乐
            AudioManager.Instance.StopMusic();
            //清理掉所有正在播放的音效
            AudioManager.Instance.ClearAllTempAudio();
        }
    }
}
