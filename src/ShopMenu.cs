/*
 * Shop screen that remembers which screen opened it: openMenu stores the caller's name and fades
 * in, and onClickClose reopens the main or level menu by that name before fading out. The
 * restore-purchase button appears only on iPhone.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShopMenu : MonoBehaviour {
    static public ShopMenu Instance;

    public CanvasGroup canvasGroup;

    public Text[] priceTextArr;

    public Button removeadsOpenalllevelButton;

    public Button restorePurchaseButton;

    public string whichMenu = "main";

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start () {

        restorePurchaseButton.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
        gameObject.SetActive(false);
    }

    public void onClickClose()
    {
        // Any other name opens nothing before the shop closes.
        if(whichMenu == "main"){
            MainMenu.Instance.openMenu();
        }else if(whichMenu == "level"){
            LevelMenu.Instance.openMenu();
        }
        closeMenu();
    }



    void openMenuOther()
    {

    }

    void closeMenuOther()
    {

    }

    public void openMenu(string whichMenuLoc)
    {
        whichMenu = whichMenuLoc;
        gameObject.SetActive(true);
        openMenuOther();
        SA.Analytics.Google.Manager.Client.SendScreenHit(gameObject.name);
        canvasGroup.DOFade(1, 0.3f).OnComplete(() => {

        });
    }

    public void closeMenu()
    {
        canvasGroup.DOFade(0, 0.3f).OnComplete(() => {
            closeMenuOther();
            gameObject.SetActive(false);
        });
    }

}
