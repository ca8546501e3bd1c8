/*
 * Manages the level editor's designs through a singleton. It loads JSON into Level.Instance.json
 * from a template or from PlayerPrefs, rebuilds the level with GameLoop.setLevel(true), and saves
 * to the key "designJson-" plus designLevel minus 1. createDesign numbers new designs through the
 * "designLast" counter. changeColor sets the colour that CubeCell.down writes into cells.
 */
using UnityEngine;

public class Design : MonoBehaviour {

    public static Design Instance;

    public bool isDesign;
    public int designLevel = 1;

    // Use this for initialization
    void Awake() {
        Instance = this;
    }


    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// With no slot 0 saved, seeds from the cube3 template, builds it and saves it to the current
    /// slot. Otherwise it loads the current slot. Either way the level is rebuilt at the end.
    /// </summary>
    public void startDesign() {

        DesignMenu.Instance.designText.text = "Design " + designLevel;

        if (!PlayerPrefs.HasKey("designJson-0")) {
            Level.Instance.json = new JSONObject(Level.Instance.cube3Json);
            GameLoop.Instance.setLevel(true);
            save();
        } else
            Level.Instance.json = new JSONObject(PlayerPrefs.GetString("designJson-" + (designLevel - 1)));

        GameLoop.Instance.setLevel(true);
    }

    public void createDesign(string cubeLoc) {

        // GetInt returns 0 for a missing key, so on first use the counter becomes 1 and the design
        // saves to "designJson-0".
        PlayerPrefs.SetInt("designLast", PlayerPrefs.GetInt("designLast") + 1);
        designLevel = PlayerPrefs.GetInt("designLast");

        DesignMenu.Instance.designText.text = "Design " + designLevel;

        if (cubeLoc == "cube3")
            Level.Instance.json = new JSONObject(Level.Instance.cube3Json);
        else if (cubeLoc == "cube4")
            Level.Instance.json = new JSONObject(Level.Instance.cube4Json);

        GameLoop.Instance.setLevel(true);

        save();
    }

    /// <summary>
    /// Any other string keeps the current JSON, which is still rebuilt and saved over the current
    /// slot.
    /// </summary>
    public void reset(string cubeLoc) {
        if (cubeLoc == "cube3")
            Level.Instance.json = new JSONObject(Level.Instance.cube3Json);
        else if (cubeLoc == "cube4")
            Level.Instance.json = new JSONObject(Level.Instance.cube4Json);
        else if (cubeLoc == "cube5") {
            Level.Instance.json = new JSONObject(Level.Instance.cube5Json);
            Debug.Log(Level.Instance.json.ToString());

        }




        GameLoop.Instance.setLevel(true);

        save();
    }

    public void save() {
        // Runs before the JSON is serialized, so anything it changes in Level.Instance.json is
        // included in the saved string.
        Level.Instance.setCubeLevel(0);

        // For example, designLevel 3 writes to "designJson-2".
        PlayerPrefs.SetString("designJson-" + (designLevel - 1), Level.Instance.json.ToString());
    }

    public void changeColor(string colorLoc) {
        if (Instance.isDesign) {
            GameLoop.Instance.nowColor = colorLoc;
            // Outside design mode nothing changes. The dictionary indexer throws if the colour has
            // no material entry.
            GameLoop.Instance.nowMaterial = AssetsKeep.Instance.materialDictionary[colorLoc];
        }
    }
}
