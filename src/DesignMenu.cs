/*
 * Switches the editor screen between the main game and a level designer, and inside the designer
 * between editing and a test run. Each toggle flips a local flag, shows or hides the matching
 * canvas groups and button labels, and pushes the new mode into the GameLoop.Instance and
 * Design.Instance singletons. decLevel and incLevel move Design.Instance.designLevel between 1 and
 * the PlayerPrefs value "designLast", then rebuild the design with startDesign.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DesignMenu : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake so other scripts can reach this component without a scene search.
    /// </summary>
    public static DesignMenu Instance;

    public Text designText;

    public CanvasGroup designCanvasGroup;
    public CanvasGroup exportCanvasGroup;

    public CanvasGroup toolDesignCanvasGroup;
    public CanvasGroup toolGameCanvasGroup;

    public InputField exportInputField;

    public Text designButtonText;
    public Text playTestButtonText;

    /// <summary>
    /// Local mirrors of which panel or mode is open; each toggle below flips one of them and
    /// derives panel visibility from it.
    /// </summary>
    bool isOpenDesing;
    bool isGame;
    bool isOpenExport;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Both panels start hidden; only the toggles below show them.
        designCanvasGroup.gameObject.SetActive(false);
        exportCanvasGroup.gameObject.SetActive(false);
    }

    public void toogleDesing()
    {
        isOpenDesing = !isOpenDesing;
        GameMenu.Instance.toolCanvasGroup.gameObject.SetActive(!isOpenDesing);
        designCanvasGroup.gameObject.SetActive(isOpenDesing);
        // The export panel is forced shut on every designer switch, so the next toogleExport
        // always opens it.
        isOpenExport = false;
        exportCanvasGroup.gameObject.SetActive(false);

        GameLoop.Instance.isGame = !isOpenDesing;
        Design.Instance.isDesign = isOpenDesing;

        // The selected material and color are cleared so a choice made in one mode does not carry
        // into the other.
        GameLoop.Instance.nowMaterial = null;
        GameLoop.Instance.nowColor = string.Empty;

        if (!isOpenDesing)
        {
            designButtonText.text = "Design";

            GameLoop.Instance.cube.gameObject.SetActive(true);

            // getJson runs before setLevel(true), so the game level is rebuilt only after that
            // step has run.
            Level.Instance.getJson();
            GameLoop.Instance.setLevel(true);

        }
        else
        {
            designButtonText.text = "Main";
            Design.Instance.startDesign();
        }

        toolDesignCanvasGroup.gameObject.SetActive(isOpenDesing);
        toolGameCanvasGroup.gameObject.SetActive(!isOpenDesing);

        // Opening or closing the designer always leaves play-test mode off, so the next
        // tooglePlayTest starts it.
        isGame = false;
        playTestButtonText.text = "Play(Test)";

    }

    public void tooglePlayTest()
    {
        // Entering a test run calls setLevel; leaving it restarts the level, resets the cube and
        // closes the cube if it was left open.
        isGame = !isGame;
        GameLoop.Instance.isGame = isGame;
        GameLoop.Instance.nowMaterial = null;
        GameLoop.Instance.nowColor = string.Empty;

        toolDesignCanvasGroup.gameObject.SetActive(!isGame);
        toolGameCanvasGroup.gameObject.SetActive(isGame);

        if (isGame)
        {
            playTestButtonText.text = "Design";
            GameLoop.Instance.setLevel();
        }
        else
        {
            playTestButtonText.text = "Play(Test)";
            GameLoop.Instance.startLevel();
            GameLoop.Instance.cube.reset();

            if (GameLoop.Instance.cube.isOpen)
            {
                GameLoop.Instance.cube.toogleCube();
            }
        }

        GameLoop.Instance.isGame = isGame;

    }

    public void toogleExport()
    {
        isOpenExport = !isOpenExport;
        exportCanvasGroup.gameObject.SetActive(isOpenExport);
        GameLoop.Instance.cube.gameObject.SetActive(!isOpenExport);

        // The field is refilled from the first entry of the "level" field of Level.Instance.json
        // on both opening and closing.
        exportInputField.text = Level.Instance.json.GetField("level")[0].ToString();
    }

    public void decLevel()
    {
        // designLevel never drops below 1; at 1 it stays 1, but startDesign still reruns.
        if (Design.Instance.designLevel > 1)
        {
            Design.Instance.designLevel--;
        }

        Design.Instance.startDesign();
    }

    public void incLevel()
    {
        // If "designLast" was never saved, GetInt returns 0, so designLevel cannot increase.
        if (Design.Instance.designLevel < PlayerPrefs.GetInt("designLast"))
        {
            Design.Instance.designLevel++;
        }

        Design.Instance.startDesign();
    }
}
