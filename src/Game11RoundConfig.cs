/*
 * Reads one round's map id, starting number and common difference from JSON; each missing key
 * defaults to 0, and int.Parse throws on non-numeric text.
 */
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
	public int commonDifference;
	public override void DecodeJsonData(JsonData json, int roundId)
	{
		roundId = int.Parse(LitJsonExtension.TryGetString(json, "RoundId", "0"));
		mapId = int.Parse(LitJsonExtension.TryGetString(json, "SideLength", "0"));
		startingNumber = int.Parse(LitJsonExtension.TryGetString(json, "StartingNumber", "0"));
		commonDifference = int.Parse(LitJsonExtension.TryGetString(json, "Eequidiffer", "0"));
	}
}
