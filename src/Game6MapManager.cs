/*
 * Builds the grid of Game6Item cells for a round. It reads the map layout named by the current
 * config's mapConfigId, sizes itself and the GridLayoutGroup from that layout, and creates one
 * cell for each row and column. Each call destroys the previous cells first. Start must have run
 * before this, since it creates the GameMap used here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class Game6MapManager : MonoBehaviour
{
    private List<Game6Item> allItems = new List<Game6Item>();
    public Game6Node page;
    //地图模型
    private GameMapModel gmm;
    private GameMap gameMap;
    public Game6Item game17ItemPf;
    public GridLayoutGroup gridGroup;
    private void Start()
    {
        gameMap = new GameMap(page.gameId);
    }

     

    /// <summary>
    /// 刷新地图数据
    /// </summary>
    public List<Game6Item> RefreshMapData()
    {
        ClearItem();
        //地图数据
        gmm = gameMap.GetTargetMapData(page.game6DataModel.currentConfig.mapConfigId);
        //地图基本数据配置
        GetComponent<RectTransform>().sizeDelta = gmm.mapSize;
        //GridLayoutGroup配置
        gameMap.SetGridLayoutGroupData(gmm, gridGroup);
        // When the root CanvasScaler matches fully on height, the map shrinks to three quarters.
        if (EternalGameObject.Instance.rootCanvas.GetComponent<CanvasScaler>().matchWidthOrHeight == 1)
        {
            transform.localScale = Vector3.one * 0.75f;
        }
        for (int i = 0; i < gmm.mapRow * gmm.mapColumn; i++)
        {
            Game6Item item = Instantiate(game17ItemPf, gridGroup.transform);
            // A random play time of 0.3 to 0.6 on the second scale animation entry makes the cells
            // appear at staggered moments.
            item.GetComponent<CommonAnimationNew>().scaleAnimationList[1].playTime = Random.Range(0.3f, 0.6f);
            item.SetShadowSize(gmm.cellShadowSizeWidth, gmm.cellShadowSizeHeight);
            allItems.Add(item);
        }

        // The manager's own list is returned. Game6Node copies it and removes cells only from its
        // copy.
        return allItems;
    }


    //清除地图
    public void ClearItem()
    {
        if (allItems == null)
        {
            allItems = new List<Game6Item>();
        }
        else
        {
            for (int i = 0; i < allItems.Count; i++)
            {
                Destroy(allItems[i].gameObject);
            }
        }
        allItems.Clear();
    }
}
