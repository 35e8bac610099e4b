using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;
using System;
using LorviVio;

//1-36方块
//round 数据结构
public class Game11RoundConfig : GameRoundConfig
{
	public int mapId;
	public int startingNumber;
	public int eequidiffer;
	/// <summary>
	/// Every field falls back to "0" when the key is absent. mapId is read from the "SideLength"
	/// key. The assignment to the roundId parameter has no effect outside the method.
	/// </summary>
	public override void DecodeJsonData(JsonData json, int roundId)
	{
		roundId = int.Parse(LitJsonExtension.TryGetString(json, "RoundId", "0"));
		mapId = int.Parse(LitJsonExtension.TryGetString(json, "SideLength", "0"));
		startingNumber = int.Parse(LitJsonExtension.TryGetString(json, "StartingNumber", "0"));
		eequidiffer = int.Parse(LitJsonExtension.TryGetString(json, "Eequidiffer", "0"));
	}
}
/// <summary>
/// 游戏数据
/// </summary>
public class Game11Model : GameModelBase
{
	public Game11Model(Game11RoundConfig roundConfig, Game11Node page) : base(roundConfig, page) { }

	public Game11RoundConfig currentConfig { get { return gameConfig.roundConfig as Game11RoundConfig; } }

	/// <summary>
	/// 重置该关卡专有数据
	/// </summary>
	public override void RefreshRoundData(GameRoundConfig roundConfig)
	{
	}
}
