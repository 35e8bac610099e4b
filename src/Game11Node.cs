/*
 * Connects the shared game base's round lifecycle to the tile map. Loading a round refreshes the
 * map, and the enter animation slides the map in and then enables play. The exit animation
 * disables play, slides the map out and shows the success or failure effect. The node also keeps
 * at most one tile highlighted as the latest correct choice.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Assertions;
using LorviVio;

//1-36方块
public class Game11Node : SingleGameBase
{
	// 数据
	public Game11Model game11DataModel;
	public Game11MapManager map;

	[HideInInspector]
	public Game11Item currentRightItem;

	private Coroutine currcoroutine;

	public CommonAnimationNew RightCa;
	public CommonAnimationNew WrongCa;
	public void RefreshRightItem(Game11Item newItem)
	{
		// Turning the previous highlight off first keeps just one tile showing the correct effect.
		if (currentRightItem)
			currentRightItem.SetRightEffect(false);
		newItem.SetRightEffect(true);
		currentRightItem = newItem;
	}

	public override void InitGameModel(int gameid, int level)
	{
		game11DataModel = new Game11Model(new Game11RoundConfig(), this);
		gameModel = game11DataModel;
	}

	public override void InitGameDataAndPnl()
	{
	}
	/// <summary>
	/// 进入回合界面的处理方法
	/// </summary>
	public override void LoadRoundScene()
	{
		map.Refresh();
	}

	/// <summary>
	/// 当回合准备工作完成开始游戏的处理方法
	/// </summary>
	public override void RoundStart()
	{
	}

	/// <summary>
	/// 赶回合结束时候处理的方法
	/// </summary>
	public override void RoundOver()
	{
	}
	// 按照action顺序执行动画
	public override void PlaySceneAnimation(bool isEnter, bool isRoundSuccess, UnityAction callback = null)
	{
		if (isEnter)
		{
			AudioManager.Instance.PlayTempSound("GameEnter");
			map.PlayMapCa(new Vector2(1800, -100), new Vector2(-150, -100), new Vector2(0,-100), () => {
				map.IsPlay = true;
				callback?.Invoke();
			});
		}
		else
		{
			if (isRoundSuccess)
			{
				// The slide-out waits half a second before it disables play, while the success
				// effect below is enabled at once.
				UIUtils.DelayExecuteAction(0.5f,()=> {
					map.IsPlay = false;
					map.PlayMapCa(Vector3.zero, new Vector2(150, 0), new Vector2(-1800, 0), () => {
						map.mapCa.gameObject.SetActive(false);
						callback?.Invoke();
					});
				});
				RightCa.gameObject.SetActive(true);
			}
			else
			{
				UIUtils.DelayExecuteAction(0.5f, () => {
					map.IsPlay = false;
					map.PlayMapCa(Vector3.zero, new Vector2(150, 0), new Vector2(-1800, 0), () => {
						map.mapCa.gameObject.SetActive(false);
						callback?.Invoke();
					});
				});
				WrongCa.gameObject.SetActive(true);
			}
		}
	}
	public override bool IsRoundOver(bool isRightAction)
	{
		// The round ends when the right count reaches the target, whatever isRightAction is.
		return gameModel.curRoundRightCount == gameModel.gameConfig.roundConfig.curRoundTargetCount;
	}
	public override void PlaySound(UnityAction callBack = null)
	{
		if (currcoroutine != null)
			StopCoroutine(currcoroutine);
		// Any pending callback was cancelled above, so when play is off the hint sound does not
		// play and callBack is never invoked.
		if (map.IsPlay)
		{
			var aS= AudioManager.Instance.PlayTempSound("Game36Help");
			currcoroutine = StartCoroutine(PlaySoundOrStop(aS.clip.length, callBack));
		}
	}

	IEnumerator PlaySoundOrStop(float time, UnityAction callBack)
	{
		yield return new WaitForSeconds(time);
		callBack?.Invoke();
	}
}
