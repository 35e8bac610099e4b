using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Game 2 (which side holds it) started from App: press the side whose tiles hold the centre item.</summary>
public class Game2Tests
{
    static Game2Node Node => (Game2Node)MiniGame.Game;

    static Game2Item Center => Node.centerItemGroup.GetChild(Node.centerItemGroup.childCount - 1).GetComponent<Game2Item>();

    static Game2Item[] Side(bool left) => (left ? Node.leftGroup : Node.rightGroup).GetComponentsInChildren<Game2Item>();

    static bool LeftHolds => Side(true).Any(t => t.model.Equals(Center.model));

    /// <summary>Presses a side once no swap is under way, and lets the answer's animation play.</summary>
    static void Press(bool left)
    {
        Assert.True(Engine.RunUntil(() => !Node.exchangeStatu, 2));
        PointerInput.Click(left ? Node.btnLeft : Node.btnRight);
        Engine.RunSeconds(0.5f);
    }

    [Fact]
    public void Level1FromApp_TheHoldingSideScores_TheOtherCountsWrong_TilesSwapOnTheTimer_Settle()
    {
        var game = MiniGame.Start(2, 1);
        Assert.Equal((1, 2), (Side(true).Length, Side(false).Length));  // 3 items: Count / 2 on the left
        Press(!LeftHolds);
        Assert.Equal((1, 0), (MiniGame.Model.allWrongCount, MiniGame.Model.currentScore));

        var center = Center.transform;
        var target = Side(LeftHolds).Single(t => t.model.Equals(Center.model)).transform;
        float far = (center.position - target.position).magnitude;
        PointerInput.Click(LeftHolds ? Node.btnLeft : Node.btnRight);
        Assert.True(Engine.RunUntil(() => (center.position - target.position).magnitude < far / 5, 1));   // it flies to its match
        Engine.RunSeconds(0.5f);
        Assert.Equal((1, 10), (MiniGame.Model.allRightCount, MiniGame.Model.currentScore));

        var leftTile = Side(true)[0];
        Assert.True(Engine.RunUntil(() => Node.exchangeStatu, 4));               // every 3 s
        PointerInput.Click(LeftHolds ? Node.btnLeft : Node.btnRight);            // a press during a swap is not taken
        Assert.True(Engine.RunUntil(() => !Node.exchangeStatu, 2));
        Assert.Same(Node.rightGroup, leftTile.transform.parent);
        Assert.Equal(2, Node.game2Timer.timer.allLength);                        // 3 less 2, held at the floor 2
        Assert.Equal(1, MiniGame.Model.allRightCount);

        Press(LeftHolds);                                                        // the buttons answer again
        Assert.Null(game.Settle);
        Press(LeftHolds);                                                        // target 3
        game.AssertSettled(2, 1, 3, 1, 4, 3);
    }

    [Fact]
    public void Level2_ColourCounts_TwoRoundsFromTheTables()
    {
        var game = MiniGame.Start(2, 2, 3);
        Assert.Equal((2, 2), (Side(true).Length, Side(false).Length));  // round 2: 2 shapes x 2 colours
        var center = Center.model;
        var other = Side(!LeftHolds).Single(t => t.model.texture == center.texture);
        Assert.NotEqual(center.color, other.model.color);
        Press(!LeftHolds);                                              // the same shape in another colour
        Assert.Equal(1, MiniGame.Model.allWrongCount);
        Press(LeftHolds);
        Press(LeftHolds);
        Assert.True(Engine.RunUntil(() => MiniGame.Model.currentRoundIndex == 1, 1));
        Assert.Equal(3, Side(true).Length + Side(false).Length);       // round 1's table
        for (int i = 0; i < 3; i++) Press(LeftHolds);
        Assert.Equal(5, (int)JsonMapper.ToObject(game.Settle)["rightcount"]);
    }

    [Fact]
    public void Level3WithFailureOn_WrongsNeverEndTheRound_StarsByScore()
    {
        var game = MiniGame.Start(2, 3);
        for (int i = 0; i < 3; i++) Press(!LeftHolds);                 // past ErrorTimes 2
        Assert.Null(game.Settle);
        Press(LeftHolds);
        Press(LeftHolds);
        var json = JsonMapper.ToObject(game.Settle);
        Assert.Equal(3, (int)json["wrongcount"]);
        Assert.Equal(20 + (int)(double)json["timer"], MiniGame.Model.currentScore);  // 20, no errors left, time left x 1
        Assert.Equal(2, (int)json["starcount"]);                                     // 30 to 49
    }
}
