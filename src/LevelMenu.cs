/*
 * Runs the level-select screen. Opening hides the two ivy objects and loads the scroller with a
 * position taken from saved "nowLevel" progress. OnClickClose returns to MainMenu, shows the ivy
 * again and clears the scroller before fading out. closeMenu only fades and restores the ivy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelMenu : MonoBehaviour {

    public static LevelMenu Instance;

    public CanvasGroup canvasGroup;

    public GameObject ivyGameObject1;
    public GameObject ivyGameObject2;

    public CanvasGroup popupCanvasGroup;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
    }

    void openMenuOther()
    {
        ivyClose();

        // Integer division already floors, so nowLevel 7 gives 3, which is passed to LoadData.
        int nowLevelLoc = Mathf.FloorToInt(PlayerPrefs.GetInt("nowLevel") / 2);
        ScrollerGame.MultipleCell.Instance.LoadData(nowLevelLoc);

    }

    void closeMenuOther()
    {

    }

    public void OnClickClose()
    {
        MainMenu.Instance.openMenu();

        ivyOpen();

        // The scroller is emptied here and refilled by LoadData on the next open.
        ScrollerGame.MultipleCell.Instance.scroller.ClearAll();

        canvasGroup.DOFade(0, 0.5f).OnComplete(() =>
        {
            closeMenuOther();
            gameObject.SetActive(false);
        });
    }

    public void OnClickGotoShop()
    {
        popupCanvasGroup.DOFade(0, 0.3f).OnComplete(() =>
        {
            popupCanvasGroup.gameObject.SetActive(false);
        });

        // Unlike GameMenu's version, this leaves the level screen open behind the shop.
        ShopMenu.Instance.openMenu("level");
    }

    public void ivyClose()
    {
        ivyGameObject1.SetActive(false);
        ivyGameObject2.SetActive(false);
    }

    public void ivyOpen()
    {
        ivyGameObject1.SetActive(true);
        ivyGameObject2.SetActive(true);
    }

    public void openMenu()
    {
        gameObject.SetActive(true);

        openMenuOther();
        SA.Analytics.Google.Manager.Client.SendScreenHit(name);
        canvasGroup.DOFade(1, 0.5f).OnComplete(() =>
        {

        });
    }

    public void closeMenu()
    {
        // The fade has zero duration, so the panel disappears without animation. Unlike
        // OnClickClose, this neither opens MainMenu nor clears the scroller.
        canvasGroup.DOFade(0, 0).OnComplete(() =>
        {
            ivyOpen();

            closeMenuOther();
            gameObject.SetActive(false);
        });
    }
}
