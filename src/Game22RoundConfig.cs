/*
 * Reads one round's settings from a JSON row; each field arrives as a string and is parsed with
 * int.Parse or float.Parse, which throw on empty or non-numeric text.
 */
using LitJson;
using System;
using System.Collections.Generic;

public class Game22RoundConfig : GameRoundConfig {
	public int passId; 
	public float observeTime;
	public int bombNum;
	public int mapConfigId;
	public int flipCount;
	public List<int> flipMode;
	public int isRandom;
	/// <summary>
	/// After a wrong answer, picks between rebuilding the round and replaying the same board.
	/// </summary>
	public bool isRefresh;

	public override void DecodeJsonData(JsonData json, int roundId) {
        passId = int.Parse(json.TryGetString("RoundId"));
        observeTime = float.Parse(json.TryGetString("ObserveTime"));
        bombNum = int.Parse(json.TryGetString("BombNum"));
        mapConfigId = int.Parse(json.TryGetString("MapConfigId"));
        flipCount = int.Parse(json.TryGetString("FlipCount"));
        // FlipMode is comma-separated, so "1,2,3" becomes [1, 2, 3].
        flipMode = new List<String>(json.TryGetString("FlipMode").Split(','))
                .ConvertAll<int>((string x) => int.Parse(x));
        isRandom = int.Parse(json.TryGetString("IsRandom"));
        isRefresh = json.TryGetBoolBy_1_0("IsRefresh");

    }
}
