/*
 * Provides the in-game menu, whose two buttons are wired in Init. Reset asks SingleGameManager to
 * restart the current level and then closes the menu. Exit closes the menu and the game root node,
 * then hands off to LorviVioManager.QuitGameScene.
 */
using StarkSDKSpace;
using TipManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using TornefenNode;

public class GameMenuNode : Node
{
    public GameObject btnReset;
    public GameObject btnExitGame;

    public override void Init()
    {
        base.Init();
        Debug.Log("override -> Init");
        btnReset.Get().onClick = (obj) =>
        {
            SingleGameManager.Instance.GameReset();
            Close(true);
        };

        btnExitGame.Get().onClick = (obj) =>
        {
            Close(true);  // 关闭此节点
            NodeManager.CloseNode<SingleGameRootNode>(true);   // 关闭游戏节点
            
            // 进行退出游戏的逻辑，原生网页做了转换，看返回菜单之后进行什么样的操作
            LorviVioManager.Instance.QuitGameScene();

        };



    }


}
