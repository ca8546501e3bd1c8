/*
 * Plays a two-panel door transition over the screen. The right and left panels are tweened
 * horizontally with DOTween, apart to open or together to close, while the background image fades.
 * An optional callback runs when the transition ends. The object is hidden in Start and activated
 * by each transition. openDoor hides it again at the end, while closeDoor leaves it covering the
 * screen. showLevel and hideLevel toggle a level image whose text comes from NumberToRome.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class DoorMenu : MonoBehaviour {

    public static DoorMenu Instance;

    public CanvasGroup canvasGroup;

    public RectTransform parentRectTransform;
    public RectTransform rightRectTransform;
    public RectTransform leftRectTransform;

    public Image backgroundImage;
    public Image levelImage;

    public Text levelText;

    void Awake()
    {
        Instance = this;
    }
    

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
	}


    void openMenuOther()
    {
        
    }

    void closeMenuOther()
    {

    }

    /// <summary>
    /// The default of -1 keeps the current text. For example, showLevel(4) sets the text from
    /// NumberToRome.translate(4).
    /// </summary>
    public void showLevel(int LevelLocal = -1)
    {
        if (LevelLocal != -1)
        {
            levelText.text = NumberToRome.translate(LevelLocal).ToString();
        }
        levelImage.gameObject.SetActive(true);
    }

    public void hideLevel()
    {
        levelImage.gameObject.SetActive(false);
    }

    public void openDoor(DelegateDoor delegateDoor = null)
    {
        // DOKill(false) stops running tweens without completing them, so an interrupted transition
        // never fires its old callback.
        rightRectTransform.DOKill(false);
        leftRectTransform.DOKill(false);
        backgroundImage.DOKill(false);

        // Zero-duration tweens snap to the closed pose first: panels at ±330 and background alpha
        // 0.6.
        backgroundImage.DOFade(0.6f,0);
        rightRectTransform.DOLocalMoveX(330f,0);
        leftRectTransform.DOLocalMoveX(-330f,0);

        gameObject.SetActive(true);

        backgroundImage.DOFade(0f,0.6f);
        rightRectTransform.DOLocalMoveX(900f,0.8f).SetEase(Ease.OutSine);
        // Both panels take 0.8 s. The callback hangs only on the left tween, which ends with the
        // right one.
        leftRectTransform.DOLocalMoveX(-900f,0.8f).SetEase(Ease.OutSine).OnComplete(()=>
        {
            gameObject.SetActive(false);

            if (delegateDoor != null)
            {
                delegateDoor();
            }
        });


        Sound.Instance.playSound("menuOpen");
    }

    public void closeDoor(DelegateDoor delegateDoor = null)
    {
        rightRectTransform.DOKill(false);
        leftRectTransform.DOKill(false);
        backgroundImage.DOKill(false);

        // The start pose is the open one: panels at ±900 and background transparent. They slide in
        // to ±331 while the background fades to 0.6.
        backgroundImage.DOFade(0f,0);
        rightRectTransform.DOLocalMoveX(900f,0);
        leftRectTransform.DOLocalMoveX(-900f,0);

        gameObject.SetActive(true);

        backgroundImage.DOFade(0.6f,0.6f);
        rightRectTransform.DOLocalMoveX(331f,0.8f).SetEase(Ease.OutSine);
        leftRectTransform.DOLocalMoveX(-331f,0.8f).SetEase(Ease.OutSine).OnComplete(()=>
        {
            if (delegateDoor != null)
            {
                delegateDoor();
            }
        });


        Sound.Instance.playSound("menuOpen");
    }

    /// <summary>
    /// Signature of the completion callbacks passed to openDoor and closeDoor.
    /// </summary>
    public delegate void DelegateDoor();
}
