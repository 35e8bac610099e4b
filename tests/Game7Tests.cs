using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Game 7 (animal sudoku) started from App: fill the empty cells so that each row, column and region
/// holds 1..N.</summary>
public class Game7Tests
{
    static Game7Node Node => (Game7Node)MiniGame.Game;

    static int N => Node.gamePnl.palaceNum;

    static List<Game7Item> Cells => Node.gamePnl.items.Take(N * N).ToList();

    static void WaitForBoard() => Assert.True(Engine.RunUntil(() => Node.gamePnl.IsPlay && Node.gamePnl.isStart, 3));

    /// <summary>The solution is a sudoku: every row, column and region (N connected cells) holds 1..N once.</summary>
    static void AssertSudoku()
    {
        var units = Cells.GroupBy(c => c.row).Concat(Cells.GroupBy(c => 100 + c.column)).Concat(Cells.GroupBy(c => 200 + c.groupIndex));
        Assert.Equal(3 * N, units.Count());
        Assert.All(units, u => Assert.Equal(Enumerable.Range(1, N), u.Select(c => c.answerNum).OrderBy(v => v)));
        foreach (var region in Cells.GroupBy(c => c.groupIndex))
        {
            var reached = new HashSet<Game7Item> { region.First() };
            for (int i = 0; i < N; i++)
                reached.UnionWith(region.Where(c => reached.Any(r => System.Math.Abs(r.row - c.row) + System.Math.Abs(r.column - c.column) == 1)));
            Assert.Equal(N, reached.Count);
        }
    }

    /// <summary>A number into a cell: tap the cell then the number, or drag the number onto the cell.</summary>
    static void Put(Game7Item cell, int number, bool drag = false)
    {
        var tile = Node.numsTf.GetChild(number - 1).gameObject;
        if (drag) PointerInput.Drag(tile, cell.FixedImg.gameObject);
        else
        {
            PointerInput.Click(cell.gameObject);
            PointerInput.Click(tile);
        }
        Engine.Frame();
    }

    static void Solve()
    {
        bool drag = false;
        foreach (var cell in Cells.Where(c => c.inputNum == 0)) Put(cell, cell.answerNum, drag = !drag);
    }

    [Fact]
    public void Level1FromApp_AValidBoardWithItsGivens_TapAndDragIn_ClashesMarked_ClearByTapOrDragOut_Settle()
    {
        var game = MiniGame.Start(7, 1);
        WaitForBoard();
        Assert.Equal(4, N);
        AssertSudoku();
        Assert.All(Cells, c => Assert.Equal(c.row / 2 * 2 + c.column / 2, c.groupIndex));   // 2x2 blocks
        var givens = Cells.Where(c => c.isInnate).ToList();
        Assert.Equal(12, givens.Count);
        Assert.All(givens, c => Assert.Equal("Game7Animal" + c.answerNum, c.HeadImg.sprite.name));
        Assert.Equal(4, Enumerable.Range(0, 6).Count(i => Node.numsTf.GetChild(i).gameObject.activeSelf));

        var empty = Cells.First(c => !c.isInnate);
        var given = givens.First(c => c.row == empty.row);
        Put(empty, given.answerNum);                                  // clashes with its row's given
        Assert.True(empty.WrongImg.gameObject.activeSelf);
        Assert.False(given.WrongImg.gameObject.activeSelf);           // givens are never marked
        Assert.Equal(13, Node.inputCount);
        PointerInput.Click(empty.WrongImg.gameObject);                // the mark is also its delete button
        Assert.Equal((0, 12), (empty.inputNum, Node.inputCount));

        Put(empty, empty.answerNum, drag: true);
        Assert.Equal(empty.answerNum, empty.inputNum);
        Assert.False(empty.WrongImg.gameObject.activeSelf);
        PointerInput.Drag(empty.gameObject, Node.numsTf.gameObject);  // dragged out
        Assert.Equal((0, 12, 0), (empty.inputNum, Node.inputCount, Node.RightCount));
        Put(empty, empty.answerNum);
        Assert.Equal(1, Node.RightCount);
        PointerInput.Click(empty.HeadImg.gameObject);                 // a tap on a filled cell shows its delete mark
        PointerInput.Click(empty.WrongImg.gameObject);
        Assert.Equal((0, 12, 0), (empty.inputNum, Node.inputCount, Node.RightCount));

        var other = Cells.Last(c => !c.isInnate);
        Put(other, other.answerNum % 4 + 1);                          // wrong, but no clash shows until one does
        Put(other, other.answerNum);                                  // overwritten
        Assert.Equal(13, Node.inputCount);
        Solve();
        game.AssertSettled(7, 1, 1, 0, 3, 3);
    }

