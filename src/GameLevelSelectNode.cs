/*
 * Shows the level picker for one game. The static OpenNode opens this node through NodeManager,
 * then InitAllData fills it in. InitAllData sets the icon and the name and type texts, reads the
 * game's level config, and builds one numbered button for each config entry. Clicking a button
 * reads the level number back from the button's object name and passes it, with the total level
 * count, to SingleGameRootNode.LoadGame.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using TornefenNode;

public class GameLevelSelectNode : Node
{
    public GameObject itemPrefab;
    public Transform levelGroup;
    public RawImage gameIcon;
    public Text gameNameTxt;
    public Text gameTypeTxt;
    public Text gameDesTxt;


    public static void OpenNode(int gameId, Texture gameSp, string gameName, string gameType)
    {
       
        Debug.Log(string.Format("OpenNode  参数：gameId = {0}， gameSp = {1}， gameName={2}， gameType={3}", gameId, gameSp, gameName, gameType));
        var node = NodeManager.OpenNode<GameLevelSelectNode>(true, false, true, "UIResources/Node");
        node.InitAllData(gameId, gameSp, gameName, gameType);
    }



    void InitAllData(int gameId, Texture gameSp, string gameName, string gameType)
    {
        Debug.Log(string.Format("InitAllData  参数：gameId = {0}， gameSp = {1}， gameName={2}， gameType={3}", gameId, gameSp, gameName, gameType));
        gameIcon.texture = gameSp;
        gameNameTxt.text = gameName;
        gameTypeTxt.text = gameType;

        JsonData jd = SingleGameManager.Instance.GetGameJsonDataByGameId($"Game{gameId}_1Config", gameId);
        // The node is kept after closing: the last game's level buttons go.
        UIUtils.DestroyChildren(levelGroup);

        // Levels are numbered from 1 up to the entry count. For example, a config with 5 entries
        // gives buttons "1" through "5".
        for (int i = 1; i <= jd.Count; i++)
        {
            GameObject go = Instantiate(itemPrefab, levelGroup);
            go.GetComponentInChildren<Text>().text = i.ToString();
            // The number is stored in the object name because the click handler reads it from
            // there. Capturing the loop variable i instead would not work, since a C# for-loop
            // shares one i across iterations and every handler would see the final value.
            go.name = i.ToString();
            go.Get().onClick = (obj) =>
             {
                 // jd.Count is passed as the game's max level.
                 SingleGameRootNode.LoadGame(gameId, int.Parse(obj.name), jd.Count);
             };
        }
    }
}
