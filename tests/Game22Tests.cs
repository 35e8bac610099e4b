using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Game 22 (bunny path) started from App. The board (Game22MapDataConfig) is
/// S . G / B B . / . . . : the top row is safe, the middle row holds both bombs.</summary>
public class Game22Tests
{
    static Game22Node Node => (Game22Node)MiniGame.Game;

    static Game22Item Cell(int row, int column) => Node.map.gridGroup.transform.GetChild(row * 3 + column).GetComponent<Game22Item>();

    static readonly (int, int)[] Safe = { (0, 0), (0, 1), (0, 2) };
    static readonly (int, int)[] ThroughBombs = { (0, 0), (1, 0), (1, 1), (1, 2), (0, 2) };

    /// <summary>Presses the first cell, moves the pressed pointer over the others (what a drag makes the event
    /// system send) and releases on the last.</summary>
    static void Draw((int r, int c)[] path)
    {
        PointerInput.Down(Cell(path[0].r, path[0].c).gameObject);
        foreach (var (r, c) in path.Skip(1))
            ExecuteEvents.Execute(Cell(r, c).gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
        PointerInput.Up(Cell(path[^1].r, path[^1].c).gameObject);
        Engine.Frame();
    }

    static bool Turned(float x, float y, float z) => Mathf.Abs(Quaternion.Dot(Quaternion.Euler(x, y, z), Node.map.transform.localRotation)) > 0.9999f;

    static void WaitForInput() => Assert.True(Engine.RunUntil(() => Node.isPlaying, 8));

    [Fact]
    public void Level1FromApp_BombsShowThenHide_ABombPathRefreshes_ASafePathScoresAndShakes_Settle()
    {
        var game = MiniGame.Start(22, 1);
        Assert.True(Engine.RunUntil(() => Cell(1, 0).bomb.activeSelf, 2));     // observing: bombs face up
        Assert.True(Cell(1, 1).bomb.activeSelf);
        PointerInput.Down(Cell(0, 0).gameObject);                              // no path while the bombs show
        Assert.Null(Node.lastSelectItem);
        PointerInput.Up(Cell(0, 0).gameObject);
        WaitForInput();
        Assert.True(Engine.FindPath("Canvas/SingleGameRootNode/GameCommonPnl/BtnSoundOpen").activeSelf);   // the help voice has played
        Assert.False(Cell(1, 0).bomb.activeSelf);
        Assert.True(Cell(0, 0).target.activeSelf);
        Assert.True(Cell(0, 2).End.activeSelf);

        Draw(ThroughBombs);                                                    // IsRefresh, no failure: a new board, no wrong
        Assert.True(Cell(1, 0).wrong.activeSelf && Cell(1, 1).wrong.activeSelf);
        Assert.True(Engine.RunUntil(() => !Node.isPlaying && Node.map.transform.localPosition.x > 1000, 3));
        WaitForInput();
        Assert.Equal(0, MiniGame.Model.allWrongCount);
        Assert.False(Cell(1, 0).wrong.activeSelf);

        var lightScreen = Engine.FindPath("Canvas/SingleGameRootNode/LightScreen");
        Draw(Safe);
        Assert.True(Cell(0, 2).resulRight.activeSelf);
        Assert.True(Engine.RunUntil(() => lightScreen.activeSelf, 2));         // RuntimeTool.ShakeScreen: a white flash
        Assert.Equal(Color.white, lightScreen.GetComponent<UnityEngine.UI.Image>().color);
        Assert.Null(PageManager.Instance.currentPage.GetComponent<CommonAnimation>());          // a flash only: no shake
        Engine.RunSeconds(0.2f);
        Assert.False(lightScreen.activeSelf);

        Assert.True(Engine.RunUntil(() => game.Settle != null, 5));
        game.AssertSettled(22, 1, 1, 0, 3, 3);
    }

    [Fact]
    public void Level2_TheBoardFlipsInTheRoundsOrder_ABombPathCountsOneWrongAndResetsTheBoard()
    {
        var game = MiniGame.Start(22, 2);
        Assert.True(Engine.RunUntil(() => Node.map.transform.localEulerAngles != Vector3.zero, 5));
        Engine.RunSeconds(0.6f);                                               // FlipMode "3,1": clockwise first
        Assert.True(Turned(0, 0, -90));
        Assert.False(Node.isPlaying);
        WaitForInput();                                                        // then the horizontal flip opens input
        Assert.True(Turned(0, 180, -90));

        Draw(ThroughBombs);                                                    // IsRefresh 0: one wrong, same board again
        Assert.True(Engine.RunUntil(() => MiniGame.Model.allWrongCount == 1, 2));
        WaitForInput();
        Assert.Equal(0, MiniGame.Model.currentRoundIndex);
        Draw(Safe);
        Assert.True(Engine.RunUntil(() => MiniGame.Model.currentRoundIndex == 1, 5));
        WaitForInput();
        Assert.Equal(Vector3.zero, Node.map.transform.localEulerAngles);     // round 3 does not flip
        Draw(Safe);

        Assert.True(Engine.RunUntil(() => game.Settle != null, 5));
        var json = JsonMapper.ToObject(game.Settle);
        Assert.Equal((2, 1), ((int)json["rightcount"], (int)json["wrongcount"]));
    }

    [Fact]
    public void Level3WithFailureOn_ABombPathCostsPerBomb_MoreWrongsThanAllowedEndTheGame()
    {
        var game = MiniGame.Start(22, 3);
        WaitForInput();
        Draw(Safe);
        Assert.True(Engine.RunUntil(() => MiniGame.Model.currentRoundIndex == 1, 5));
        Assert.Equal(10, MiniGame.Model.currentScore);
        WaitForInput();
        Draw(ThroughBombs);
        Assert.True(Engine.RunUntil(() => MiniGame.Model.allWrongCount == 1, 2));
        Assert.Equal(0, MiniGame.Model.currentScore);                         // 2 bombs x 5
        WaitForInput();                                                        // ErrorTimes 1 not passed yet: the board resets
        Assert.Null(game.Settle);
        Draw(ThroughBombs);

        Assert.True(Engine.RunUntil(() => game.Settle != null, 5));
        var json = JsonMapper.ToObject(game.Settle);
        Assert.Equal((1, 2), ((int)json["rightcount"], (int)json["wrongcount"]));
        Assert.Equal((int)(double)json["timer"], MiniGame.Model.currentScore); // the time left, no errors left
        Assert.Equal(2, (int)json["starcount"]);
    }
}
