/*
 * Opens and closes the tutorial overlay node and loads a tutorial prefab from the GameTeaching
 * bundle under GameTeachNode, named from the game id and teaching type. The static
 * gameTeachingNode holds the open instance, and Close clears it. CloseGameTeaching reads that
 * field to decide whether to close the node or, when none is open, to settle the current teaching
 * level. In Normal type, a tutorial opened with isOverPlayGame true is not closed by
 * CloseGameTeaching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TornefenNode;

public class GameTeachingNode : Node
{
    public GameTeachingTypeEnum gameTeachingType = GameTeachingTypeEnum.Normal;//教学图片的类型

    public static GameTeachingNode gameTeachingNode=null;
    public GameObject GameTeachNode;

    private bool isOverPlayGame;
    private string teachName = "";

    public override void Open() {
        base.Open();
        StartCoroutine(SetFullScreen());
    }

    IEnumerator SetFullScreen()
    {
        yield return WaitForUtils.WaitForSecond(0.5f);
    }

    public int gameId;
    public static void OpenGameTeaching(int _gameID,bool _isOverPlayGame=false,GameTeachingTypeEnum teachingType= GameTeachingTypeEnum.Normal)
    {
        gameTeachingNode = NodeManager.OpenFloatNode<GameTeachingNode>("UIResources/Node");
        gameTeachingNode.gameId = _gameID;
        gameTeachingNode.isOverPlayGame = _isOverPlayGame;
        gameTeachingNode.gameTeachingType = teachingType;
        gameTeachingNode.LoadGameTeaching(_gameID);
    }
    public static void CloseGameTeaching(bool isFinishTeaching = true)
    {
        if (!gameTeachingNode)
        {
            // No node open: the tutorial is a level under SingleGameRootNode, and ending it settles that level.
            if (SingleGameRootNode.CurrentTeachStep) SingleGameRootNode.CurrentTeachStep.GetComponentInChildren<BaseTeachingStep>(true).GameSettleInfo();
            return;
        }
        // In Normal type the node closes only when isOverPlayGame is false. Any other type closes
        // it.
        if (gameTeachingNode.gameTeachingType==GameTeachingTypeEnum.Normal)
        {
            if (!gameTeachingNode.isOverPlayGame)
            {
                if (gameTeachingNode != null)
                {
                    gameTeachingNode.Close();
                }
            }
        }
        else
        {
            if (gameTeachingNode != null)
            {
                gameTeachingNode.Close();
            }
        }
    }

    private void LoadGameTeaching(int gameID)
    {
        teachName = gameID.ToString();
        // Normal adds nothing to the name, so game 5 gives Game5Teaching. A type named Foo would
        // give GameFoo5Teaching.
        string typePart= gameTeachingType == GameTeachingTypeEnum.Normal?string.Empty: gameTeachingType.ToString();
        string prefabName = string.Format("Game{0}{1}Teaching",typePart,gameID);
        // A copy already loaded under GameTeachNode is kept and nothing new is loaded, so opening
        // twice does not add a second instance.
        if (GameTeachNode.transform.Find(prefabName))
        {
            return;
        }
        else
        {
            GameObject teachingObj=BundleManager.Instance.GetGameObject(prefabName, "GameTeaching");
            if(teachingObj)
            {
                teachingObj.transform.SetParent(GameTeachNode.transform,false);
                // Sibling index 0 puts the tutorial first among GameTeachNode's children, so it
                // renders behind them.
                teachingObj.transform.SetSiblingIndex(0);
            }
        }
    }

    public void LoadGameTeaching(string gameID,bool IsAgain=false)
    {
        string prefabName = "Game" + gameID + "Teaching";
        // IsAgain skips the existing-copy check, so a replay always loads a fresh instance. This
        // overload ignores the teaching type, so the name is always Game{id}Teaching.
        if (GameTeachNode.transform.Find(prefabName)&&!IsAgain)
        {
            return;
        }
        else
        {
            GameObject teachingObj = BundleManager.Instance.GetGameObject(prefabName,"GameTeaching");
            if (teachingObj)
            {
                teachingObj.transform.SetParent(GameTeachNode.transform, false);
                teachingObj.transform.SetSiblingIndex(0);
            }
        }
    }

    public override void Close(bool isActiveClose = true) {
        base.Close(isActiveClose);
        // Clearing the static reference makes any later CloseGameTeaching take the level-settle
        // path.
        gameTeachingNode = null;
    }
}
