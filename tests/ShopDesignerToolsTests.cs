/*
 * Drives the scroller game through the Play harness: each test launches a session, sends text
 * commands (click, tap, wait, drag) and then checks the screen dump, PlayerPrefs and live scene
 * objects. The tests cover the shop's buy and restore, the scrolling thanks credits, the level
 * designer's saving, switching and export, the cube tools, the background animations, the cube
 * textures on level rows, camera dragging and a saved design read back. Screens, Near and
 * StarsTaking are shared helpers that turn scene state into values the asserts can compare. The
 * UNITY_PLATFORM variable and PlayerPrefs are process-wide, so the Shop test puts the platform
 * back when it ends.
 */
using System;
using System.IO;
using System.Linq;
using ScrollerGame;
using UnityEngine;
using Xunit;

public class ShopDesignerToolsTests
{
    /// <summary>
    /// Returns the first line of the screen dump, which the asserts expect to read "screens: "
    /// followed by the open menus. Trim also drops any carriage return that splitting on '\n' alone
    /// would leave at the end.
    /// </summary>
    static string Screens(Play play)
    {
        return play.Screen.Split('\n')[0].Trim();
    }

    /// <summary>
    /// Adds the absolute differences of all four channels and treats a total under 0.01 as a match.
    /// For example, a gap of 0.004 in r and 0.004 in g sums to 0.008, which counts as near.
    /// </summary>
    static bool Near(Color a, Color b)
    {
        return Math.Abs(a.r - b.r) + Math.Abs(a.g - b.g) + Math.Abs(a.b - b.b) + Math.Abs(a.a - b.a) < 0.01f;
    }

    /// <summary>
    /// Reads every star cell's sprite colour and fails the test unless each one is either the given
    /// tint or white. It then returns how many stars show the tint.
    /// </summary>
    static int StarsTaking(string colour)
    {
        Color tint = AssetsKeep.Instance.colorDictionary[colour], white = AssetsKeep.Instance.colorDictionary["white"];
        var stars = GameMenu.Instance.starAnimation.starCellList.Select(s => s.spriteRenderer.color).ToList();
        Assert.All(stars, c => Assert.True(Near(c, tint) || Near(c, white)));
        return stars.Count(c => Near(c, tint));
    }

