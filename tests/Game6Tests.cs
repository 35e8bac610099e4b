/*
 * Plays game 6 through MiniGame and checks the running sum, the target and the shared model. Deal
 * waits until input is open and the deal is live. Dealt keeps the node's order, so the first
 * formTargetCount cells are the target's parts and Solve just taps them. Overshoot taps the
 * biggest numbers first, skipping any tap that would hit the target exactly, until one wrong is
 * counted. The tests check whether a wrong keeps the same puzzle or deals a new one, and run one
 * seeded deal on a worker task under a time limit.
 */
using System.Linq;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Game 6 (make the sum) started from App: tap numbers that add up to the target.</summary>
public class Game6Tests
{
    /// <summary>
    /// Casts the shared current game, so it is only valid after Start has loaded game 6.
    /// </summary>
    static Game6Node Node => (Game6Node)MiniGame.Game;

    /// <summary>The target's parts (first) and the decoys, as dealt.</summary>
    static Game6Item[] Dealt => Node.currentTargetItems.ToArray();

    /// <summary>
    /// How many of the dealt cells are the target's parts.
    /// </summary>
    static int Parts => Node.game6DataModel.currentConfig.formTargetCount;

    /// <summary>
    /// Dealt[0] uses Unity's bool conversion, which is false for a destroyed cell, so this waits
    /// until the old puzzle is gone and a live deal is up.
    /// </summary>
    static void Deal() => Assert.True(Engine.RunUntil(() => Node.isPlaying && Dealt.Length > 0 && Dealt[0], 3));

    static void Tap(Game6Item cell)
    {
        PointerInput.Click(cell.gameObject);
        Engine.Frame();
    }

    /// <summary>Taps the biggest numbers first, never making the target exactly, till the sum passes it.</summary>
    static void Overshoot()
    {
        int wrongs = MiniGame.Model.allWrongCount;
        // ToArray fixes the order before tapping. The wrong-count check stops the taps once the
        // sum passes the target, and skipping exact hits keeps it from scoring instead.
        foreach (var cell in Dealt.OrderByDescending(c => c.num).ToArray())
            if (MiniGame.Model.allWrongCount == wrongs && Node.numberSum + cell.num != Node.currentTargetNum) Tap(cell);
        // Target 8 with 6, 5, 3 and 2: 6 is tapped (sum 6), then 5 (sum 11) passes 8 and counts
        // the wrong, and 3 and 2 are never tapped.
        Assert.Equal(wrongs + 1, MiniGame.Model.allWrongCount);
    }

    static void Solve()
    {
        foreach (var cell in Dealt.Take(Parts)) Tap(cell);
        // One second lets the right answer play out before the next Deal or the settle check.
        Engine.RunSeconds(1);
    }

    [Fact]
    public void Level1FromApp_NumbersAddUp_TheTargetScoresAndDealsAnew_OvershootCountsWrongAndResets_Settle()
    {
        var game = MiniGame.Start(6, 1);
        Deal();
        int target = Node.currentTargetNum;
        Assert.Equal(target.ToString(), Node.targetNumTxt.text);
        Assert.InRange(target, 6, 10);
        var parts = Dealt.Take(2).Select(c => c.num).ToArray();
        var decoys = Dealt.Skip(2).Select(c => c.num).ToArray();
        Assert.Equal(target, parts.Sum());
        // Four distinct numbers: the two parts differ from each other and from both decoys.
        Assert.Equal(4, parts.Concat(decoys).Distinct().Count());
        Assert.All(decoys, d => Assert.InRange(d, 1, target - 1));
        // Only the four dealt cells of the nine grid cells show an item.
        Assert.Equal(4, Node.mapManager.gridGroup.GetComponentsInChildren<Game6Item>().Count(c => c.Item.activeSelf));   // of 3x3

        Tap(Dealt[0]);
        Assert.Equal(parts[0], Node.numberSum);
        Assert.False(Dealt[0].GetComponent<UnityEngine.UI.Button>().interactable);
        Tap(Dealt[0]);                                                  // taken once
        Assert.Equal(parts[0], Node.numberSum);
        var first = Dealt[0];
        Tap(Dealt[1]);
        Engine.RunSeconds(1);
        Assert.Equal(10, MiniGame.Model.currentScore);
        Deal();
        // The first cell was destroyed, so the solved puzzle was replaced rather than reused.
        Assert.False(first);                                            // a new puzzle
        Assert.Null(game.Settle);

        target = Node.currentTargetNum;
        var cells = Dealt;
        Overshoot();                                                    // IsRefresh 0: same puzzle, taps undone
        // The sum goes back to 0 and the score drops from 10 to 5.
        Assert.Equal((0, 5), (Node.numberSum, MiniGame.Model.currentScore));
        Engine.RunSeconds(1);
        Assert.Equal(target, Node.currentTargetNum);
        // The same cell objects in the same order show that the puzzle was kept.
        Assert.Equal(cells, Dealt);
        Assert.All(cells, c => Assert.True(c.GetComponent<UnityEngine.UI.Button>().interactable));

        Solve();                                                        // target 2
        game.AssertSettled(6, 1, 2, 1, 4, 3);
    }

    [Fact]
    public void Level2_TheSecondRoundPlaysAndEnds_ItsOvershootDealsAnew()
    {
        var game = MiniGame.Start(6, 2);
        Deal();
        Solve();
        Deal();
        Solve();
        Deal();
        Assert.Equal(1, MiniGame.Model.currentRoundIndex);
        Assert.Equal(4, Dealt.Length);                                   // 3 parts and a decoy
        var cells = Dealt;
        Overshoot();                                                     // IsRefresh 1
        Deal();
        // Every old cell is destroyed, so this overshoot dealt a new puzzle.
        Assert.All(cells, c => Assert.False(c));
        Solve();                                                         // target 1
        Assert.Equal((3, 1), ((int)JsonMapper.ToObject(game.Settle)["rightcount"], (int)JsonMapper.ToObject(game.Settle)["wrongcount"]));
    }

    [Fact]
    public void Level3_SevenInThreeParts_AFirstPartThatLeavesNoSplit_DealsDistinctPartsAnyway()
    {
        // With seed 43 the first draw takes 3 of 7, and 4 is no sum of two distinct parts other than 3.
        var run = Task.Run(() =>
        {
            // Seed 43 steers the first draw into the case described in the comment above.
            var game = MiniGame.Start(6, 3, 43);
            Deal();
            var parts = Dealt.Take(3).Select(c => c.num).ToArray();
            // 1 + 2 + 4 is the only way to make 7 from three distinct numbers of 1 to 6.
            Assert.Equal((7, 7, 3), (Node.currentTargetNum, parts.Sum(), parts.Distinct().Count()));
            Assert.All(parts, p => Assert.InRange(p, 1, 6));
            Solve();
            Assert.Equal(1, (int)JsonMapper.ToObject(game.Settle)["rightcount"]);
        });
        // Wait returns false after 30 s if the deal never finishes, so a hang fails the test
        // instead of blocking the run.
        Assert.True(run.Wait(System.TimeSpan.FromSeconds(30)), "the deal froze");
    }
}
