/*
 * Adapts game 1 to the shared SingleGameBase flow. InitGameModel must run first, since it builds
 * the model and the controller that the other lifecycle overrides forward to. The node also holds
 * the view data the controller and items read, decides when a round or game is over, and plays the
 * game's prompt sound.
 */
using System.Collections;
using InputUtil;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LorviVio;

    public class Game1Node : SingleGameBase
    {
        public GameObject itemPrefab;
        public GridLayoutGroup itemsContainer;
        public CommonAnimationNew correctCA;
        public CommonAnimationNew incorrectCA;
        public GameObject redFlash;

        public Color[] allPossibleColors;
        public Sprite[] allPossibleTextures;

        private Game1Controller Controller { get; set; }
        public bool isPlaying = false;

        #region SingleGameBase
        public override void InitGameModel(int gameID,int level)
        {
            Game1Model gamemodel=new Game1Model(new Game1RoundConfig(), this);
            // Each call builds a new controller on the new model, so a later level or replay plays it.
            Controller = new Game1Controller {View = this, Model = gamemodel};
            gameModel = gamemodel;
        }
        public override void InitGameDataAndPnl() => Controller.InitGameDataAndPanel();
        public override void LoadRoundScene() => Controller.LoadRoundScene();
        public override void RoundStart() => Controller.RoundStart();
        public override void RoundOver() => Controller.RoundOver();
        #endregion

        public override bool IsRoundOver(bool isRightAction)
        {
            // With failure enabled, a right answer never ends things while the state is
            // GamePlaying; otherwise the game ends once a positive target score is reached.
            if (gameRoot.IsEnableFailure() == true)
            {
                //答对时
                if (isRightAction)
                {
                    if (gameRoot.curGameState == SingleGameStatu.GamePlaying)
                        return false;
                    return gameModel.gameConfig.commonConfig.targetScore > 0 && gameModel.currentScore >= gameModel.gameConfig.commonConfig.targetScore;
                }
                else//答错时
                {
                    // A negative maxWrongCount turns this off; with a limit of 2, the third wrong
                    // answer (allWrongCount 3) ends the game.
                    return gameModel.gameConfig.commonConfig.maxWrongCount >= 0 && gameModel.allWrongCount > gameModel.gameConfig.commonConfig.maxWrongCount;
                }
            }
            // Without failure, the round ends when the right count reaches a positive round
            // target; a target of 0 never ends it.
            return gameModel.gameConfig.roundConfig.curRoundTargetCount > 0 && gameModel.curRoundRightCount >= gameModel.gameConfig.roundConfig.curRoundTargetCount;
        }
        
        
        #region 通用音效
        private Coroutine currcoroutine;
        public override void PlaySound(UnityAction CallBack)
        {
            // Stopping the pending wait means only the latest call's callback runs; an earlier
            // callback is dropped, not invoked.
            if (currcoroutine != null)
                StopCoroutine(currcoroutine);
            var source = AudioManager.Instance.PlayTempSound("Game1Audio", null, false, 1, 0);
            currcoroutine = StartCoroutine(PlaySoundOrStop(source.clip.length, CallBack));
        }  
      
        IEnumerator PlaySoundOrStop(float time, UnityAction callBack)
        {
            yield return new WaitForSeconds(time);
            callBack?.Invoke();
        } 
        #endregion
    }