    [Fact]
    public void Shop()
    {
        // The first session runs with no platform set, so the shop offers only Buy and Close.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        using (var play = Play.Launched(3))
        {
            play.Do("click Menu", "click Shop");
            Assert.Equal("screens: ShopMenu", Screens(play));
            Assert.Contains("texts: $1.99" + Environment.NewLine + "buttons: [Buy], [Close]", play.Screen);
            // Buy fails in this session, so no key is stored under the product id and Buy stays on
            // offer.
            Assert.Contains("Product " + Scenes.ProductId + " purchase Failed", play.Do("click Buy"));
            Assert.False(PlayerPrefs.HasKey(Scenes.ProductId));
            Assert.Contains("[Buy]", play.Screen);
            play.Do("click Close");
            Assert.Equal("screens: MainMenu", Screens(play));
            // Opening the shop from the level menu stacks ShopMenu over LevelMenu, and Close goes
            // back to LevelMenu alone.
            play.Do("click Levels", "click Remove ads");
            Assert.Equal("screens: LevelMenu, ShopMenu", Screens(play));
            play.Do("click Close");
            Assert.Equal("screens: LevelMenu", Screens(play));
        }
        // The second session runs as IPhonePlayer, where the shop also shows a Restore button.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        try
        {
            using (var play = Play.Launched(3))
            {
                // A Restore done before the product is marked owned must leave PlayerPrefs and the
                // Buy button unchanged.
                play.Do("click Menu", "click Shop", "click Restore");
                Assert.False(PlayerPrefs.HasKey(Scenes.ProductId));
                Assert.Contains("[Buy]", play.Screen);
                UM_InAppPurchaseManager.MarkOwnedForTest(Scenes.ProductId);
                play.Do("click Restore");
                Assert.True(PlayerPrefs.HasKey(Scenes.ProductId));
                Assert.Contains("[Buy (off)], [Restore], [Close]", play.Screen);
            }
        }
        finally
        {
            // This runs even when an assert throws, so later tests launch without the platform
            // set.
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }

    [Fact]
    public void ThanksScreen()
    {
        using (var play = Play.Launched(7))
        {
            // Solving level 8 from a launch at 7 brings ThanksMenu up over GameMenu within four
            // seconds.
            play.Open(8);
            play.Solve();
            play.Do("wait 4");
            Assert.Equal("screens: GameMenu, ThanksMenu", Screens(play));
            Transform credits = ThanksMenu.Instance.rectTransform;
            float y = credits.localPosition.y;
            play.Do("wait 2");
            // The credits must climb by more than one unit in two seconds while the menu is open.
            Assert.True(credits.localPosition.y > y + 1);
            play.Do("click Exit", "wait 3");
            Assert.Equal("screens: LevelMenu", Screens(play));
            y = credits.localPosition.y;
            play.Do("wait 2");
            // Once Exit has closed the menu, the credits must hold still.
            Assert.Equal(y, credits.localPosition.y);
        }
    }

    [Fact]
    public void LevelDesigner()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            play.Do("click Design");
            Assert.Contains("[Main], [Play(Test)], [Export], [Previous design], [Next design], [New 3x3]", play.Screen);
            // A fresh design starts with every cell closed except the first of each face, which
            // Skip(1) leaves out.
            Assert.All(GameLoop.Instance.cube.cube.Values.SelectMany(face => face.Skip(1)), cell => Assert.Equal("close", cell.type));
            play.Do("click red", "tap a1");
            Assert.Equal("red", Play.Cell("a1").type);
            // Painting a cell saves straight away to designJson-0, both in face a's cell list and
            // as a point list beginning red, a1.
            string saved = PlayerPrefs.GetString("designJson-0");
            Assert.Contains("\"a\":[\"red\",", saved);
            Assert.Contains("[\"red\",\"a1\"", saved);
            // With red at a1 and a3 and a2 opened, a test run that walks a1 to a3 must play both
            // the run-complete and level-complete sounds.
            string tested = play.Do("tap a3", "click open", "tap a2", "click Play(Test)", "tap a1", "tap a2", "tap a3", "wait 3", "click Design");
            Assert.Contains("sound: runComplete", tested);
            Assert.Contains("sound: levelComplete", tested);

            // Each New adds a design and raises designLast by one. Reset 5x5 then turns design 2
            // into a 5x5 cube without adding another.
            play.Do("click New 4x4");
            Assert.Equal(1, PlayerPrefs.GetInt("designLast"));
            Assert.Same(GameLoop.Instance.cube4, GameLoop.Instance.cube);
            play.Do("click New 3x3", "click Reset 5x5");
            Assert.Equal(2, PlayerPrefs.GetInt("designLast"));
            Assert.Contains("Design 2", play.Screen);
            Assert.Same(GameLoop.Instance.cube5, GameLoop.Instance.cube);
            // Moving between designs also switches the cube to that design's size.
            play.Do("click Previous design");
            Assert.Contains("Design 1", play.Screen);
            Assert.Same(GameLoop.Instance.cube4, GameLoop.Instance.cube);
            play.Do("click Next design");
            Assert.Same(GameLoop.Instance.cube5, GameLoop.Instance.cube);

            play.Do("click Play(Test)");
            Assert.True(GameLoop.Instance.isGame);
            Assert.Contains("[Unfold]", play.Screen);
            play.Do("click Design");
            Assert.False(GameLoop.Instance.isGame);
            Assert.Contains("[Play(Test)]", play.Screen);

            play.Do("click Export");
            // Export puts the current design's JSON into the input field, and that text must
            // appear in the design's saved string.
            string field = DesignMenu.Instance.exportInputField.text;
            Assert.Contains("field: {\"cube\":{\"a\":[\"close\"", play.Screen);
            Assert.Contains(field, PlayerPrefs.GetString("designJson-1"));

            play.Do("click Main");
            Assert.Equal("screens: GameMenu", Screens(play));
            Assert.Same(GameLoop.Instance.cube3, GameLoop.Instance.cube);
            // GameObject.Find returns only active objects, so null here means Main has hidden the
            // export panel.
            Assert.Null(GameObject.Find("ExportPanel"));
            play.Do("click Design", "click Export");
            Assert.NotNull(GameObject.Find("ExportPanel"));

            // Export clicked again, then a round trip through Main, must still leave Play(Test)
            // able to start a game.
            play.Do("click Export", "click Play(Test)", "click Main", "click Design", "click Play(Test)");
            Assert.True(GameLoop.Instance.isGame);
        }
    }

    [Fact]
    public void CubeTools()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            Transform a = GameLoop.Instance.cube.aTransform;
            play.Do("click Unfold");
            // The first Unfold moves face a to (-1, 0, 0). The second folds it back to x 0 with a
            // 90 degree z angle.
            Assert.Equal((-1f, 0f, 0f), (a.localPosition.x, a.localPosition.y, a.localPosition.z));
            play.Do("click Unfold");
            Assert.Equal(0f, a.localPosition.x, 3);
            Assert.Equal(90f, a.localEulerAngles.z, 2);

            play.Do("click Names");
            // Names toggles the cell labels, such as "| a1 |", in the screen dump.
            Assert.Contains("| a1 |", play.Screen);
            play.Do("click Names");
            Assert.DoesNotContain("| a1 |", play.Screen);

            Transform cell = Play.Cell("c5").transform;
            float y = cell.position.y;
            play.Do("click Fall");
            // Fall must drop c5 by more than one unit, and Rebuild must put it back at its
            // starting height to three decimals.
            Assert.True(cell.position.y < y - 1);
            play.Do("click Rebuild");
            Assert.Equal(y, cell.position.y, 3);

            play.Do("click Next");
            Assert.Equal(3, Level.Instance.level);
            play.Do("click Previous");
            Assert.Equal(2, Level.Instance.level);
        }
    }

    [Fact]
    public void Decorations()
    {
        // Built without Launched, so the checks run on the starting scene before any level is
        // chosen.
        using (var play = new Play())
        {
            Animator figure = GameObject.Find("Figure").GetComponent<Animator>();
            Transform run = GameObject.Find("Run1").transform, cube = GameLoop.Instance.cube3.transform;
            Vector3 cubeAt = cube.rotation.eulerAngles;
            play.Do("wait 4");
            Assert.Contains("isBlink", figure.triggers);
            // One frame, as a run's random speed can bring it round a whole turn in seconds.
            Vector3 runAt = run.position;
            Host.Run(1f / 60);
            Assert.NotEqual(runAt, run.position);
            // The cube's Euler angles must have moved more than 0.1 in total since the test began.
            Assert.True(Vector3.Distance(cubeAt, cube.rotation.eulerAngles) > 0.1f);

            RectTransform door = DoorMenu.Instance.rightRectTransform;
            play.Do("click Menu", "click Levels", "click I");
            Assert.Equal(331f, door.localPosition.x, 1);
            play.Do("wait 3");
            Assert.Equal(900f, door.localPosition.x, 1);

            Transform arrow = Play.Cell("d3").arrowCell.transform;
            float arrowY = arrow.localPosition.y;
            play.Do("wait 1");
            // The arrow on d3 must have moved vertically within one second.
            Assert.NotEqual(arrowY, arrow.localPosition.y);

            play.Do("tap d3");
            // After the tap on d3, the stars must hold only red or white, and their red count is
            // kept for the last check.
            int taking = StarsTaking("red");
            play.Do("tap d6", "tap d9", "tap d8", "tap d5", "tap d4");
            Transform hand = GameObject.Find("SwipeHand").transform;
            float handX = hand.localPosition.x;
            play.Do("wait 1");
            // After the path d3 to d4, the swipe hand must move within a second.
            Assert.NotEqual(handX, hand.localPosition.x);
            play.Do("drag 200 0", "tap a8", "tap a1");
            // At least one star must have taken red or blue by the end.
            Assert.True(taking + StarsTaking("blue") > 0);
        }
    }

    [Fact]
    public void LevelCubeTextures()
    {
        using (var play = Play.Launched(1))
        {
            play.Do("click Menu", "click Levels");
            foreach (int level in new[] { 1, 2 })
            {
                // Only active rows count. First throws if no row's text equals the level's
                // numeral.
                UIRow slot = Engine.AllObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<UIRow>())
                    .First(r => r != null && r.selectText.text == NumberToRome.translate(level));
                Vector2[] uv = slot.cubeMeshRenderer.GetComponent<MeshFilter>().sharedMesh.uv;
                // The row's cube mesh must have 24 UV entries, and two of them must sit at fixed
                // atlas coordinates.
                Assert.Equal(24, uv.Length);
                Assert.Equal((0.333f, 0f), (uv[1].x, uv[1].y));
                Assert.Equal((0.667f, 0.334f), (uv[20].x, uv[20].y));
                Assert.Equal("level" + level, slot.cubeMeshRenderer.material.mainTexture.name);
            }
        }
    }

    [Fact]
    public void CameraDragAndDragRotate()
    {
        // The persistent data path is pointed at a new, empty temp folder.
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        TextWriter console = Console.Out;
        // Console output is captured during setup and restored in finally, even when a step
        // throws.
        Console.SetOut(new StringWriter());
        try
        {
            Scenes.Tools();
            // The Rotator's yaw is set to 30 before the one-second run and the drag, so the final
            // 345 comes from 30 minus 45.
            GameObject.Find("Rotator").transform.rotation = Quaternion.Euler(0, 30, 0);
            Host.Run(1);
            Host.Command("drag 100 0");
        }
        finally
        {
            Console.SetOut(console);
        }
        // 100 px of a 1920 px screen showing 10 world units (orthographicSize 5), the opposite way.
        Assert.Equal(-100f * 10 / 1920, GameObject.Find("Main Camera").transform.position.x, 3);
        // EasyRotate measures from the first 10 px step: 90 px at 0.5 is a -45 degree yaw from 30.
        Assert.Equal(345f, GameObject.Find("Rotator").transform.localEulerAngles.y, 1);
        // The engine must have logged no errors during setup or the drag.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SavedDesignReadsBackWithPathsRebuilt()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            // Paints red at a1 and c9 and blue at b5 and opens a5. Main and Design then reload the
            // design before b1 is tapped.
            play.Do("click Design", "click red", "tap a1", "tap c9", "click blue", "tap b5", "click open", "tap a5");
            play.Do("click Main", "click Design", "tap b1");
            // After the reload, b1 must still read "close".
            Assert.Equal(new[] { "red", "open", "red", "blue", "close" }, new[] { "a1", "a5", "c9", "b5", "b1" }.Select(n => Play.Cell(n).type));
            // The rebuilt paths group cells by colour in the order they were painted, and the
            // opened a5 is left out.
            Assert.Equal(new[] { "red,a1,c9", "blue,b5" }, GameLoop.Instance.path.Select(p => string.Join(",", p)));
            Assert.Contains("\"point\":[[\"red\",\"a1\",\"c9\"],[\"blue\",\"b5\"]]", PlayerPrefs.GetString("designJson-0"));
        }
    }

    [Fact]
    public void PurchaseSavedInPastSessionKeepsBuyOffAndClearsAdFree()
    {
        // The starting save already holds the product id key, as if it had been bought in an
        // earlier session.
        using (var play = new Play("{\"videoDone\":\"true\",\"tutorial\":\"true\",\"nowLevel\":3,\"" + Scenes.ProductId + "\":\"" + Scenes.ProductId + "\"}"))
        {
            play.Do("click Menu", "click Shop");
            Assert.Contains("[Buy (off)]", play.Screen);
            play.Do("click Close");
            play.Open(2);
            // Four Clear clicks in level 2 must produce no "ad:" line in the output.
            Assert.DoesNotContain("ad:", play.Do("click Clear", "click Clear", "click Clear", "click Clear"));
        }
    }
}
