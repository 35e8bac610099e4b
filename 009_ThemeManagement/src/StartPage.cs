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
    }

    /// <summary>
    /// The button needs a RawImage on itself and a Text in its children. Their texture and label
    /// are passed on to the level select node.
    /// </summary>
    private void SelectGame(GameObject go,int gameId,string gameType)
    {
        Debug.Log("SelectGame");
        Texture textureTemp = go.GetComponent<RawImage>().texture;
        string nameTemp = go.GetComponentInChildren<Text>().text;
        GameLevelSelectNode.OpenNode(gameId, textureTemp, nameTemp,gameType);
    }
}
