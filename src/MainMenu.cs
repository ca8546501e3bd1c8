/*
 * Runs the title screen: the first launch plays an intro video over a splash image, while later
 * launches remove the video objects at once. Start picks a layout preset from the screen size or
 * device model and pushes offsets into the pause, game and level menus. It then shows the game
 * scene and waits for the game loop before posing the cubes. A PlayerPrefs key records that the
 * video was finished or skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GUIAnimator;
using System;

public class MainMenu : MonoBehaviour {

    static public MainMenu Instance;

    public CanvasGroup canvasGroup;

    public SpriteRenderer logoSpriteRenderer;
    public SpriteRenderer logoChildSpriteRenderer;
    public RectTransform buttonParentRectTransform;
    /// <summary>
    /// Rest height of the open button panel; Start overwrites it per device, and both slides use
    /// it.
    /// </summary>
    public float buttonParentRectY = -575;


    public GameObject mainGameObject;
    public GameObject runAnimationParentGameObject;
    public Image splashImage;


    public MediaPlayerCtrl videoMediaPlayerCtrl;
    public CanvasGroup videoCanvasGroup;
    public RectTransform videoRawImageRectTransform;
    public Image blackImage;
    public Button blackButton;
    public Text skipVideoText;

    public Image[] mainGameFrameImageArray;

    public float cubeParentZ;

    /// <summary>
    /// Guards open and close so a repeated call does not restart a slide.
    /// </summary>
    public bool isOpenbutton;


    void Awake()
    {
        blackImage.gameObject.SetActive(true);
        videoCanvasGroup.gameObject.SetActive(true);
        // The video controller is enabled only until the videoDone key exists, so the intro plays
        // on the first launch only.
        if (!PlayerPrefs.HasKey("videoDone"))
        {
            videoMediaPlayerCtrl.enabled = true;
		}
        Instance = this;
        SA.Analytics.Google.Manager.Client.StartSession();
    
    }
	// Use this for initialization
    void Start()
    {
        string deviceString = string.Empty;

        print(Screen.width + " " + Screen.height);
        // Each later match overwrites deviceString, so the 1440 by 2960 check beats the iPad model
        // check, which beats the two size checks before it.
        if (Screen.width == 1125 && Screen.height == 2436)
        {
            deviceString = "iPhoneX";
        }
        if (Screen.width == 640 && Screen.height == 960)
        {
            deviceString = "iPhone4";
        }
        if (SystemInfo.deviceModel.Contains("iPad"))
        {
            deviceString = "iPad";
        }

        if(Screen.width ==1440 && Screen.height == 2960)
        {
            deviceString = "galaxyS8";
        }
        print(deviceString);
      
        // In every preset the button panel rests 9 units below the pause panel, for example -730
        // against -721.
        if(deviceString =="iPad")
        {
            buttonParentRectY = -395;
            PauseMenu.Instance.pauseRectY = -386;
            GameMenu.Instance.caveImageParent.anchoredPosition3D = new Vector3(-19.1f, 200f, 0);
            GameMenu.Instance.selectedRunRectTransform.anchoredPosition3D = new Vector3(-3.7f, -59, 0);
            videoRawImageRectTransform.anchoredPosition3D = new Vector3(0, 175, 0);
        }
        else if(deviceString == "iPhoneX" || deviceString == "galaxyS8")
        {
            buttonParentRectY = -730;
            PauseMenu.Instance.pauseRectY = -721;
            GameMenu.Instance.caveImageParent.anchoredPosition3D = new Vector3(-19.1f, 142f, 0);
            GameMenu.Instance.selectedRunRectTransform.anchoredPosition3D = new Vector3(4.4f, -100f, 0);
            logoSpriteRenderer.transform.localScale = Vector3.one * 0.2f;
            LevelMenu.Instance.ivyGameObject1.transform.localPosition = new Vector3(-141f, 709f, -1f);
            LevelMenu.Instance.ivyGameObject2.transform.localPosition = new Vector3(180f, 647f, -1f);

            // Stretches four frame images 1.3 times wide, so the array needs at least four entries
            // here.
            mainGameFrameImageArray[0].transform.localScale = new Vector3(1.3f, 1f, 1f);
            mainGameFrameImageArray[1].transform.localScale = new Vector3(1.3f, 1f, 1f);
            mainGameFrameImageArray[2].transform.localScale = new Vector3(1.3f, 1f, 1f);
            mainGameFrameImageArray[3].transform.localScale = new Vector3(1.3f, 1f, 1f);

            cubeParentZ = 1.5f;
        }
        else if (deviceString == "iPhone4")
        {
            buttonParentRectY = -465;
            PauseMenu.Instance.pauseRectY = -456;
            GameMenu.Instance.caveImageParent.anchoredPosition3D = new Vector3(-19.1f, 192f, 0);
            GameMenu.Instance.selectedRunRectTransform.anchoredPosition3D = new Vector3(-3.7f, -67.8f, 0);
            videoRawImageRectTransform.anchoredPosition3D = new Vector3(0,110, 0);
        }
        else
        {
            buttonParentRectY = -575;
            PauseMenu.Instance.pauseRectY = -566;
            // Unmatched devices keep the default heights and force a 1080 by 1920 fullscreen
            // resolution.
            Screen.SetResolution(1080, 1920, true);
		}

		if (Application.platform == RuntimePlatform.Android)
		{
            GameMenu.Instance.videoRawImage.transform.localScale = new Vector3(1, 1, 1);

		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
            // On iPhone the game menu's video image is flipped on the Y axis; other platforms keep
            // their scale.
            GameMenu.Instance.videoRawImage.transform.localScale = new Vector3(1, -1, 1);
		}

		// Shows the game scene and starts the cube coroutine before the branch below either hooks
		// up or destroys the video.
		openMenuOther();

		if (!PlayerPrefs.HasKey("videoDone"))
		{
			videoMediaPlayerCtrl.OnVideoFirstFrameReady += () =>
			{
				splashImage.DOFade(0f, 0.4f).OnComplete(() =>
				{
					Destroy(splashImage.gameObject);
				});
			};

            // The end of the video runs the same close as the skip button, which saves videoDone.
            videoMediaPlayerCtrl.OnEnd += OnClickCloseVideo;

		}
		else
		{

			// Later launches remove the player, its texture and the skip text here;
			// startCubeAnimation fades the black overlay and the splash.
			blackButton.enabled = false;
			videoMediaPlayerCtrl.Stop();
			videoMediaPlayerCtrl.DeleteVideoTexture();
			Destroy(skipVideoText.gameObject);
			Destroy(videoMediaPlayerCtrl.gameObject);
			Destroy(videoRawImageRectTransform.gameObject);

		}
  


    }


    /// <summary>
    /// The black overlay fades in 0.39 s and the video group in 0.4 s; only after the group fade is
    /// videoDone saved, the video freed, sound enabled and the objects destroyed.
    /// </summary>
    public void OnClickCloseVideo()
	{
       
		blackImage.DOFade(0f, 0.39f);
		videoCanvasGroup.DOFade(0f, 0.4f).OnComplete(() =>
		{
			PlayerPrefs.SetString("videoDone", "true");
            videoMediaPlayerCtrl.Stop();
            videoMediaPlayerCtrl.DeleteVideoTexture();
            Sound.Instance.gameObject.SetActive(true);

			Destroy(videoMediaPlayerCtrl.gameObject);
			Destroy(blackImage.gameObject);
			Destroy(videoCanvasGroup.gameObject);
		});
      
	}

    /// <summary>
    /// Polls GameLoop.isDone every 0.1 s, then places the cube parent at (-2, 0.5, 0) with no
    /// rotation, sets the three cubes to unit scale with their rotation component on, and shows the
    /// playable cube. Each openMenuOther call starts another run.
    /// </summary>
    IEnumerator startCubeAnimation()
    {
        while (!GameLoop.Instance.isDone)
        {
            
            yield return new WaitForSeconds(0.1f);
        }

        // cube4 and cube5 are used too and must be set whenever cube3 is.
        if(GameLoop.Instance.cube3 != null)
        {
            GameLoop.Instance.cubeParentGameObject.transform.position = new Vector3(-2, 0.5f, 0);
		    GameLoop.Instance.cubeParentGameObject.transform.localEulerAngles = Vector3.zero;

		    GameLoop.Instance.cube3.cubeRotationDisable();
            GameLoop.Instance.cube4.cubeRotationDisable();
            GameLoop.Instance.cube5.cubeRotationDisable();

		    GameLoop.Instance.cube3.rotation.enabled = true;
		    GameLoop.Instance.cube4.rotation.enabled = true;
		    GameLoop.Instance.cube5.rotation.enabled = true;


		    GameLoop.Instance.cube3.transform.localScale = GameLoop.Instance.cube4.transform.localScale = GameLoop.Instance.cube5.transform.localScale
			    = new Vector3(1, 1, 1);
        }

        if (GameLoop.Instance.cube != null) {

			GameLoop.Instance.endTutorial();
            GameLoop.Instance.cube.gameObject.SetActive(true);
            GameMenu.Instance.gameGameObject.SetActive(true);
        }


        // On later launches no video close runs, so the splash and black overlay are faded and
        // destroyed here instead, once.
        if (PlayerPrefs.HasKey("videoDone") && blackImage != null)
        {
			blackImage.DOFade(0f, 0.39f);
			splashImage.DOFade(0f, 0.4f).OnComplete(() =>
			{
				Sound.Instance.gameObject.SetActive(true);

				Destroy(blackImage.gameObject);
				Destroy(videoCanvasGroup.gameObject);
			    Destroy(splashImage.gameObject);
			});
        }

    }

    public void openbuttonParent()
    {
        if (!isOpenbutton){
            isOpenbutton = true;
            logoSpriteRenderer.DOFade(0, 0.3f).OnComplete(() => {

            });

            logoChildSpriteRenderer.DOFade(0, 0.3f);

            // A zero-length tween snaps the panel to -1100 so the 0.3 s slide always starts below
            // view; closing runs the reverse over 0.5 s.
            buttonParentRectTransform.DOLocalMoveY(-1100, 0, false);
            buttonParentRectTransform.DOLocalMoveY(buttonParentRectY, 0.3f, false).SetEase(Ease.OutSine);
        }

    }
    public void closebuttonParent()
    {
        if (isOpenbutton)
        {
            isOpenbutton = false;
            logoSpriteRenderer.DOFade(1, 0.5f);
            logoChildSpriteRenderer.DOFade(1, 0.5f);

            buttonParentRectTransform.DOLocalMoveY(buttonParentRectY, 0, false);
            buttonParentRectTransform.DOLocalMoveY(-1100, 0.5f, false).SetEase(Ease.OutSine);
        }
    }


    public void OnDownMain()
    {
        Sound.Instance.playSound("downButton");
    }

    /// <summary>
    /// Goes through the static Instance, so any copy's button drives the registered menu.
    /// </summary>
    public void OnClickToogleMain()
    {
        if (!Instance.isOpenbutton)
        {
            Instance.openbuttonParent();
        }
        else
        {
            Instance.closebuttonParent();
        }
    }

    public void OnClickLevel()
    {
        Instance.closeMenu();
        LevelMenu.Instance.openMenu();

    }

    void openMenuOther()
    {
		mainGameObject.SetActive(true);

        GameMenu.Instance.starAnimation.setColor("white");
        StartCoroutine(startCubeAnimation());
    }

    void closeMenuOther()
    {
		mainGameObject.SetActive(false);

    }


    public void openMenu()
    {
        gameObject.SetActive(true);
        openMenuOther();
        SA.Analytics.Google.Manager.Client.SendScreenHit(gameObject.name);
        canvasGroup.DOFade(1, 0.3f).OnComplete(() => {

        });
    }

    /// <summary>
    /// The game scene hides at once, but this object is deactivated only after the 0.3 s fade.
    /// </summary>
    public void closeMenu()
    {
        closeMenuOther();
        canvasGroup.DOFade(0, 0.3f).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

}
