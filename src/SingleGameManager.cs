/*
 * Holds the state of the single game being played, as a lazily created singleton: the root node,
 * the active game, its id, name, mode and level, plus two asset bundles.
 * SingleGameRootNode.LoadGame writes the root node, id and name here, and CreateGame sets
 * currentGame once a non-teaching level loads. The reset, exit and clear methods then act through
 * those references. Config lookups by game id go through BundleManager and do not need a game to
 * be loaded.
 */
using DG.Tweening;
using LitJson;
using TipManagement;
using UnityEngine;
using UnityEngine.UI;
using LorviVio;
using TornefenNode;

/// <summary>
/// 单个游戏的管理类
/// </summary>
public class SingleGameManager : MonoBehaviour
{
    #region 变量


    //参数
    public SingleGameRootNode singleGameRootNode;
    public SingleGameBase currentGame;

  
    //资源管理
    public AssetBundle gameDisPlay = null;
    public AssetBundle gameCommon = null;

    //游戏基础数据
    public GameMode gameMode = GameMode.GAME_MODE_FREE;
    public string gameName;
    public int gameId;
    public int level;
    public long gameRecordId;

    private static SingleGameManager _instance = null;
    public static SingleGameManager Instance
    {
        get
        {
            // On first access the component is added to a new GameObject named after the type.
            // OnDestroy clears _instance, so the next access after destruction builds a fresh
            // instance.
            if (_instance == null)
            {
                GameObject obj = new GameObject();
                _instance = obj.AddComponent<SingleGameManager>();
                obj.name = _instance.GetType().ToString();


                _instance.Init();
            }
            return _instance;
        }
    }
    #endregion
    void Init()
    {
        
        Debug.Log("Init");
    }

    //传入游戏内的具体json资源的名称获取里面存储的json数据
    public JsonData GetGameJsonData(string jsonName)
    {
        Debug.Log(string.Format("GetGameJsonData 参数：jsonName={0}", jsonName));
        if (currentGame != null)
            return currentGame.GetJsonData(jsonName);
        return null;
    }

    //传入游戏内的具体json资源的名称，游戏的id获取里面存储的json数据
    public JsonData GetGameJsonDataByGameId(string jsonName, int gameId)
    {
        Debug.Log(string.Format("GetGameJsonDataByGameId 参数：jsonName={0}， gameId={1}", jsonName, gameId));
        // The config name is the asset name inside the game's folder. For example, gameId 6 with
        // "Game6_1Config" reads from Game/SingleGame/SingleGame6.
        return BundleManager.Instance.GetCommonJsonData($"{jsonName}", $"Game/SingleGame/SingleGame{gameId}");
    }


    public void GameExit(bool isSendGameExit = true)
    {
        Debug.Log(string.Format("GameExit 参数：isSendGameExit={0}", isSendGameExit));
        // Sound is stopped and the root node closed only when both references are set. The static
        // teaching step is destroyed on its own check, because it is held by SingleGameRootNode
        // rather than by a game.
        if (singleGameRootNode != null && currentGame != null)
        {
            singleGameRootNode.currentGame.StopSound();
            singleGameRootNode.Close(true);
        }
        if (SingleGameRootNode.CurrentTeachStep != null)
        {
            Object.DestroyImmediate(SingleGameRootNode.CurrentTeachStep);
        }
    }


    public void GameReset()
    {
        Debug.Log("GameReset");
        // Reset also proceeds when only a teaching step is showing. The root node reloads the same
        // level, and that reload replaces both the game and the teaching step.
        if (singleGameRootNode != null && (currentGame != null || SingleGameRootNode.CurrentTeachStep != null))
        {
            singleGameRootNode.GameReset();
        }
    }








    public void Clear()
    {
        Debug.Log("Clear");
        singleGameRootNode = null;
        currentGame = null;

        // References are dropped without closing the node. Unload(true) also unloads objects
        // loaded from the bundle. gameDisPlay is released only in OnDestroy.
        if (gameCommon) gameCommon.Unload(true);

    }

    public bool IsTeach(int gameId, int level)
    {
        Debug.Log(string.Format("IsTeach 参数：gameId={0}, level={1}", gameId, level));
        JsonData gameLevelData = GetGameJsonDataByGameId($"Game{gameId}_1Config", gameId);
        // The level config entry is matched on its Level field using the level's string form, and
        // its Teach flag is read with false as the default.
        JsonData jd = MiscUtils.MatchJsonByIndex(gameLevelData, level.ToString(), "Level", false);
        return jd.TryGetBoolBy_1_0("Teach", false);
    }

    void OnDestroy()
    {
        Debug.Log("OnDestroy");
        _instance = null;
        if (gameDisPlay) gameDisPlay.Unload(true);
        if (gameCommon) gameCommon.Unload(true);
    }





}
