using UnityEngine;

public class TopMenu : MonoBehaviour {

    static public TopMenu Instance;

    public GameObject[] menuGameObjectArr;

	/// <summary>
	/// Every menu is activated here so each one's Awake runs and sets its Instance before any Start
	/// uses them.
	/// </summary>
	void Awake () {
		
        Instance = this;
        foreach (GameObject menu in menuGameObjectArr)
		{
			menu.SetActive(true);
		}

	}

	// Use this for initialization
	void Start () {
		
    
	}

    // Update is called once per frame
    void Update()
    {
		// GetKeyDown is true only in the frame the key goes down, so one press steps back one screen.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // Checks run top-down, so an overlay such as the video closes before the menus under
            // it.
            if(MainMenu.Instance.videoCanvasGroup!=null && MainMenu.Instance.videoCanvasGroup.gameObject.activeSelf){
                MainMenu.Instance.OnClickCloseVideo();
            
            }else if(LevelMenu.Instance.gameObject.activeSelf){
                LevelMenu.Instance.OnClickClose();

            }else if(PauseMenu.Instance.gameObject.activeSelf){
                PauseMenu.Instance.closeMenu();

            }else if(ShopMenu.Instance.gameObject.activeSelf){
                ShopMenu.Instance.onClickClose();

            }else if(ThanksMenu.Instance.gameObject.activeSelf){
                ThanksMenu.Instance.OnClickExit();

            }else if(GameMenu.Instance.gameObject.activeSelf){
                GameMenu.Instance.closeMenu();

            }else if(MainMenu.Instance.gameObject.activeSelf){

				Application.Quit();


            }


			return;
		}



    }
}
