/*
 * Shows the result screen after a level. OpenSettle opens the node and fills in the elapsed time,
 * star flags from the correct ratio, and whether a next level exists. The retry and next buttons
 * reload the game at the same or following level through SingleGameRootNode, then close this node
 * with isActiveClose false so the game scene stays. A close with isActiveClose true also shuts the
 * game and level-select nodes and quits the game scene.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using TornefenNode;

public class GameSettleNode : Node {
    public GameObject btnReset;
    public GameObject btnNext;
    public Text timeTxt;
    public Transform starParent;

    private int gameId;
    private int currentLevel;
    private int maxLevel;
    private float time;

    public static void OpenSettle(int gameId, int level, float time,float right, int maxLevel) {
        Debug.Log("OpenSettle 参数：gameId="+gameId+"， level="+level+"， time="+time+"， right="+right+"， maxLevel"+ maxLevel);
        GameSettleNode node = NodeManager.OpenNode<GameSettleNode>(true,false,true, "UIResources/Node");
        node.InitAllData(gameId, level,time, right,maxLevel);
    }

    public override void Init() {
        base.Init();
        Debug.Log("override Init");
        UGUIEventListener.Get(btnReset).onClick = (GameObject go) => {
            PlayGame(gameId,currentLevel);
        };

        UGUIEventListener.Get(btnNext).onClick = (GameObject go) => {
            // The pre-increment advances the field itself, so level 2 loads level 3.
            PlayGame(gameId, ++currentLevel);
        };
    }

    private void InitAllData(int gameId,int level, float time, float rightRatio,int maxLevel) {
        Debug.Log("InitAllData  参数：gameId=" + gameId + "， level=" + level + "， time=" + time + "， rightRatio=" + rightRatio + "， maxLevel" + maxLevel);

        currentLevel = level;
        this.gameId = gameId;
        this.time = time;
        this.maxLevel = maxLevel;
        timeTxt.text = time+"s";
        // Next is enabled while level + 1 ≤ maxLevel. With level 3 and maxLevel 3 it is disabled.
        btnNext.GetComponent<Button>().interactable = (level + 1 <= maxLevel);
        // Star children 1 and 2 are set from the ratio: 0.6 sets child 1 only, 1.0 sets both.
        // Child 0 is not touched here.
        starParent.GetChild(1).GetComponent<RadioButton>().isTrue = (rightRatio > 0.5f);
        starParent.GetChild(2).GetComponent<RadioButton>().isTrue = (rightRatio == 1);
    }

    private void PlayGame(int gameId,int level) {
        Debug.Log("PlayGame  参数：gameId = " + gameId + "， level = " + level);
        SingleGameRootNode.LoadGame(gameId, level, maxLevel);
        Close(false);
    }

    public override void Close(bool isActiveClose = true) {
        base.Close(isActiveClose);
        Debug.Log("override Close 参数：isActiveClose="+ isActiveClose);
        if (isActiveClose) {
            NodeManager.CloseNode<SingleGameRootNode>();
            NodeManager.CloseNode<GameLevelSelectNode>();
            LorviVioManager.Instance.QuitGameScene();
        }
    }
}
