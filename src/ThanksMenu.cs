/*
 * Credits screen whose content scrolls on a looping tween only while the screen is open.
 */
using UnityEngine;
using DG.Tweening;

public class ThanksMenu : MonoBehaviour {

    static public ThanksMenu Instance;

    public CanvasGroup canvasGroup;

    public RectTransform rectTransform;

    Tweener tweener;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {

        // Builds the 30 s move to Y 1250 once, restarting forever, then pauses it; open plays it
        // and close pauses it after the fade, so it resumes where it stopped.
        tweener = rectTransform.DOLocalMoveY(1250,30,false).SetEase(Ease.OutSine).SetLoops( -1, LoopType.Restart);

        tweener.Pause();
        gameObject.SetActive(false);
	}
	
    public void OnClickExit(){
        GameMenu.Instance.closeMenu();
        closeMenu();
    }

    void openMenuOther(){
        tweener.Play();
    }
    void closeMenuOther(){
        tweener.Pause();
    }

    public void openMenu(){
        gameObject.SetActive(true);
        openMenuOther();
        SA.Analytics.Google.Manager.Client.SendScreenHit(gameObject.name);
        canvasGroup.DOFade(1, 0.3f).OnComplete(() => {

        });
    }

    public void closeMenu(){
        canvasGroup.DOFade(0, 0.3f).OnComplete(() => {
            closeMenuOther();
            gameObject.SetActive(false);
        });
    }
}
