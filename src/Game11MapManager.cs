/*
 * Builds the tile grid for a round and tracks progress through it. Refresh clears state, lays out
 * pooled tiles for the configured map, then deals the arithmetic sequence onto them in random
 * order. Tiles write into NowNum, whose setter detects the final term and arms the end animation
 * callback that stops play and reports success to the node. PlayMapCa drives the slide-in and
 * slide-out animations the node requests.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Assertions;
using LorviVio;


//1-36方块
public class Game11MapManager : MonoBehaviour
{
	//放方块的界面
	public Transform mapParent;
	public Game11Item itemTf;
	public Game11Node page;
	public GridLayoutGroup group;

	private GameMap gameMap;
	private GameMapModel gmm;
	//地图动画
	public CommonAnimation mapCa;
	public GameObject LightClose;
	public GameObject LightOpen;
	public CommonAnimationNew CommonCa;
	[HideInInspector]
	public bool IsPlay;
	/// <summary>
	/// allItems is rebuilt every round with just the active tiles, while items is a pool kept
	/// across rounds so existing tiles are reused before new ones are instantiated.
	/// </summary>
	List<Game11Item> allItems = new List<Game11Item>();
	List<Game11Item> items = new List<Game11Item>();
	Vector2 initVector;
	int nowNum;
	public int NowNum
	{
		get
		{
			// Zero means no tile has been clicked correctly yet; with start 1 and difference 1
			// this returns 0, so the first expected tile is 1.
			if (nowNum == 0)
				return page.game11DataModel.currentConfig.startingNumber - page.game11DataModel.currentConfig.commonDifference;
			return nowNum;
		}
		set
		{
			nowNum = value;
			// The last term is start plus difference times one less than the tile count; with 36
			// tiles, start 1 and difference 1 that is 36.
			if (nowNum == page.game11DataModel.currentConfig.startingNumber + page.game11DataModel.currentConfig.commonDifference * (allItems.Count - 1))
			{
				//结束时音效调整会在游戏结束后切换音乐,这里修改为在Stop之前调用回调函数
				CommonCa.lastEndAction = () =>
				{
					IsPlay = false;
					page.RightAction();
				};
				LightClose.SetActive(false);
				LightOpen.SetActive(true);
				AudioManager.Instance.PlayTempSound("Shining");
			}
		}
	}
	bool isCombo;
	public bool IsCombo
	{
		get
		{
			return isCombo;
		}
		set
		{
			isCombo = value;
			// Every assignment restarts the two second Combo timer, which clears the flag when it
			// runs out, and clearing the flag resets comboNum.
			StopCoroutine("Combo");
			if (isCombo)
			{
				StartCoroutine("Combo");
			}
			else
			{
				comboNum = 0;
			}
		}
	}
	[HideInInspector]
	public int comboNum;

	// Use this for initialization
	void Start()
	{
		gameMap = new GameMap(11);
		gmm = new GameMapModel();
	}
	public void Refresh()
	{
		Clear();
		CreateMap();
		SetNum();
	}

	void CreateMap()
	{
		gmm = gameMap.GetTargetMapData(page.game11DataModel.currentConfig.mapId);
		mapCa.GetComponent<RectTransform>().sizeDelta = gmm.mapSize;
		gameMap.SetGridLayoutGroupData(gmm, group);
		int halfRow = gmm.mapRow / 2;
		int rowOffset;
		if (gmm.mapRow % 2 != 0)
			rowOffset = 0;
		else
			rowOffset = 1;
		Vector2Int center = new Vector2Int(halfRow, rowOffset);
		for (int i = 0; i < items.Count; i++)
		{
			items[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < gmm.mapColumn; i++)
		{
			for (int j = 0; j < gmm.mapRow; j++)
			{
				Game11Item item = null;
				// Grid slots map to pool indexes column by column, so pooled tiles are reused
				// first and only the shortfall is instantiated.
				if (i * gmm.mapRow + j < items.Count)
					item = items[i * gmm.mapRow + j];
				else
				{
					item = Instantiate(itemTf, mapParent);
					items.Add(item);
				}
				item.gameObject.SetActive(true);

				allItems.Add(item);
			}
		}
		if (EternalGameObject.Instance.rootCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight == 1)
		{
			this.transform.localScale = Vector3.one * 0.9f;
		}
	}
	//设置方块数字
	void SetNum()
	{
		nowNum = 0;
		List<int> numList = new List<int>();
		for (int i = 0; i < allItems.Count; i++)
		{
			Game11RoundConfig config = page.game11DataModel.currentConfig;
			numList.Add(config.startingNumber + config.commonDifference * i);
		}
		for (int i = 0; i < allItems.Count; i++)
		{
			// Drawing a value and removing it gives each tile one term of the sequence, so every
			// term is used exactly once in a random order.
			int number = numList[Random.Range(0, numList.Count)];
			allItems[i].Init(number);
			numList.Remove(number);
		}
	}


	void Clear()
	{
		mapCa.Stop();
		mapCa.transform.localPosition = new Vector2(1800, 0);
		allItems.Clear();
		IsPlay = false;
		IsCombo = false;
		LightOpen.SetActive(false);
		LightClose.SetActive(true);
	}

	/// <summary>
	/// Moves the map along a three-point path from _from via _middle to _to, then runs action.
	/// </summary>
	public void PlayMapCa(Vector2 _from, Vector2 _middle, Vector2 _to, UnityAction action)
	{
		mapCa.transform.localPosition = _from;
		mapCa.pointList[0] = _from;
		mapCa.pointList[1] = _middle;
		mapCa.pointList[2] = _to;
		mapCa.pointEndAction = action;
		mapCa.gameObject.SetActive(true);
		mapCa.Play();

	}

	IEnumerator Combo()
	{
		yield return WaitForUtils.WaitForSecondsRealtime(2f);
		IsCombo = false;
	}

}
