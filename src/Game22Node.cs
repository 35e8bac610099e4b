/*
 * Runs one round type of a path-picking game on a bomb map. The player builds an ordered list of
 * selected items, and CheckGameResult scores that list by counting bombs in it, reveals the map's
 * bombs and plays a right or wrong animation whose end handler scores the result and moves on.
 * Methods that read game22DataModel need InitGameModel to have run first. After a wrong answer the
 * round is either rebuilt through InitGameDataAndPnl, LoadRoundScene and the enter animation, or
 * the same board is restarted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using LorviVio;

//逻辑处理中心
public class Game22Node : SingleGameBase
{
    [HideInInspector]
    public Game22Model game22DataModel;
    public Game22MapManager map;

    [HideInInspector]
    public List<Game22Item> selectItems = new List<Game22Item>();
    [HideInInspector]
    public Game22Item lastSelectItem;
    [HideInInspector]
    public bool isPlaying = false;

    public CommonAnimationNew RightAnim;//正确动画
    public CommonAnimationNew WrongAnim;//错误动画

    /// <summary>
    /// The pending sound-callback coroutine, kept so a new PlaySound call can cancel the old one.
    /// </summary>
    Coroutine currcoroutine;

    //移除目标点之后的所有点
    public void RemoveAfterTarget(Game22Item target = null)
    {
        // -1 is kept for a null target, and IndexOf also gives -1 for an item not in the list, so
        // both cases clear the whole path. With five items and the target at index 2, indices 3
        // and 4 are reset and RemoveRange(3, 2) drops them.
        int targetIndex = -1;
        if (target)
        {
            targetIndex = selectItems.IndexOf(target);
        }
        for (int i = targetIndex + 1; i < selectItems.Count; i++)
        {
            // Each dropped item's selection look is reset before it leaves the list.
            selectItems[i].ClearSelectStatu();
        }
        selectItems.RemoveRange(targetIndex + 1, selectItems.Count - targetIndex - 1);
    }

    public void CheckGameResult()
    {
        // Ending play first stops further selection while the result animations run.
        isPlaying = false;
        lastSelectItem = null;
        for (int i = 0; i < map.currentBombItems.Count; i++)
        {
            map.currentBombItems[i].SetResultStatu();
        }
        // Any bomb in the path fails the whole answer, and every such item is marked wrong, not
        // just the first.
        int wrong = 0;
        for (int i = 0; i < selectItems.Count; i++)
        {
            if (selectItems[i].isBomb)
            {
                wrong++;
                selectItems[i].SetWrongStatu();
            }
        }
        if (wrong > 0)
        {
            AudioManager.Instance.PlayTempSound("GameWrong");
            map.CurrEndItem.SetEndResult(false);
            // Runs only after the wrong animation ends: in failure mode each bomb hit counts a wrong;
            // then, while the round is still in play, a refreshing round is rebuilt and any other is
            // shown again.
            WrongAnim.lastEndAction = () =>
              {
                  if (gameRoot.IsEnableFailure())
                      this.WrongAction(wrong);
                  if (gameRoot.curGameState == SingleGameStatu.GamePlaying)
                  {
                      if (game22DataModel.currentConfig.isRefresh)
                      {
                          this.PlaySceneAnimation(false, false, () =>
                          {
                              this.InitGameDataAndPnl();
                              LoadRoundScene();
                              PlaySceneAnimation(true, false, () => { RoundStart(); });
                          });
                      }
                      else
                      {
                          if (!gameRoot.IsEnableFailure()) WrongAction(1);
                          // The same board: its bombs are shown again, then play goes on.
                          RemoveAfterTarget();
                          map.RoundStart();
                      }
                  }
              };
            WrongAnim.gameObject.SetActive(true);
        }
        else
        {
            AudioManager.Instance.PlayTempSound("Shining");
            map.CurrEndItem.SetEndResult(true);
            RightAnim.lastEndAction = () =>
              {
                  RightAction(1);
                  // Items shake one after another, 0.05 s apart by index, so four items start at
                  // 0, 0.05, 0.1 and 0.15 s; only the last one's end callback shakes the screen.
                  for (int i = 0; i < selectItems.Count; i++)
                  {
                      if (i == selectItems.Count - 1)
                          selectItems[i].OnShake(i * 0.05f, () =>
                          {
                              RuntimeTool.ShakeScreen(true, false, false);
                          });
                      else
                          selectItems[i].OnShake(i * 0.05f);
                  }
              };
            RightAnim.gameObject.SetActive(true);
        }
    }

    #region framework interface
    public override void InitGameModel(int gameid, int level)
    {
        game22DataModel = new Game22Model(new Game22RoundConfig(), this);
        // The same instance is handed to the base class, so base logic and this node share one
        // model.
        gameModel = game22DataModel;
    }

    public override void InitGameDataAndPnl()
    {
        selectItems.Clear();
        // Moves the map 1800 units to the right within its parent and clears its rotation, so
        // every round starts from this pose.
        map.transform.localPosition = Vector3.right * 1800f;
        map.transform.localEulerAngles = Vector3.zero;
        isPlaying = false;

        // StopAllCoroutines only stops coroutines owned by the map; map.coroutine is stopped on
        // EternalGameObject's instance, since a coroutine can only be stopped through the object
        // that started it.
        map.StopAllCoroutines();
        if (map.coroutine != null)
            EternalGameObject.Instance.StopCoroutine(map.coroutine);

    }

    public override void LoadRoundScene()
    {
        map.gameObject.SetActive(true);
        game22DataModel.RefreshCurrentRoundTargetItems();
        map.transform.localEulerAngles = Vector3.zero;
    }

    public override void PlaySceneAnimation(bool isEnter, bool isSuccess, UnityAction callback = null)
    {
        if (isEnter)
        {
            map.PlayEnterAnimation(callback);
        }
        else
        {
            if (isSuccess)
            {
                // The success exit waits out the staggered shakes: 0.05 s per selected item plus
                // 0.8 s, so six items wait 1.1 s; a failure always waits 0.8 s.
                UIUtils.DelayExecuteAction(selectItems.Count * 0.05f + 0.8f, () => map.PlayExitAnimation(callback));
            }
            else
            {
                UIUtils.DelayExecuteAction(0.8f, () => map.PlayExitAnimation(callback));
            }
        }
    }

    public override void RoundStart()
    {
        map.RoundStart();
    }

    public override void RoundOver()
    {
        isPlaying = false;
        selectItems.Clear();
        map.gameObject.SetActive(false);
    }

    public override bool IsRoundOver(bool isRightAction)
    {
        // Without failure mode a round ends only when right answers reach the round's target
        // count, whatever the action was.
        if (!gameRoot.IsEnableFailure())
        {
            if (gameModel.curRoundRightCount == game22DataModel.currentConfig.curRoundTargetCount)
            {
                return true;
            }
            return false;
        }
        else
        {
            if (isRightAction)
            {
                bool isGameOver = gameModel.curRoundRightCount == game22DataModel.currentConfig.curRoundTargetCount;
                return isGameOver;
            }
            else
            {
                // A negative maxWrongCount means no limit; with a limit of 3 the game ends on the
                // fourth wrong.
                bool isGameOver = gameModel.gameConfig.commonConfig.maxWrongCount >= 0 && gameModel.allWrongCount > gameModel.gameConfig.commonConfig.maxWrongCount;
                return gameRoot.IsEnableFailure() && isGameOver;
            }
        }
    }
    #endregion

    public override void PlaySound(UnityAction CallBack)
    {
        // Cancels a callback still pending from an earlier call, so only the latest one fires.
        if (currcoroutine != null)
            StopCoroutine(currcoroutine);
        // Outside play no sound is played and the callback is never invoked.
        if (gameRoot.curGameState == SingleGameStatu.GamePlaying)
        {
            var aso = AudioManager.Instance.PlayTempSound("Game22Audio");
            // The callback fires once the clip's length in seconds has passed.
            currcoroutine = StartCoroutine(PlaySoundOrStop(aso.clip.length, CallBack));
        }
    }

    IEnumerator PlaySoundOrStop(float time, UnityAction callBack)
    {
        yield return new WaitForSeconds(time);
        callBack?.Invoke();
    }

    protected override int ThemeIndex => RandomThemeIndex;
}
