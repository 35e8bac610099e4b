/*
 * Wires the start page's game buttons so that each click opens the level selection for its game.
 * Each click passes the game id, a type label, and the button's own picture and caption.
 */
using UnityEngine.UI;
using UnityEngine;

public class StartPage : TornefenPage.Page
{
    public GameObject btnGame3;
    public GameObject btnGame36;
    public GameObject btnGame17;
    public GameObject btnGame7;
    public GameObject btnGame1;
    public GameObject btnGame22;

    private void Start()
    {
        // The buttons keep the games' old numbers: 3, 36 and 17 are games 2, 11 and 6.
        btnGame3.Get().onClick = go => SelectGame(go, 2, "分类");
        btnGame36.Get().onClick = go => SelectGame(go, 11, "专注");
        btnGame17.Get().onClick = go => SelectGame(go, 6, "计算");
        btnGame7.Get().onClick = go => SelectGame(go, 7, "推理");
        btnGame1.Get().onClick = go => SelectGame(go, 1, "观察");
        btnGame22.Get().onClick = go => SelectGame(go, 22, "记忆");
    }

    private void SelectGame(GameObject go,int gameId,string gameType)
    {
        Debug.Log("SelectGame");
        // The button needs a RawImage; GetComponentInChildren takes the first Text found on the
        // button itself or its children.
        Texture textureTemp = go.GetComponent<RawImage>().texture;
        string nameTemp = go.GetComponentInChildren<Text>().text;
        GameLevelSelectNode.OpenNode(gameId, textureTemp, nameTemp,gameType);
    }
}
