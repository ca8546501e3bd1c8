/*
 * Drives the game with Play scripts of clicks, taps, drags, key presses and waits, then checks the
 * printed output, scene objects and PlayerPrefs. Each test disposes its Play through a using
 * block, and a second Play on the same dataPath checks what was saved. The cases cover turning the
 * cube, when interstitial, banner and video ads print, the pause menu and its toggles, the back
 * key, and an owned purchase.
 */
using System;
using UnityEngine;
using Xunit;

public class AdsAndControlsTests
{
    [Fact]
    public void TurnTheCube()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            Transform parent = GameLoop.Instance.cubeParentGameObject.transform;
            Vector3 before = parent.localEulerAngles;
            // A drag turns the cube's parent, so its Euler angles must differ afterwards.
            play.Do("drag 100 50");
            Assert.NotEqual(before.ToString(), parent.localEulerAngles.ToString());

            Transform cube = GameLoop.Instance.cube.transform;
            Vector3 v = cube.rotation * new Vector3(1, 2, 3);
            play.Do("twist 90");
            Vector3 turned = cube.rotation * new Vector3(1, 2, 3);
            // These assertions expect the twist to add a half turn about the world z axis, which
            // maps (x, y, z) to (-x, -y, z); each part is compared to two decimal places.
            Assert.Equal(-v.x, turned.x, 2);
            Assert.Equal(-v.y, turned.y, 2);
            Assert.Equal(v.z, turned.z, 2);

