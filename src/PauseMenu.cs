/*
 * Pause panel that stops play while open and holds the music and sound switches. Opening shows the
 * main or game background, stops cube rotation, clears isGame and slides the panel from -866 up to
 * pauseRectY, which MainMenu.Start sets per device; closing reverses each step. Music and sound
 * states live in PlayerPrefs, where 0 means on.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

    static public PauseMenu Instance;

    public CanvasGroup canvasGroup;

    public RectTransform rectTransform;

    public GameObject mainGameObject;
    public GameObject gameGameObject;

    public Image[] musicActiveImage;
    public Image[] soundActiveImage;

    public float pauseRectY = -566;

	void Awake () {
        Instance = this;
	}

    // Use this for initialization
    void Start () {
        gameObject.SetActive(false);

        // A missing key reads as 0, so music and sound both start on.
        setMusic();
        setSound();
    }


	public void backMainMenu()
	{
        Instance.closeMenu();
        GameLoop.Instance.isGame = false;

        DoorMenu.Instance.hideLevel();
        // The screen swap happens inside the closeDoor callback: the game menu fades out and
        // deactivates, the main menu opens, and the door reopens.
        DoorMenu.Instance.closeDoor(() => {
            GameMenu.Instance.canvasGroup.DOFade(0f,0.3f).OnComplete(() => {
                GameMenu.Instance.gameObject.SetActive(false);

            });

            MainMenu.Instance.openMenu();
            DoorMenu.Instance.openDoor(()=>{

            });
        });


	}

    public void OnClickMusic()
    {
        // Flips the stored value between 0 and 1; any other stored value becomes 0.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music",1);
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
        }
        setMusic();
    }
	   

    public void OnClickSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
        }
        setSound();
    }

    void setMusic()
	{
		var active = PlayerPrefs.GetInt("music") == 0;

		// Both indicator images follow the state, so each array needs two entries.
		musicActiveImage[0].gameObject.SetActive(active);
		musicActiveImage[1].gameObject.SetActive(active);

		if (active)
		{
			Sound.Instance.musicAudioSource.Play();
		}
		else
		{
			// Pause keeps the track position, so turning music back on resumes it.
			Sound.Instance.musicAudioSource.Pause();
		}
	}

	void setSound()
	{
		var active = PlayerPrefs.GetInt("sound") == 0;

        soundActiveImage[0].gameObject.SetActive(active);
        soundActiveImage[1].gameObject.SetActive(active);
        // Sound effects are muted by disabling the whole AudioSource component.
        Sound.Instance.soundAudioSource.enabled = active;
    }

    void openMenuOther()
    {
        GameLoop.Instance.cube.cubeRotationDisable();
        GameLoop.Instance.isGame = false;
		rectTransform.DOLocalMoveY(-866, 0f, false);
		rectTransform.DOLocalMoveY(pauseRectY, 0.3f, false).SetEase(Ease.OutSine);
    }

    void closeMenuOther()
    {
        GameLoop.Instance.cube.cubeRotationEnable();
        GameLoop.Instance.isGame = true;
		rectTransform.DOLocalMoveY(pauseRectY, 0f, false);
		rectTransform.DOLocalMoveY(-866, 0.3f, false).SetEase(Ease.OutSine);
    }


    public void openMenu(string whichMenuLoc)
    {
        mainGameObject.SetActive(false);
        gameGameObject.SetActive(false);

        // Any value other than "main" or "game" leaves both backgrounds hidden.
        if(whichMenuLoc == "main"){
			mainGameObject.SetActive(true);
        }else if(whichMenuLoc == "game"){
            gameGameObject.SetActive(true);
        }

        gameObject.SetActive(true);
        openMenuOther();
        SA.Analytics.Google.Manager.Client.SendScreenHit(gameObject.name);
        canvasGroup.DOFade(1, 0.3f).OnComplete(() => {

        });
    }

    public void closeMenu()
    {
        closeMenuOther();
        canvasGroup.DOFade(0, 0.3f).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }
}
