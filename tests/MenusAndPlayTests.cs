/*
 * Walks through menus and play with Play scripts: the first-launch intro video, the main menu's
 * sliding buttons and layouts, the level list, starting a level behind the door, painting and
 * deleting paths, and the level 1 tutorial. Assertions read singletons such as GameLoop.Instance
 * and MainMenu.Instance, along with PlayerPrefs and the printed screen.
 */
using System.Linq;
using ScrollerGame;
using UnityEngine;
using Xunit;

public class MenusAndPlayTests
{
    [Fact]
    public void FirstLaunchPlaysTheIntroVideoOnce()
    {
        string dataPath;
        using (var play = new Play())
        {
            dataPath = play.dataPath;
            Assert.Contains("IntroVideo", play.Screen);
            Assert.Null(GameObject.Find("Splash"));
            play.Do("wait 4");
            Assert.DoesNotContain("IntroVideo", play.Screen);
            Assert.True(PlayerPrefs.HasKey("videoDone"));
            Assert.True(Sound.Instance.gameObject.activeSelf);
        }
        // The second launch on the same dataPath finds videoDone, so it skips the video and shows
        // the turning cube.
        using (var play = new Play(dataPath: dataPath))
        {
            Assert.DoesNotContain("IntroVideo", play.Screen);
            Assert.True(GameLoop.Instance.cube.gameObject.activeInHierarchy);
            Assert.True(GameLoop.Instance.cube.rotation.enabled);
        }
    }

    [Fact]
    public void MainMenuToggleSlidesTheButtons()
    {
        using (var play = Play.Launched())
        {
            Assert.Contains("sound: downButton", play.Do("click Menu"));
            // One Menu click slides the buttons to -575 and hides the logo; a second click brings
            // them back to -1100 with the logo opaque.
            Assert.Equal(-575, MainMenu.Instance.buttonParentRectTransform.localPosition.y);
            Assert.Equal(0, MainMenu.Instance.logoSpriteRenderer.color.a);
            play.Do("click Menu");
            Assert.Equal(-1100, MainMenu.Instance.buttonParentRectTransform.localPosition.y);
            Assert.Equal(1, MainMenu.Instance.logoSpriteRenderer.color.a);
        }
        // The tall portrait phone gets its own layout.
        using (var play = new Play(beforeStart: () => Screen.SetResolution(1440, 2960, true)))
        {
            Assert.Equal(-730, MainMenu.Instance.buttonParentRectY);
        }
    }

    [Fact]
    public void LevelMenuOpensLevelsUpToTheProgress()
    {
        using (var play = Play.Launched(2))
        {
            play.Do("click Menu", "click Levels");
            Assert.Contains("[I], [II], [III], [IV (off)]", play.Screen);
            Assert.Equal(4, Play.Rows().Count);
            Assert.Equal(550, MultipleCell.Instance.scroller.ScrollPosition);
            // Rows hold two levels each, so the first slot of row 1 is level 3.
            UIRow third = Play.Rows()[1].appListUIRow1;
            Assert.Equal("level3", third.cubeMeshRenderer.material.mainTexture.name);
            play.Do("click Back");
            Assert.Contains("screens: MainMenu", play.Screen);
        }
    }

    [Fact]
    public void StartingALevelBuildsItBehindTheDoor()
    {
        using (var play = Play.Launched(4))
        {
            play.Do("click Menu", "click Levels", "click V");
            Assert.Equal("V", DoorMenu.Instance.levelText.text);
            Assert.Contains("DoorMenu", play.Screen);
            play.Do("wait 2");
            Assert.Contains("screens: GameMenu", play.Screen);
            Assert.Contains("Level 5", play.Screen);
            // Level 5 is played on cube4.
            Assert.Same(GameLoop.Instance.cube4, GameLoop.Instance.cube);
        }
    }

    [Fact]
    public void PlayingPaintsPathsAndAdvances()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            // Tapping c9 selects a red run and tapping c6 paints it red; a second tap on c6
            // deletes it, and c1 is an obstacle.
            Assert.Contains("sound: downCreateRun", play.Do("tap c9"));
            Assert.Equal("redActive", GameMenu.Instance.selectedRunImage.sprite.name);
            Assert.Contains("sound: downMainRun", play.Do("tap c6"));
            Assert.Equal("red", Play.Cell("c6").downColor);
            Assert.Contains("sound: runDelete", play.Do("tap c6"));
            Assert.Equal("", Play.Cell("c6").downColor);
            Assert.Contains("sound: downObstacle", play.Do("tap c1"));
            // Tapping every cell of path 0's route and then waiting three seconds completes both
            // the run and the level, raising nowLevel to 2.
            string output = play.Do(Play.Route(GameLoop.Instance.path[0]).Select(c => "tap " + c).Concat(new[] { "wait 3" }).ToArray());
            Assert.Contains("sound: runComplete", output);
            Assert.Contains("sound: levelComplete", output);
            Assert.Equal(3, Level.Instance.level);
            Assert.Equal(2, PlayerPrefs.GetInt("nowLevel"));
        }
    }

    [Fact]
    public void TutorialSolvesLevelOne()
    {
        using (var play = new Play())
        {
            play.Do("wait 4", "click Menu", "click Levels", "click I", "tap d3");
            // A tap before the three-second wait selects no colour; after the wait the game is on
            // and an arrow marks d3.
            Assert.Equal("", GameLoop.Instance.nowColor);
            play.Do("wait 3");
            Assert.True(GameLoop.Instance.isGame);
            Assert.True(Play.Cell("d3").arrowCell.gameObject.activeSelf);
            // Taps on a1 and d6 before d3 make no sound and leave d6 unpainted.
            Assert.DoesNotContain("sound:", play.Do("tap a1", "tap d6"));
            Assert.Equal("", Play.Cell("d6").downColor);
            play.Do("tap d3", "tap d6", "tap d9", "tap d8", "tap d5", "tap d4", "drag 200 0",
                "tap a8", "tap a1", "tap a2", "tap a3", "drag 0 -150", "tap c1", "tap c2", "tap c5", "wait 4");
            Assert.Equal("true", PlayerPrefs.GetString("tutorial"));
            Assert.Equal(1, PlayerPrefs.GetInt("nowLevel"));
            Assert.Contains("Level 2", play.Screen);
        }
        // Leaving level 1 while its video plays, then starting it again, shows the new video to its end.
        using (var play = Play.Launched())
        {
            // The video is given a length of 8 so that it outlasts the two-second waits; after
            // level 1 is left and started again, TutorialVideo must still be there.
            GameMenu.Instance.videoPrefab.GetComponent<MediaPlayerCtrl>().length = 8;
            play.Do("click Menu", "click Levels", "click I", "wait 2", "key escape", "wait 2", "click I", "wait 2");
            Assert.NotNull(GameObject.Find("TutorialVideo"));
        }
    }
}
