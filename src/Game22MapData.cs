/*
 * Loads every row of the Game22MapDataConfig JSON into models once, at construction. Later it
 * hands out a random layout matching a map size id and bomb count. Each layout is a flat row-major
 * list of cell codes.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Game22MapData
{
	
	List<Game22MapDataModel> gmdms = new List<Game22MapDataModel>();

	/// <summary>
	/// 地图管理器数据.
	/// </summary>
	public Game22MapData()
	{
		JsonData json = SingleGameManager.Instance.GetGameJsonData("Game22MapDataConfig");
		for (int i = 0; i < json.Count; i++)
		{
			var item = json[i];
			Game22MapDataModel gmdm = new Game22MapDataModel ();
			gmdm.mapConfigId = int.Parse(item.TryGetString("MapConfigId","")); 
			gmdm.bombsNum =int.Parse(item.TryGetString("BombsNum",""));
			// "0,1,0,3" becomes [0, 1, 0, 3].
			gmdm.mapData = new List<string>(item.TryGetString("MapData", "").Split(',')).ConvertAll(x => int.Parse(x));
			gmdms.Add(gmdm);
		}
	}

	/// <summary>
	/// 随机获取要使用的Data.
	/// </summary>
	/// <param name="mapConfigId">Map config id.</param>
	/// <param name="bombsNum">Bomb count.</param>
	public Game22MapDataModel GetTargetMapData(int mapConfigId, int bombsNum)
	{
		List<Game22MapDataModel> tempData = new List<Game22MapDataModel>();
		for (int i = 0; i < gmdms.Count; i++)
		{
			if (gmdms[i].mapConfigId == mapConfigId && gmdms[i].bombsNum == bombsNum)
				tempData.Add(gmdms[i]);
		}

		if (tempData.Count > 0)
		{
			// Random.Range with ints excludes the upper bound, so any match can be picked; null
			// means no layout fits.
			return tempData[Random.Range(0, tempData.Count)];
		}
		else
		{
			return null;
		}
	}

}

public class Game22MapDataModel
{

	/// <summary>
	/// 规格标记码
	/// </summary>
	public int mapConfigId;

	public int bombsNum;

	/// <summary>
	/// 索引
	/// </summary>
	public List<int> mapData;
}
