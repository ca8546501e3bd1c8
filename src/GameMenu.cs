/*
 * Runs the in-game HUD. For level 1 it plays a tutorial video and blocks play until the video
 * closes. It mirrors GameLoop.Instance.path as a row of colored run arrows and highlights the
 * selected run. It steps levels, counts Clear presses to show ads, and closes back to LevelMenu
 * behind a DoorMenu transition. Color names from the path are turned into sprite indices through
 * indexDic, so every color used must be one of its keys.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameMenu : MonoBehaviour {

    public static GameMenu Instance;

    public CanvasGroup canvasGroup;

    public GameObject gameGameObject;
    public Text levelText;

    public CanvasGroup toolCanvasGroup;

    public Image selectedRunImage;
    public RectTransform selectedRunRectTransform;

    public ParticleSystem backgroundParticle;
    public ParticleSystem backgroundTailParticle;

    public StarAnimation starAnimation;

    public CanvasGroup popupCanvasGroup;
    public RectTransform caveImageParent;

    public RectTransform tutorialTextRectTransform;

    public CanvasGroup videoTutorialCanvasGroup;
    public MediaPlayerCtrl videoTutorialMediaPlayerCtrl;

    public GameObject videoPrefab;
    public RawImage videoRawImage;

    public Button clearButton;

    public RectTransform arrowParentRectTransform;

    public Image[] oddImageArr;
    public Image[] evenImageArr;

    /// <summary>
    /// Maps a color name to its index in AssetsKeep's activeRunSprite and inActiveRunSprite arrays.
    /// A color missing here throws KeyNotFoundException at each lookup.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, int> indexDic = new System.Collections.Generic.Dictionary<string, int>();

    /// <summary>
    /// Starts at 1 and is reset to 1 each time the menu opens; OnClickClear uses it to space out
    /// ads.
    /// </summary>
    int clearAdsCount = 1;

    void Awake()
    {
        Instance = this;

        // Six colors map to indices 0 to 5, which must match the sprite order in both AssetsKeep
        // arrays.
        indexDic.Add("red", 0);
        indexDic.Add("blue", 1);
        indexDic.Add("pink", 2);
        indexDic.Add("yellow", 3);
        indexDic.Add("orange", 4);
        indexDic.Add("green", 5);
    }

    // Use this for initialization
    void Start()
    {
        toolCanvasGroup.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }


    public void tutorialController()
    {
       
        // Any running fade is killed and alpha snapped to 0, and any earlier player is destroyed
        // before a new one can be made.
        videoTutorialCanvasGroup.DOKill(false);
        videoTutorialCanvasGroup.DOFade(0, 0);
        if (videoTutorialMediaPlayerCtrl != null)
        {
            Destroy(videoTutorialMediaPlayerCtrl.gameObject);
        }

        // Only level 1 gets the tutorial. The Clear button is disabled and
        // GameLoop.Instance.isGame stays false until OnClickCloseVideo turns it back on.
        if (Level.Instance.level == 1)
        {
            tutorialTextRectTransform.gameObject.SetActive(true);

            clearButton.interactable = false;

            // A new player is made from the prefab each time and destroyed in OnClickCloseVideo or
            // at the next level start, so the video shows on its RawImage only while this
            // instance exists.
            videoTutorialMediaPlayerCtrl = Instantiate(videoPrefab).GetComponent<MediaPlayerCtrl>();
            videoTutorialMediaPlayerCtrl.m_TargetMaterial[0] = videoRawImage.gameObject;
            // Subscribing OnEnd makes the end of playback close the video the same way as the
            // close button.
            videoTutorialMediaPlayerCtrl.OnEnd += OnClickCloseVideo;


            videoTutorialCanvasGroup.gameObject.SetActive(true);
            // The fade-in waits 0.4 s, then runs for 0.3 s.
            videoTutorialCanvasGroup.DOFade(1, 0.3f).SetDelay(0.4f);

            GameLoop.Instance.isGame = false;
        }
        else
        {
            videoTutorialCanvasGroup.gameObject.SetActive(false);

            tutorialTextRectTransform.gameObject.SetActive(false);

            clearButton.interactable = true;
        }

    }

    public void OnClickCloseVideo()
    {
        videoTutorialCanvasGroup.DOKill(false);
        // After the 0.2 s fade, play resumes and the player object is destroyed.
        videoTutorialCanvasGroup.DOFade(0, 0.2f).OnComplete(() => 
        {
            GameLoop.Instance.isGame = true;

            videoTutorialCanvasGroup.gameObject.SetActive(false);
            Destroy(videoTutorialMediaPlayerCtrl.gameObject);
        });
    }

    public void setRun()
    {

        // All images in both rows are hidden first, then only one row is filled.
        for (int i = 0; i < oddImageArr.Length; i++)
        {
            oddImageArr[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < evenImageArr.Length; i++)
        {
            evenImageArr[i].gameObject.SetActive(false);
        }


        // An even path length uses evenImageArr, an odd one oddImageArr. For example, a path of 3
        // uses the odd row: images 0 to 2 show the inactive sprite of their step's color, and the
        // rest stay hidden.
        if (GameLoop.Instance.path.Count % 2 == 0)
        {
            for (int i = 0; i < evenImageArr.Length; i++)
            {
                if (i < GameLoop.Instance.path.Count)
                {
                    // The first entry of each path step is its color name and is the key into
                    // indexDic.
                    string nowArrow = GameLoop.Instance.path[i][0];
                    evenImageArr[i].gameObject.SetActive(true);
                    evenImageArr[i].sprite = AssetsKeep.Instance.inActiveRunSprite[indexDic[nowArrow]];
                    evenImageArr[i].SetNativeSize();
                }
                else
                {
                    evenImageArr[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < oddImageArr.Length; i++)
            {
                if (i < GameLoop.Instance.path.Count)
                {
                    string nowArrow = GameLoop.Instance.path[i][0];
                    oddImageArr[i].gameObject.SetActive(true);
                    oddImageArr[i].sprite = AssetsKeep.Instance.inActiveRunSprite[indexDic[nowArrow]];
                    oddImageArr[i].SetNativeSize();
                }
                else
                {
                    oddImageArr[i].gameObject.SetActive(false);
                }
            }
        }

    }

    public void resetLevel()
    {
        selectedRunImage.DOKill(false);
        // The selected-run image fades out over 0.3 s and is disabled only after the fade, while
        // the star color resets to white at once.
        selectedRunImage.DOFade(0, 0.3f).OnComplete(() =>
        {
            selectedRunImage.enabled = false;
        });

        starAnimation.setColor("white");
    }

    public void selectedRun(string runColor)
    {
        selectedRunImage.DOKill(false);
        // Alpha is snapped to 0 before fading to 1, so each new selection replays the fade.
        selectedRunImage.DOFade(0, 0f);
        selectedRunImage.enabled = true;

        selectedRunImage.sprite = AssetsKeep.Instance.activeRunSprite[indexDic[runColor]];
        selectedRunImage.SetNativeSize();

        selectedRunImage.DOFade(1, 0.3f);

        setParticleColor(runColor);
    }

    void setParticleColor(string runColor)
    {
        starAnimation.setColor(runColor);
    }

    /// <summary>
    /// Uses the same row choice as setRun. Every arrow whose color equals runColorLoc gets the
    /// active sprite when state is true and the inactive one otherwise, so repeated steps of one
    /// color all change together.
    /// </summary>
    public void completeRun(string runColorLoc, bool state)
    {
        if (GameLoop.Instance.path.Count % 2 == 0)
        {
            for (int i = 0; i < evenImageArr.Length; i++)
            {
                if (i < GameLoop.Instance.path.Count)
                {
                    string nowArrow = GameLoop.Instance.path[i][0];
                    if (nowArrow == runColorLoc)
                    {
                        if (!state)
                        {
                            evenImageArr[i].sprite = AssetsKeep.Instance.inActiveRunSprite[ indexDic[nowArrow] ];
                        }
                        else
                        {
                            evenImageArr[i].sprite = AssetsKeep.Instance.activeRunSprite[ indexDic[nowArrow] ];
                        }

                        evenImageArr[i].SetNativeSize();
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < oddImageArr.Length; i++)
            {
                if (i < GameLoop.Instance.path.Count)
                {
                    string nowArrow = GameLoop.Instance.path[i][0];
                    if (nowArrow == runColorLoc)
                    {
                        if (!state)
                        {
                            oddImageArr[i].sprite = AssetsKeep.Instance.inActiveRunSprite[indexDic[nowArrow]];
                        }
                        else
                        {
                            oddImageArr[i].sprite = AssetsKeep.Instance.activeRunSprite[indexDic[nowArrow]];
                        }
                        oddImageArr[i].SetNativeSize();
                    }
                }
            }
        }
    }

    public void decLevel()
    {

        // The level never drops below 1. The level restarts and the cube resets even when the
        // level did not change.
        if (Level.Instance.level > 1)
        {
            Level.Instance.level--;
        }

        GameLoop.Instance.startLevel();

        GameLoop.Instance.cube.reset();
    }

    public void incLevel()
    {
        // Below lastLevel the level advances, and "nowLevel" is raised to the new level minus one
        // if it was lower. For example, going from 5 to 6 stores 5 if nowLevel was under 5. At
        // lastLevel the thanks menu opens instead.
        if (Level.Instance.level < Level.Instance.lastLevel)
        {
            Level.Instance.level++;

            if (PlayerPrefs.GetInt("nowLevel") < Level.Instance.level - 1)
            {
                PlayerPrefs.SetInt("nowLevel", Level.Instance.level - 1);
            }

            GameLoop.Instance.startLevel();

            GameLoop.Instance.cube.reset();
        }
        else
        {
            ThanksMenu.Instance.openMenu();
        }


    }

    public void toogleCube()
    {
        // The three cubes are always toggled together.
        GameLoop.Instance.cube3.toogleCube();

        GameLoop.Instance.cube4.toogleCube();

        GameLoop.Instance.cube5.toogleCube();
    }

    public void toogleText()
    {
        GameLoop.Instance.cube3.toogleText();

        GameLoop.Instance.cube4.toogleText();

        GameLoop.Instance.cube5.toogleText();
    }

    public void OnClickGotoShop()
    {
        // The popup and this menu fade out over 0.3 s while the shop opens at once with "level".
        // Sound, the ivy objects and the pause menu are shut immediately.
        popupCanvasGroup.DOFade(0, 0.3f).OnComplete(()=>
        {
            popupCanvasGroup.gameObject.SetActive(false);
        });

        ShopMenu.Instance.openMenu("level");

        Sound.Instance.stopSound();
        LevelMenu.Instance.ivyClose();
        PauseMenu.Instance.closeMenu();

        canvasGroup.DOFade(0, 0.3f).OnComplete(() =>
        {
            gameGameObject.SetActive(false);
            gameObject.SetActive(false);
        });
    }

    public void OnClickClear()
    {
        GameLoop.Instance.startLevel();

        // Ads show only when the purchase key is absent and the counter is a multiple of 4. The
        // counter starts at 1, so the 4th, 8th and later clicks in a session qualify.
        if (!PlayerPrefs.HasKey("panscube_removeads_openalllevel") && clearAdsCount % 4 == 0)
        {
            GameLoop.Instance.showAds();
        }

        clearAdsCount++;
    }

    public void resetClearAdsCount()
    {
        clearAdsCount = 1;
    }

    void openMenuOther()
    {
        gameGameObject.SetActive(true);

        // Resetting here restarts the ad cadence on every open.
        resetClearAdsCount();
    }

    void closeMenuOther()
    {
        videoTutorialCanvasGroup.DOFade(0, 0.2f);

        PauseMenu.Instance.closeMenu();
        GameLoop.Instance.isGame = false;

        DoorMenu.Instance.hideLevel();
        // The doors close first. While they cover the screen, the game object is hidden and
        // LevelMenu is opened, then the doors open again on the level list.
        DoorMenu.Instance.closeDoor(() => 
        {
            gameGameObject.SetActive(false);

            LevelMenu.Instance.openMenu();
            DoorMenu.Instance.openDoor();
        });
    }

    public void openMenu()
    {
        gameObject.SetActive(true);

        openMenuOther();
        // Reports a screen view to Google Analytics under this GameObject's name.
        SA.Analytics.Google.Manager.Client.SendScreenHit(name);
        canvasGroup.DOFade(1,0.3f).OnComplete(()=>
        {

        });
    }

    public void closeMenu()
    {
        LevelMenu.Instance.ivyClose();
        Sound.Instance.stopSound();

        // The ivy objects and sound are shut at once, but closeMenuOther runs only after the 0.3 s
        // fade.
        canvasGroup.DOFade(0, 0.3f).OnComplete(() =>
        {
            closeMenuOther();
            gameObject.SetActive(false);
        });
    }
}
