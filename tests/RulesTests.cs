/*
 * Checks the puzzle rules through Play: when a path counts as complete, that each level from 2 to
 * 8 can be solved on its cube, that progress never drops, how the level list fills its last row,
 * and that mistakes change nothing.
 */
using System.Linq;
using ScrollerGame;
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void PathIsCompleteOnlyWhenItsOwnColourJoinsTheEndsAcrossFaces()
    {
        using (var play = Play.Launched(2))
        {
            play.Open(3);
            // Level 3's first path runs d1, c7, c8, c5, c6; after the first five taps and c5, its
            // indicator stays redInactive until c6 is tapped again.
            Assert.Equal(new[] { "d1", "c7", "c8", "c5", "c6" }, Play.Route(GameLoop.Instance.path[0]));
            play.Do("tap e6", "tap c6", "tap d1", "tap c7", "tap c8");
            Assert.DoesNotContain("runComplete", play.Do("tap c5"));
            Assert.Equal("redInactive", GameMenu.Instance.evenImageArr[0].sprite.name);
            Assert.Contains("runComplete", play.Do("tap c6"));
            Assert.Equal("redActive", GameMenu.Instance.evenImageArr[0].sprite.name);
            play.Do("tap c8");
            Assert.Equal("redInactive", GameMenu.Instance.evenImageArr[0].sprite.name);
        }
    }

    [Fact]
    public void EveryLevelCanBeSolvedOnTheCubeOfItsSize()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            for (int level = 2; level <= 8; level++)
            {
                // Levels 2 to 4 use a cube with 10 entries in a, levels 5 and 6 use 17, and levels
                // 7 and 8 use 26; for level 6, the test level < 7 gives 17.
                Assert.Equal(level < 5 ? 10 : level < 7 ? 17 : 26, GameLoop.Instance.cube.a.Length);
                play.Solve();
                play.Do("wait 4");
            }
            Assert.Contains("ThanksMenu", play.Screen);
            Assert.Equal(7, PlayerPrefs.GetInt("nowLevel"));
        }
    }

    [Fact]
    public void ProgressIsOnlyRaised()
    {
        using (var play = Play.Launched(5))
        {
            play.Open(2);
            play.Solve();
            play.Do("wait 3");
            Assert.Equal(3, Level.Instance.level);
            // Replaying level 2 from Launched(5) leaves nowLevel at 5.
            Assert.Equal(5, PlayerPrefs.GetInt("nowLevel"));
        }
    }

    [Fact]
    public void LevelListHalfFillsTheLastRowForAnOddCount()
    {
        using (var play = Play.Launched(7))
        {
            play.Do("click Menu", "click Levels");
            CellViewRow last = Play.Rows().Last();
            // The last row's second slot is shown without its column image, while the first slot
            // keeps its own.
            Assert.True(last.appListUIRow2.gameObject.activeSelf);
            Assert.False(last.appListUIRow2.columnImage.gameObject.activeSelf);
            Assert.True(last.appListUIRow1.columnImage.gameObject.activeSelf);
            // With lastLevel set to 7 and the list reloaded from 0 there are still four rows,
            // since seven levels fill four rows of two, and the unused second slot is hidden.
            Level.Instance.lastLevel = 7;
            MultipleCell.Instance.LoadData(0);
            Engine.Frame();
            last = Play.Rows().Last();
            Assert.Equal(4, Play.Rows().Count);
            Assert.False(last.appListUIRow2.gameObject.activeSelf);
            Assert.False(last.appListUIRow1.columnImage.gameObject.activeSelf);
        }
    }

    [Fact]
    public void HarmlessMistakesChangeNothing()
    {
        using (var play = Play.Launched(7))
        {
            play.Open(8);
            // Tapping the second cell of the route, which is not an end, makes no sound and paints
            // nothing.
            Assert.DoesNotContain("sound:", play.Do("tap " + Play.Route(GameLoop.Instance.path[0])[1]));
            Assert.Equal("", Play.Cell(Play.Route(GameLoop.Instance.path[0])[1]).downColor);
            // An unknown sound name must not throw.
            Sound.Instance.playSound("noSuchSound");
            play.Do("click Next");
            Assert.Equal(8, Level.Instance.level);
            Assert.Contains("ThanksMenu", play.Screen);
        }
    }
}
