/*
 * Holds the shared score, count and round state of one game session. The constructor builds the
 * game's configuration and then has the subclass reset its round data. GetNextRoundConfig decodes
 * each following round into the same round config object and returns that object.
 */
using UnityEngine;
using LitJson;
using System;
using LorviVio;

public abstract class GameModelBase
{
	public SingleGameBase currentGame; // 当前游戏控制器引用
	public GameConfig gameConfig; // 游戏全部数据

	public int currentRoundIndex;   // 当前round索引
										//点击正确的次数
	public int allRightCount;
	//点击错误的次数
	public int allWrongCount;
	public int curRoundRightCount;
	public int curRoundWrongCount;
	public int rightRoundCount;//儿歌和童话桥

	public int currentScore;
	/// <summary>
	/// 初始化某一round，重置部分数据
	/// </summary>
	/// <param name="roundConfig"></param>
	public abstract void RefreshRoundData(GameRoundConfig roundConfig);

	/// <summary>
	/// 初始化数据
	/// </summary>
	/// <param Name="roundConfig"></param>
	/// <param Name="page"></param>
	public GameModelBase(GameRoundConfig roundConfig, SingleGameBase page)
	{
		currentGame = page;
		gameConfig = new GameConfig(currentGame.gameId, currentGame.gameLevel, roundConfig);
		RefreshRoundData(roundConfig);
	}

	/// <summary>
	/// 获取下一个round的配置信息
	/// </summary>
	/// <returns></returns>
	public GameRoundConfig GetNextRoundConfig()
	{
		try
		{
			int gameId = gameConfig.commonConfig.gameId;
			JsonData allRoundConfig = gameConfig.allTypeRoundConfigs[GameMode.GAME_MODE_FREE];
			// currentRoundIndex is advanced before it is read, so each call loads the entry after
			// the current one. Any exception in this block is caught below, logged and turned into
			// null.
			gameConfig.roundConfig.roundId = int.Parse(gameConfig.commonConfig.allRoundByLevel[++currentRoundIndex]);
			JsonData jsonRoundConfig = MiscUtils.MatchJsonByIndex(allRoundConfig, gameConfig.roundConfig.roundId.ToString(), 0);
			if (jsonRoundConfig != null)
			{
				gameConfig.roundConfig.DecodeJsonData(jsonRoundConfig, gameConfig.roundConfig.roundId);
				return gameConfig.roundConfig;
			}
			else
			{
				LogUtils.LogError(string.Format("无指定回合config数据：gameId：{0}，roundId：{1}", gameId, gameConfig.roundConfig.roundId), true);
				return null;
			}
		}
		catch (Exception e)
		{
			LogUtils.LogError(e.ToString(), true);
			return null;
		}
	}
	public int GetSurplusErrorScore()
	{
		// Each unused allowed mistake is worth surplusWrongScore. With a maximum of 5, 2 wrong and
		// 10 points each, the result is (5 - 2) * 10 = 30; 5 or more wrong give 0.
		return allWrongCount < gameConfig.commonConfig.maxWrongCount ? (gameConfig.commonConfig.maxWrongCount - allWrongCount) * gameConfig.commonConfig.surplusWrongScore : 0;
	}

	public int GetSurplusTimeScore()
	{
		// The remaining time is multiplied by the per-unit score, and the cast truncates the
		// result toward zero.
		return (int)(currentGame.gameRoot.gameCommonPnl.GetCurrentTime() * (gameConfig.commonConfig.surplusTimeScore));
	}
}