            // Each entry is split on newlines into clicks: after pausing, and after resuming and
            // then unfolding, a drag must leave the parent's angles unchanged.
            foreach (string stop in new[] { "click Pause", "click Resume\nclick Unfold" })
            {
                play.Do(stop.Split('\n'));
                before = parent.localEulerAngles;
                play.Do("drag 100 50");
                Assert.Equal(before.ToString(), parent.localEulerAngles.ToString());
            }
        }
    }

    [Fact]
    public void Clear()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            play.Do("tap a8", "tap a5");
            Assert.Equal("red", Play.Cell("a5").downColor);
            // The first three Clears print no interstitial and the fourth one does; the first
            // Clear also erases the red painted on a5.
            Assert.DoesNotContain("ad: interstitial", play.Do("click Clear"));
            Assert.Equal("", Play.Cell("a5").downColor);
            Assert.DoesNotContain("ad: interstitial", play.Do("click Clear", "click Clear"));
            Assert.Contains("ad: interstitial", play.Do("click Clear"));
        }
    }

    [Fact]
    public void InterstitialAds()
    {
        using (var play = Play.Launched(6))
        {
            play.Open(7);
            play.Solve();
            // Solving level 7 and waiting four seconds shows an interstitial and moves on to level
            // 8, and an interstitial is reported as loaded afterwards.
            Assert.Contains("ad: interstitial", play.Do("wait 4"));
            Assert.Equal(8, Level.Instance.level);
            Assert.True(GoogleMobileAd.IsInterstitialLoaded);
        }
    }

    [Fact]
    public void BannerAd()
    {
        using (var play = Play.Launched())
        {
            Assert.Contains("ad: banner shown", play.Printed);
            AdMobBannerMe.Instance.HideBanner();
            // HideBanner must leave the hidden message as the last printed line.
            Assert.EndsWith("ad: banner hidden" + Environment.NewLine, play.Printed);
        }
    }

    [Fact]
    public void RewardedVideo()
    {
        using (var play = Play.Launched())
        {
            play.Do("click Menu", "click Levels");
            Assert.Contains("ad: video", play.Do("click Watch video"));
        }
    }

    [Fact]
    public void Pause()
    {
        string dataPath;
        using (var play = Play.Launched(1))
        {
            dataPath = play.dataPath;
            Assert.True(Sound.Instance.musicAudioSource.isPlaying);
            play.Do("click Menu", "click Settings");
            // From the main menu, Settings opens the PauseMain variant; the in-game Pause button
            // below opens PauseGame and stops both rotation and play.
            Assert.NotNull(GameObject.Find("PauseMain"));
            Assert.Null(GameObject.Find("PauseGame"));

            play.Do("click Resume", "click Levels", "click II", "wait 3", "click Pause");
            Assert.NotNull(GameObject.Find("PauseGame"));
            Assert.Null(GameObject.Find("PauseMain"));
            Assert.False(GameLoop.Instance.cube.cubeRotation.enabled);
            Assert.False(GameLoop.Instance.isGame);

            play.Do("click Music", "click Sound");
            // Clicking Music and Sound stores 1 under each key, and a music value of 1 stops the
            // music.
            Assert.Equal(1, PlayerPrefs.GetInt("music"));
            Assert.Equal(1, PlayerPrefs.GetInt("sound"));
            Assert.False(Sound.Instance.musicAudioSource.isPlaying);
            play.Do("click Resume");
            Assert.True(GameLoop.Instance.isGame);
            Assert.True(GameLoop.Instance.cube.cubeRotation.enabled);
            // With sound turned off, a tap prints no sound line.
            Assert.DoesNotContain("sound:", play.Do("tap a1"));

            play.Do("click Pause", "click Main menu");
            Assert.NotNull(GameObject.Find("DoorMenu"));
            play.Do("wait 2");
            Assert.StartsWith("screens: MainMenu" + Environment.NewLine, play.Screen);
            Assert.False(GameLoop.Instance.isGame);
        }
        // A new Play on the same dataPath reads the saved PlayerPrefs file, so music and sound
        // stay off at launch.
        using (var play = new Play(dataPath: dataPath))
        {
            Assert.False(Sound.Instance.musicAudioSource.isPlaying);
            Assert.False(Sound.Instance.soundAudioSource.enabled);
        }
    }

    [Fact]
    public void BackKey()
    {
        using (var play = new Play())
        {
            // Escape skips the first-launch intro video and records videoDone.
            play.Do("key escape");
            Assert.Null(GameObject.Find("IntroVideo"));
            Assert.True(PlayerPrefs.HasKey("videoDone"));
        }
        using (var play = Play.Launched(7))
        {
            play.Do("click Menu", "click Levels", "key escape");
            Assert.Null(GameObject.Find("LevelMenu"));
            play.Do("click Settings", "key escape");
            Assert.Null(GameObject.Find("PauseMenu"));
            play.Do("click Shop", "key escape");
            Assert.Null(GameObject.Find("ShopMenu"));
            Assert.NotNull(GameObject.Find("MainMenu"));

            play.Do("click Levels", "click VIII", "wait 3");
            play.Solve();
            play.Do("wait 4");
            Assert.NotNull(GameObject.Find("ThanksMenu"));
            play.Do("key escape", "wait 2");
            Assert.Null(GameObject.Find("ThanksMenu"));
            Assert.Null(GameObject.Find("GameMenu"));

            // On the main menu the first back press does not quit; only the second sets
            // Engine.quitRequested.
            play.Do("key escape");
            Assert.False(Engine.quitRequested);
            play.Do("key escape");
            Assert.True(Engine.quitRequested);
        }
    }

    [Fact]
    public void OwnedPurchaseKeepsAdsAwayAndDisablesBuy()
    {
        using (var play = Play.Launched(6))
        {
            UM_InAppPurchaseManager.MarkOwnedForTest(Scenes.ProductId);
            InApp.Instance.restoreButton();
            Assert.True(PlayerPrefs.HasKey(Scenes.ProductId));
            play.Do("click Menu", "click Shop");
            Assert.Contains("[Buy (off)]", play.Screen);
            play.Do("click Close", "click Levels", "click VII", "wait 3");
            // Four Clears print an interstitial without the purchase, as the Clear test shows;
            // with the product owned, neither they nor finishing the level print one.
            Assert.DoesNotContain("ad: interstitial", play.Do("click Clear", "click Clear", "click Clear", "click Clear"));
            play.Solve();
            Assert.DoesNotContain("ad: interstitial", play.Do("wait 4"));
            Assert.Equal(8, Level.Instance.level);
        }
    }

    [Fact]
    public void BackKeyClosesPauseBeforeTheGameScreen()
    {
        using (var play = Play.Launched(1))
        {
            play.Open(2);
            play.Do("click Pause", "key escape");
            Assert.Null(GameObject.Find("PauseMenu"));
            Assert.NotNull(GameObject.Find("GameMenu"));
            Assert.True(GameLoop.Instance.isGame);

            // A back press held for half a second still closes only the pause menu.
            play.Do("click Pause");
            // GetKeyDown is true only for a key that is held now but was not held at the last
            // EndFrame, so a key held through half a second of frames counts as one press.
            Input.Set(KeyCode.Escape, false, false);
            Host.Run(0.5f);
            Input.Set(null, false, false);
            play.Do("wait 2");
            Assert.Null(GameObject.Find("PauseMenu"));
            Assert.NotNull(GameObject.Find("GameMenu"));

            play.Do("key escape", "wait 2");
            Assert.Null(GameObject.Find("GameMenu"));
            Assert.NotNull(GameObject.Find("LevelMenu"));
            Assert.False(GameLoop.Instance.isGame);
        }
    }
}
