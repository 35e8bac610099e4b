/*
 * Sets up a round in which one tile differs from all the others. InitObjects sizes a square grid
 * and asks GetSubRoundItemModels for groups of identical tiles. It then instantiates one tile per
 * counted copy, adds blank placeholders to fill the square and shuffles the order. The generated
 * answer model has a count of 1 and is unique in color, texture or rotation, depending on a
 * randomly chosen difference type. LoadRoundScene later fits each tile's inner container and icon
 * to the cell size the layout assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Linq;
using TipManagement;
using LorviVio;

public class Game1Controller
{
	/// <summary>
	/// Every tile created this round, including placeholders; _displayedItems holds the real tiles
	/// and _placeholderItems holds the fillers.
	/// </summary>
	private List<Game1Item> _instantiatedItems;

	private List<Game1Item> _displayedItems;

	private List<Game1Item> _placeholderItems;

	/// <summary>
	/// 游戏视图。
	/// </summary>
	public Game1Node View { get; set; }

	/// <summary>
	/// 游戏数据。
	/// </summary>
	public Game1Model Model { get; set; }

	/// <summary>
	/// 正确答案的方块。
	/// </summary>
	public Game1Item Answer { get; private set; }

	/// <summary>
	/// 是否允许互动。
	/// </summary>
	public bool Interactable { get; set; } = false;

	/// <summary>
	/// 在游戏开始时初始化所有游戏数据和游戏面板。
	/// </summary>
	public void InitGameDataAndPanel()
	{
		InitObjects();
	}

	/// <summary>
	/// 当加载游戏回合场景时。
	/// </summary>
	public System.Collections.IEnumerator LoadRoundSceneEnumerator()
	{
		// Waiting a frame lets the grid layout give each tile its size before that size is copied
		// to the inner container.
		yield return WaitForUtils.WaitFrame;
		foreach (var instantiatedItem in _instantiatedItems)
		{
			var item = instantiatedItem.transform;
			var itemContainer = item.GetChild(0);
			var icon = itemContainer.GetChild(0);
			itemContainer.GetComponent<RectTransform>().sizeDelta = item.GetComponent<RectTransform>().sizeDelta;
			// Icons follow the container size up to 350 units per side; larger cells keep a 350 by
			// 350 icon.
			if (itemContainer.GetComponent<RectTransform>().sizeDelta.x < 350)
			{
				icon.GetComponent<RectTransform>().sizeDelta = itemContainer.GetComponent<RectTransform>().sizeDelta;
			}
			else
			{
				icon.GetComponent<RectTransform>().sizeDelta = Vector2.one * 350;
			}
		}
	}

	public void LoadRoundScene()
	{
		View.StartCoroutine(LoadRoundSceneEnumerator());
	}

	/// <summary>
	/// 当游回合开始时。
	/// </summary>
	public void RoundStart()
	{
		View.itemsContainer.gameObject.SetActive(true);
		View.PlayTempSound("GameEnterOrExit");
		Interactable = true;
	}

	/// <summary>
	/// 当游回合结束时。
	/// </summary>
	public void RoundOver()
	{
		View.itemsContainer.gameObject.SetActive(false);
	}

	/// <summary>
	/// 初始化所有对象。
	/// </summary>
	public void InitObjects()
	{
		// Existing lists are emptied rather than replaced, and the old tile objects are destroyed,
		// so calling this again starts a fresh grid.
		InitList(ref _instantiatedItems);
		InitList(ref _displayedItems);
		InitList(ref _placeholderItems);
		UIUtils.DestroyChildren(View.itemsContainer.transform);
		int count;
		var squareRoot = Math.Sqrt(Model.RoundConfig.ItemCount);
		var side = (int) squareRoot;
		// The side is the square root of ItemCount rounded up. 9 gives 3, while 10 gives side 3,
		// and since 9 is not 10, count is 4 for a 4 by 4 grid.
		if (side * side == Model.RoundConfig.ItemCount)
		{
			count = side;
		}
		else
		{
			count = side + 1;
		}

		var spacing = Vector2.one * 10;
		// The cell size is the container size minus 10 px of spacing per gap, divided by count and
		// floored to whole pixels.
		var cellSize = (Vector2) Vector2Int.FloorToInt((View.itemsContainer.GetComponent<RectTransform>().rect.size - spacing * (count - 1)) / count);
		View.itemsContainer.spacing = spacing;
		View.itemsContainer.cellSize = cellSize;
		View.itemsContainer.constraintCount = count;
		var itemModels = GetSubRoundItemModels();
		foreach (var itemModel in itemModels)
		{
			for (var j = 0; j < itemModel.Count; j++)
			{
				var obj = UnityEngine.Object.Instantiate(View.itemPrefab, View.itemsContainer.transform);
				var item = obj.GetComponent<Game1Item>();
				_instantiatedItems.Add(item);
				_displayedItems.Add(item);
				item.Controller = this;
				item.ColorIndex = itemModel.ColorIndex;
				item.TextureIndex = itemModel.TextureIndex;
				item.RotateType = itemModel.RotateType;
				// The generator gives the answer model a count of 1 and raises other empty counts
				// to 2, so a single copy marks the answer.
				if (itemModel.Count == 1)
				{
					item.ItemType = Game1ItemType.Answer;
					Answer = item;
				}
				else
				{
					item.ItemType = Game1ItemType.NonAnswer;
				}
			}
		}

		// Placeholders fill the square with hidden icons, for example 6 blanks when 10 tiles sit
		// in a 4 by 4 grid.
		while (_instantiatedItems.Count < count * count)
		{
			var placeholderObj = UnityEngine.Object.Instantiate(View.itemPrefab, View.itemsContainer.transform);
			placeholderObj.name = "item (占位)";
			var placeholder = placeholderObj.GetComponent<Game1Item>();
			placeholder.Controller = this;
			placeholder.ItemType = Game1ItemType.Placeholder;
			_instantiatedItems.Add(placeholder);
			_placeholderItems.Add(placeholder);
			placeholder.icon.gameObject.SetActive(false);
		}

		foreach (var instantiatedItem in _instantiatedItems)
		{
			// Moving each tile to a random sibling index reorders the grid, so the answer and the
			// placeholders land in varying cells.
			instantiatedItem.transform.SetSiblingIndex(UnityEngine.Random.Range(0, _instantiatedItems.Count));
		}

		AudioManager.Instance.PlayTempSound("GameDelete");
		Interactable = true;
	}

	private void InitList<T>(ref List<T> list, Action<T> action = null)
	{
		if (list != null)
		{
			list.ForEach(e => action?.Invoke(e));
			list.Clear();
		}
		else
		{
			list = new List<T>();
		}
	}

	/// <summary>
	/// 获取小局物体的数据模型。
	/// </summary>
	/// <returns>小局物体的数据模型。</returns>
	private List<Game1ItemModel> GetSubRoundItemModels()
	{
		// Difference types: 0 makes the answer's color unique, 1 its texture, 2 its clockwise
		// rotation and 3 its counterclockwise rotation, as the checks at the end of the loop
		// require.
		var differentType = Model.RoundConfig.DifferentType.Random();
		var clockwiseItemCount = Model.RoundConfig.ClockwiseItemCount;
		var counterclockwiseItemCount = Model.RoundConfig.CounterclockwiseItemCount;
		switch (differentType)
		{
			case 0:
			case 1:
				// A rotated group with one copy would be a second unique tile, so a configured
				// count of 1 disables that rotated group.
				if (clockwiseItemCount == 1) clockwiseItemCount = 0;
				if (counterclockwiseItemCount == 1) counterclockwiseItemCount = 0;
				break;
			case 2:
				// In type 2 the answer itself is the single clockwise tile, so the clockwise count
				// is fixed at 1 and no separate clockwise group is added.
				clockwiseItemCount = 1;
				if (counterclockwiseItemCount == 1) counterclockwiseItemCount = 0;
				break;
			case 3:
				counterclockwiseItemCount = 1;
				if (clockwiseItemCount == 1) clockwiseItemCount = 0;
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(differentType));
		}

		var itemModels = new List<Game1ItemModel>();
		int retryTimes = -1;
		while (true)
		{
		    // After 10000 failed attempts the game shows a tip and exits, and the models from the
		    // last attempt are returned.
		    if ((++retryTimes) > 10000)
		    {
		        TipManager.Instance.OpenTip(TipType.SimpleTip, "生成失败", 3);
		        SingleGameManager.Instance.GameExit();
		        break;
		    }
            itemModels.Clear();
			var positiveColors = System.Linq.Enumerable.Range(0, View.allPossibleColors.Length).TakeRandom(Model.RoundConfig.ColorCount);
			var textures = System.Linq.Enumerable.Range(0, View.allPossibleTextures.Length).TakeRandom(Model.RoundConfig.TextureCount);
			// This is the upper bound on unrotated kinds: half of ItemCount rounded up, minus one
			// for each rotated group. For 16 tiles with both groups that is 8 - 2 = 6, and
			// Random.Range(2, 7) picks 2 to 6 kinds.
			var differentTypeMaxCount = (Model.RoundConfig.ItemCount + 1) / 2 - (clockwiseItemCount == 0 ? 0 : 1) - (counterclockwiseItemCount == 0 ? 0 : 1);
			var differentTypeCount = UnityEngine.Random.Range(2, differentTypeMaxCount + 1);
			// Each kind pairs one chosen color index with one chosen texture index, drawn at
			// random from the combinations Multiply builds.
			itemModels.AddRange(
				positiveColors.Multiply(textures, (colorIndex, textureIndex) => new Game1ItemModel
				{
					ColorIndex = colorIndex, //原始颜色
					TextureIndex = textureIndex,
					RotateType = Game1ItemRotateType.None,
					Count = 0,
					IsAnswer = false,
					HasRotatedSiblings = false
				}).TakeRandom(differentTypeCount));
			var answer = itemModels.Random();
			answer.IsAnswer = true;
			answer.Count = 1;
			switch (differentType)
			{
				case 0:
				case 1:
				{
					// Rotated groups clone a kind other than the answer, so the answer's model is
					// never duplicated; both sources are picked even when their count is 0 and
					// goes unused.
					var clockwiseSource = itemModels.Random(e => e != answer); //干扰颜色除答案外随机
					var counterclockwiseSource = itemModels.Random(e => e != answer); //新加旋转按到空位，其它颜色不变
					if (clockwiseItemCount != 0)
					{
						clockwiseSource.HasRotatedSiblings = true;
						var clockwiseSibling = (Game1ItemModel) clockwiseSource.Clone();
						clockwiseSibling.RotateType = Game1ItemRotateType.Clockwise;
						clockwiseSibling.Count = clockwiseItemCount;
						clockwiseSibling.HasRotatedSiblings = true;
						itemModels.Add(clockwiseSibling);
					}

					if (counterclockwiseItemCount != 0)
					{
						counterclockwiseSource.HasRotatedSiblings = true;
						var counterclockwiseSibling = (Game1ItemModel) counterclockwiseSource.Clone();
						counterclockwiseSibling.RotateType = Game1ItemRotateType.Counterclockwise;
						counterclockwiseSibling.Count = counterclockwiseItemCount;
						counterclockwiseSibling.HasRotatedSiblings = true;
						itemModels.Add(counterclockwiseSibling);
					}

					break;
				}
				case 2:
				{
					// 颜色和材质相同 旋转方向不同
					answer.RotateType = Game1ItemRotateType.Clockwise;
					answer.HasRotatedSiblings = true;
					// An unrotated twin with the answer's color and texture leaves rotation as the
					// answer's only distinguishing feature; its count of 0 becomes 2 below.
					var unrotatedTwin = (Game1ItemModel) answer.Clone();
					unrotatedTwin.RotateType = Game1ItemRotateType.None;
					unrotatedTwin.Count = 0;
					unrotatedTwin.IsAnswer = false;
					unrotatedTwin.HasRotatedSiblings = true;
					itemModels.Add(unrotatedTwin);
					if (counterclockwiseItemCount != 0)
					{
						// 旋转方块只有一个答案，种类项目固定为一， （2,3，1）这种情况不存在
						var siblingSource = itemModels.Random(e => !e.HasRotatedSiblings);
						siblingSource.HasRotatedSiblings = true;
						var rotatedSibling = (Game1ItemModel) siblingSource.Clone();
						rotatedSibling.RotateType = Game1ItemRotateType.Counterclockwise;
						rotatedSibling.Count = counterclockwiseItemCount;
						rotatedSibling.HasRotatedSiblings = true;
						itemModels.Add(rotatedSibling);
					}

					break;
				}
				case 3:
				{
					answer.RotateType = Game1ItemRotateType.Counterclockwise;
					answer.HasRotatedSiblings = true;
					var unrotatedTwin = (Game1ItemModel) answer.Clone();
					unrotatedTwin.RotateType = Game1ItemRotateType.None;
					unrotatedTwin.Count = 0;
					unrotatedTwin.IsAnswer = false;
					unrotatedTwin.HasRotatedSiblings = true;
					itemModels.Add(unrotatedTwin);
					if (clockwiseItemCount != 0)
					{
						var siblingSource = itemModels.Random(e => !e.HasRotatedSiblings);
						siblingSource.HasRotatedSiblings = true;
						var rotatedSibling = (Game1ItemModel) siblingSource.Clone();
						rotatedSibling.RotateType = Game1ItemRotateType.Clockwise;
						rotatedSibling.Count = clockwiseItemCount;
						rotatedSibling.HasRotatedSiblings = true;
						itemModels.Add(rotatedSibling);
					}

					break;
				}
				default:
					throw new ArgumentOutOfRangeException(nameof(differentType));
			}

			foreach (var itemModel in itemModels.Where(e => e.Count == 0))
			{
				// Every kind that has no count yet becomes a pair, the minimum for a non-answer
				// group.
				itemModel.Count = 2;
			}

			// Too many tiles means this draw cannot fit, so the loop starts over with new colors
			// and textures.
			if (itemModels.Sum(e => e.Count) > Model.RoundConfig.ItemCount)
			{
				continue;
			}

			// Remaining tiles go one at a time to random non-answer kinds; for 9 tiles with kinds
			// of 1, 2 and 2, four more are added.
			while (itemModels.Sum(e => e.Count) != Model.RoundConfig.ItemCount)
			{
				itemModels.Random(e => e != answer).Count++;
			}

			// The checks count kinds, not tiles. In type 0, for example, the answer must be the
			// only kind with its color, while its texture and its rotation are each shared with at
			// least one other kind.
			bool condition1, condition2, condition3;
			switch (differentType)
			{
				case 0:
					condition1 = itemModels.Count(e => e.ColorIndex == answer.ColorIndex) == 1;
					condition2 = itemModels.Count(e => e.TextureIndex == answer.TextureIndex) >= 2;
					condition3 = itemModels.Count(e => e.RotateType == answer.RotateType) >= 2;
					break;
				case 1:
					condition1 = itemModels.Count(e => e.ColorIndex == answer.ColorIndex) >= 2;
					condition2 = itemModels.Count(e => e.TextureIndex == answer.TextureIndex) == 1;
					condition3 = itemModels.Count(e => e.RotateType == answer.RotateType) >= 2;
					break;
				case 2:
					condition1 = itemModels.Count(e => e.ColorIndex == answer.ColorIndex) >= 2;
					condition2 = itemModels.Count(e => e.TextureIndex == answer.TextureIndex) >= 2;
					condition3 = itemModels.Count(e => e.RotateType == answer.RotateType) == 1;
					break;
				case 3:
					condition1 = itemModels.Count(e => e.ColorIndex == answer.ColorIndex) >= 2;
					condition2 = itemModels.Count(e => e.TextureIndex == answer.TextureIndex) >= 2;
					condition3 = itemModels.Count(e => e.RotateType == answer.RotateType) == 1;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(differentType));
			}

			if (condition1 && condition2 && condition3)
			{
				break;
			}
		}

		return itemModels;
	}
}
