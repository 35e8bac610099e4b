/*
 * Reads a per-game table of map sizes and precomputes each grid layout. Every layout is scaled so
 * its full width, plus a screen margin on each side, fills the canvas width. Layouts are looked up
 * by 1-based row position and applied to a GridLayoutGroup. The constructor reads
 * EternalGameObject.canvasWidth, so it must run after the canvas has been measured.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class GameMap
{

    /// <summary>
    /// 游戏 每一种地图类型 宽高都已经写入表格中
    /// </summary>
    private List<GameMapModel> gameMapModels = new List<GameMapModel>();

    public GameMap(int gameId)
    {
        JsonData json = SingleGameManager.Instance.GetGameJsonData("Game" + gameId + "MapSizeConfig");
        for (int i = 0; i < json.Count; i++)
        {
            GameMapModel mm = new GameMapModel();
            // Required fields are parsed from strings, so a missing or empty value makes the parse
            // throw. Only the two shadow sizes are optional.
            mm.id = int.Parse(json[i].TryGetString("Id",""));
            mm.mapRow = int.Parse(json[i].TryGetString("MapRow", ""));
            mm.mapColumn = int.Parse(json[i].TryGetString("MapColumn", ""));
            mm.cellSizeWidth = float.Parse(json[i].TryGetString("CellSizeWidth", ""));
            mm.cellSizeHeight = float.Parse(json[i].TryGetString("CellSizeHeight", ""));
            if(!string.IsNullOrEmpty(json[i].TryGetString("cellShadowSizeWidth", "")))
            {
                mm.cellShadowSizeWidth = float.Parse(json[i].TryGetString("cellShadowSizeWidth", ""));
            }
            if (!string.IsNullOrEmpty(json[i].TryGetString("cellShadowSizeHeight", "")))
            {
                mm.cellShadowSizeHeight = float.Parse(json[i].TryGetString("cellShadowSizeHeight", ""));
            }
            mm.cellSpacingWidth = float.Parse(json[i].TryGetString("CellSpacingWidth",""));
            mm.cellSpacingHeight = float.Parse(json[i].TryGetString("CellSpacingHeight", ""));
            mm.repairSpace = int.Parse(json[i].TryGetString("RepairSpace", ""));
            mm.screenSpace = int.Parse(json[i].TryGetString("ScreenSpace", ""));
            // The unscaled size is cells plus the gaps between them plus padding on both sides.
            // With 4 columns, 200 cells, 20 spacing and 30 padding, the width is 4*200+3*20+60 =
            // 920. With a 1080 canvas and screenSpace 50, the scale is 980/920 ≈ 1.065.
            float mapHeight = mm.mapRow * mm.cellSizeHeight + (mm.mapRow - 1) * mm.cellSpacingHeight + mm.repairSpace * 2;
            float mapWidth = mm.mapColumn * mm.cellSizeWidth + (mm.mapColumn - 1) * mm.cellSpacingWidth + mm.repairSpace * 2;
            float nowScale = (EternalGameObject.canvasWidth - mm.screenSpace * 2) / mapWidth;
            mapWidth *= nowScale;
            mapHeight *= nowScale;
            mm.mapSize = new Vector2(mapWidth, mapHeight);
            mm.cellSizeWidth *= nowScale;
            mm.cellSizeHeight *= nowScale;
            mm.cellShadowSizeWidth *= nowScale;
            mm.cellShadowSizeHeight *= nowScale;
            mm.cellSpacingWidth *= nowScale;
            mm.cellSpacingHeight *= nowScale;
            // Rounded back to an int because RectOffset takes ints: 30 × 1.065 ≈ 31.96 becomes 32.
            // screenSpace is left unscaled.
            mm.repairSpace = (int)Mathf.Round(mm.repairSpace * nowScale);
            gameMapModels.Add(mm);
        }
    }

    /// <summary>
    /// The index is a 1-based position in table order, not the Id field: index 1 returns the first
    /// row.
    /// </summary>
    public GameMapModel GetTargetMapData(int index)
    {
        index = index - 1;
        return gameMapModels[index];
    }

    public void SetGridLayoutGroupData(GameMapModel gmm, GridLayoutGroup gridGroup)
    {
        gridGroup.cellSize = new Vector2(gmm.cellSizeWidth, gmm.cellSizeHeight);
        gridGroup.spacing = new Vector2(gmm.cellSpacingWidth, gmm.cellSpacingHeight);
        // Padding, cell sizes and spacing are all scaled with the map.
        gridGroup.padding = new RectOffset(gmm.repairSpace, gmm.repairSpace, gmm.repairSpace, gmm.repairSpace);
        // The column count takes effect only when the group's constraint is Fixed Column Count.
        gridGroup.constraintCount = gmm.mapColumn;
    }
}
/// <summary>
/// The defaults of 30 and 50 are overwritten whenever GameMap parses a row, and the shadow sizes
/// stay 0 when absent.
/// </summary>
public class GameMapModel
{
    public int id;
    public int mapRow;
    public int mapColumn;
    public float cellSizeWidth;
    public float cellSizeHeight;
    public float cellSpacingWidth;
    public float cellSpacingHeight;
    public Vector2 mapSize;
    public float cellShadowSizeWidth = 0;
    public float cellShadowSizeHeight = 0;
    public int repairSpace = 30;
    public int screenSpace = 50;
}