    [Fact]
    public void Level2_RowRegionsThenRandomRegions_BothRoundsEnd_StarsByTime()
    {
        var game = MiniGame.Start(7, 2, 2);
        WaitForBoard();
        Assert.Equal(3, N);
        AssertSudoku();
        Assert.All(Cells, c => Assert.Equal(c.row, c.groupIndex));      // 3: whole rows
        Assert.Equal(6, Cells.Count(c => c.isInnate));
        Solve();
        Assert.True(Engine.RunUntil(() => MiniGame.Model.currentRoundIndex == 1, 2));
        WaitForBoard();
        Assert.Equal(4, N);
        AssertSudoku();                                                 // IsGroup 1: random connected regions
        Assert.Contains(Cells, c => c.row / 2 * 2 + c.column / 2 != c.groupIndex);
        Assert.Equal(13, Cells.Count(c => c.isInnate));
        Solve();
        Assert.Equal(3, Node.RightCount);                               // cells solved in round 1 count again
        var json = JsonMapper.ToObject(game.Settle);
        Assert.Equal(2, (int)json["rightcount"]);
        Assert.InRange((double)json["timer"], 1, 60);
        Assert.Equal(2, (int)json["starcount"]);                        // over Star1Time 1, under Star2Time 60
    }

    [Fact]
    public void Level3_SixBySix_TwoByThreeBlocks_WithItsGivens_StarsByTimeSpent()
    {
        var game = MiniGame.Start(7, 3, 9);
        WaitForBoard();
        Assert.Equal(6, N);
        AssertSudoku();
        Assert.All(Cells, c => Assert.Equal(c.row / 2 * 2 + c.column / 3, c.groupIndex));
        Assert.Equal(18, Cells.Count(c => c.isInnate));                 // this seed showed 20 when the 6x6 pairing was off
        Solve();
        Assert.Equal(3, (int)JsonMapper.ToObject(game.Settle)["starcount"]);  // solved at once
    }

    [Fact]
    public void SixBySixThenFourByFour_TheLeftoverCellsStayOut_TheRoundEnds()
    {
        var game = MiniGame.Start(7, 3, 5);
        var config = MiniGame.Model.gameConfig;                         // the level's rounds: 4 (6x6), then a 4x4
        config.allTypeRoundConfigs[GameMode.GAME_MODE_FREE].Add(JsonMapper.ToObject("{\"RoundId\": \"5\", \"PalaceCount\": \"4\", \"KnownCount\": \"6\", \"IsGroup\": \"0\"}"));
        config.commonConfig.allRoundByLevel.Add("5");
        config.commonConfig.allRoundNum = 2;
        WaitForBoard();
        Solve();
        Assert.True(Engine.RunUntil(() => MiniGame.Model.currentRoundIndex == 1, 2));
        WaitForBoard();
        Assert.Equal((4, 36), (N, Node.gamePnl.items.Count));
        Assert.Equal(Cells.Count(c => c.isInnate), Node.inputCount);     // only the board's cells were hidden
        Solve();
        Assert.Equal(2, (int)JsonMapper.ToObject(game.Settle)["rightcount"]);
    }
}
