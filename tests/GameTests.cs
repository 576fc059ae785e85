// One class, so the tests run one at a time: the engine stand-in is static state.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so saved progress is cleared before each one;
    /// DeleteAll empties both the loaded values and the file.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
    }

    static ShapesManager Shapes() => GameObject.Find("ShapesManager").GetComponent<ShapesManager>();
    static string Board() => string.Join("\n", Host.Board());

    /// <summary>From the title to the level select, then the level's button.</summary>
    static string Open(int level)
    {
        // Seeding with the level number repeats each level's board, which the undo test relies on;
        // Host.Start reloads the title and drops the previous scene.
        Random.InitState(level);
        Host.Start();
        Host.Run("click Play");
        return Host.Run("click Level" + level);
    }

    static string PlayLevel(int level)
    {
        Open(level);
        return Host.Run("click Play");
    }

    /// <summary>
    /// Every right and upper neighbour pair on the 8 by 8 board: 56 across and 56 up, 112 in all.
    /// </summary>
    static IEnumerable<(int, int, int, int)> Pairs() =>
        from x in Enumerable.Range(0, 8)
        from y in Enumerable.Range(0, 8)
        from d in new[] { (1, 0), (0, 1) }
        where x + d.Item1 < 8 && y + d.Item2 < 8
        select (x, y, x + d.Item1, y + d.Item2);

    /// <summary>Taps neighbour pairs, as a player looks for a swap, until one is a move, and
    /// gives that pair; each pair before it lined up nothing and must change nothing.</summary>
    static (int, int, int, int)? TryMove()
    {
        // countOfMoves rises only when a swap removed a line, which is how a move is told apart
        // from a failed pair.
        int moves = Shapes().countOfMoves;
        foreach (var (x, y, x2, y2) in Pairs())
        {
            string board = Board();
            Host.Run($"tap {x} {y}");
            Host.Run($"tap {x2} {y2}");
            if (Shapes().countOfMoves > moves) return (x, y, x2, y2);
            // A pair with no line is swapped back and clears the selection, so the next pair
            // starts fresh and the board text must not change.
            Assert.Equal(moves, Shapes().countOfMoves);
            Assert.Equal(board, Board());
        }
        // Reached when no pair works, as after the level has ended.
        return null;
    }

    static string Move()
    {
        Assert.NotNull(TryMove());
        return Host.Screen();
    }

    static string MoveUntil(string text)
    {
        // Capped at 200 moves, so a text that never comes fails instead of looping.
        for (int i = 0; i < 200; i++)
        {
            string screen = Move();
            if (screen.Contains(text)) return screen;
        }
        throw new Xunit.Sdk.XunitException("never shown: " + text);
    }

    [Fact]
    public void TitlePlayOpensLevelSelect()
    {
        Host.Start();
        Assert.Equal("buttons: Play\n", Host.Screen());
        Assert.StartsWith("buttons: Level1 Level2 ", Host.Run("click Play"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelButtonPreviewsAndSetsTargets()
    {
        // The level select lists only nonzero targets; level 7 asks for 22 ponies and 33 fish.
        Assert.StartsWith("pony: - 22\nfish: - 33\nbuttons: ", Open(7));
        Assert.Equal((22, 33, 0), (Shapes().pony, Shapes().fish, Shapes().monster));
    }

    [Fact]
    public void EveryLevelPreviewMatchesItsTargets()
    {
        for (int level = 1; level <= 25; level++)
        {
            string screen = Open(level);
            ShapesManager s = Shapes();
            var targets = new[] { ("monster: - ", s.monster), ("turtle: - ", s.turtle), ("minion: - ", s.minion),
                ("pony: - ", s.pony), ("fish: - ", s.fish), ("score: ", s.requerScore) };
            string previews = string.Concat(targets.Where(t => t.Item2 != 0).Select(t => t.Item1 + t.Item2 + "\n"));
            // Everything above the button line must be these previews, in the scene's order, and
            // nothing else.
            Assert.Equal(previews, screen.Substring(0, screen.IndexOf("buttons: ")));
        }
    }

    [Fact]
    public void PlayShowsTopPanelAndMusic()
    {
        string screen = PlayLevel(7);
        // After Play the panel shows progress as done/target, followed by the board's top row.
        Assert.StartsWith("pony: 0/22\nfish: 0/33\n7 ", screen);
        Assert.EndsWith("fish\nmusic: playing\n", screen);
    }

    [Fact]
    public void CloseBringsBackFreshLevelSelect()
    {
        Open(7);
        Assert.StartsWith("buttons: Level1 ", Host.Run("click closeButton"));
        Assert.Equal(0, Shapes().pony);
    }

    [Fact]
    public void MatchingSwapCountsHeadsAndMoves()
    {
        PlayLevel(18);
        Assert.Contains("count: 1/43\n", Move());
        Assert.Matches("turtle: [1-9][0-9]*/50\n", MoveUntil("count: 30/43"));
        Assert.Matches("minion: [1-9][0-9]*/48\n", Host.Screen());
    }

    [Fact]
    public void SwapWithoutLineIsUndoneAndFarPressSelectsAnew()
    {
        PlayLevel(6);
        var (x, y, x2, y2) = TryMove().Value;
        PlayLevel(6);
        // The same board: after a press far from both, the pair's first press selects anew.
        Host.Run($"tap {(x + 4) % 8} {y}");
        // The far tap was four columns away, for example column 2 when x is 6, so it neighboured
        // neither head; this press replaces that selection instead of swapping.
        Host.Run($"tap {x} {y}");
        Host.Run($"tap {x2} {y2}");
        Assert.Equal(1, Shapes().countOfMoves);
    }

    [Fact]
    public void WinSavesNextLevelOnlyFromTheHighest()
    {
        PlayLevel(1);
        string screen = Move();
        Assert.Contains($"RequiedScore: {Shapes().score}/10000\n", screen);
        screen = MoveUntil("title: Level complete");
        // Five or more digits means at least the 10000 the level asks, and each removed head adds
        // 200.
        Assert.Matches("^title: Level complete\nscoreCaption: your score\nscore: [1-9][0-9]{4,}\n", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));

        Host.Run("click Menu");
        Host.Run("click Level1");
        Host.Run("click Play");
        MoveUntil("title: Level complete");
        // Winning level 1 again leaves the saved next level at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void LastMoveWithoutTargetsLoses()
    {
        PlayLevel(18);
        // Level 18 allows 43 moves, so 42 moves leave one.
        for (int i = 0; i < 42; i++) Move();
        Assert.Contains("count: 42/43\n", Host.Screen());
        string screen = Move();
        // The losing screen goes from the title straight to the board, with no panel or score
        // lines.
        Assert.StartsWith("caption: moves\ncount: 43/43\ntitle: Game Over\n7 ", screen);
    }

    [Fact]
    public void TimeRunningOutLosesAndEndsTheBoard()
    {
        Assert.Contains("caption: time left\ncount: 60\n", PlayLevel(21));
        // wait 10 runs 320 frames of 1/32 second, taking the clock from 60 to exactly 50.
        Assert.Contains("count: 50\n", Host.Run("wait 10"));
        Assert.StartsWith("caption: time left\ncount: 0\ntitle: Game Over\n7 ", Host.Run("wait 50"));
        // Once the window is shown every press returns early, so no pair makes a move.
        Assert.Null(TryMove());
    }

    [Fact]
    public void WinBeforeTimeRunsOutStaysAWin()
    {
        PlayLevel(21);
        string won = MoveUntil("title: Level complete");
        // The Timer stops once the Win window is shown, so waiting leaves the screen as it was.
        Assert.Equal(won, Host.Run("wait 60"));
    }
}
