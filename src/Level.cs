/*
 * Loads the level data from the "level" text asset into a JSON object. It sets lastLevel to the
 * number of entries and level to the saved "nowLevel" plus one. getFirstCubeLevel maps a level
 * number to the entry at lastLevel minus that number. getCubeLevel turns one entry into GameLoop's
 * levelDictionary and path. setCubeLevel works the other way: it writes the current cube's cell
 * types back into an entry, rebuilds that entry's point lists by colour, then reloads entry 0.
 * Awake fills the three all-closed templates before it reads the asset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Level : MonoBehaviour
{
    public static Level Instance;
    /// <summary>
    /// A 1-based level number. getJson replaces it with the saved progress.
    /// </summary>
    public int level = 1;
    public int lastLevel;

    /// <summary>
    /// The six side keys. Every loop here and in GameLoop walks the sides in this order.
    /// </summary>
    public string[] sideArr = new string[] { "a", "b", "c", "d", "e", "f" };

    /// <summary>
    /// Cells per side of the entry loaded last, taken from side "a". GameLoop picks its cube from
    /// this value.
    /// </summary>
    public int cellCount;

    /**********************level*********************************/
    public string cube3Json;
    public string cube4Json;
    public string cube5Json;
    /************************************************************/
    public JSONObject json = new JSONObject();

    void Awake()
    {
        Instance = this;
        setValue();

        getJson();
    }

    void Start()
    {
    }

    public void getJson()
    {
        TextAsset jsonFile = Resources.Load("level") as TextAsset;
        json = new JSONObject(jsonFile.text, -2, false, false);

        Debug.Log(json.GetField("level").Count);
        // lastLevel is the number of entries, which is the highest level getFirstCubeLevel can
        // map.
        lastLevel = json.GetField("level").Count;

        Debug.Log(PlayerPrefs.GetInt("nowLevel") + 1);
        // A missing "nowLevel" key reads as 0, so a fresh install starts at level 1.
        level = PlayerPrefs.GetInt("nowLevel") + 1;
    }

    /// <summary>
    /// Builds an all-closed layout with 10 slots per side: slot 0 plus nine cells.
    /// </summary>
    private Dictionary<string, string[]> setArrayClose()
    {
        Dictionary<string, string[]> dictLoc = new Dictionary<string, string[]>();
        for (int i = 0; i < sideArr.Length; i++)
        {
            dictLoc.Add(sideArr[i], new string[10]);
            for (int j = 0; j <= 9; j++)
            {
                dictLoc[sideArr[i]][j] = "close";
            }
        }
        return dictLoc;
    }

    public void getFirstCubeLevel(int indexLevel)
    {
        // Entries are counted from the end. With 50 entries, level 1 reads entry 49 and level 50
        // reads entry 0. The level must lie between 1 and lastLevel.
        indexLevel = lastLevel - indexLevel;

        getCubeLevel(indexLevel);
    }

    public void getCubeLevel(int indexLevel)
    {
        Dictionary<string, string[]> dictLoc = new Dictionary<string, string[]>();
        // Side "a"'s length is used for all six sides, so every side in an entry needs the same
        // cell count.
        cellCount = json.GetField("level")[indexLevel].GetField("cube").GetField("a").Count;
        for (int i = 0; i < sideArr.Length; i++)
        {
            // One extra slot is added, and slot 0 is filled with "close", so index j matches cell
            // names such as "a1".
            dictLoc.Add(sideArr[i], new string[cellCount + 1]);
            for (int j = 0; j <= cellCount; j++)
            {
                if (j == 0)
                {
                    dictLoc[sideArr[i]][j] = "close";
                }
                else
                {
                    dictLoc[sideArr[i]][j] = json.GetField("level")[indexLevel].GetField("cube").GetField(sideArr[i])[j - 1].str;
                }
            }
        }
        GameLoop.Instance.levelDictionary = dictLoc;


        // Each point list is copied item by item in its stored order. GameLoop reads items 0 to 2.
        int countLoc = json.GetField("level")[indexLevel].GetField("point").Count;
        List<List<string>> pathLoc = new List<List<string>>();
        for (int i = 0; i < countLoc; i++)
        {
            pathLoc.Add(new List<string>(new string[json.GetField("level")[indexLevel].GetField("point")[i].Count]));
            for (int j = 0; j < json.GetField("level")[indexLevel].GetField("point")[i].Count; j++)
            {
                pathLoc[pathLoc.Count - 1][j] = json.GetField("level")[indexLevel].GetField("point")[i][j].str;
            }
        }
        GameLoop.Instance.path = pathLoc;
    }

    /// <summary>
    /// Writes every cell's type back into the entry. Each colour seen for the first time opens a
    /// point list [colour, cell name], and later cells of that colour are added to it. With red at
    /// a2 and then b5, the list is ["red","a2","b5"]. The order follows sideArr, then the cell
    /// index.
    /// </summary>
    public void setCubeLevel(int indexLevel)
    {

        Dictionary<string, int> dictLoc = new Dictionary<string, int>();
        List<List<string>> pathLoc = new List<List<string>>();

        cellCount = json.GetField("level")[indexLevel].GetField("cube").GetField("a").Count;
        for (int i = 0; i < sideArr.Length; i++)
        {
            for (int j = 0; j <= cellCount; j++)
            {
                if (j == 0)
                {
                    continue;
                }
                else
                {
                    json.GetField("level")[indexLevel].GetField("cube").GetField(sideArr[i])[j - 1].str = GameLoop.Instance.cube.cube[sideArr[i]][j].type;
                    if (GameLoop.Instance.cube.cube[sideArr[i]][j].type != "open" && GameLoop.Instance.cube.cube[sideArr[i]][j].type != "close")
                    {
                        string collorVal = GameLoop.Instance.cube.cube[sideArr[i]][j].type;
                        if (dictLoc.ContainsKey(collorVal))
                        {
                            pathLoc[dictLoc[collorVal]].Add(GameLoop.Instance.cube.cube[sideArr[i]][j].name);
                        }
                        else
                        {
                            pathLoc.Add(new List<string>());
                            pathLoc[pathLoc.Count - 1].Add(collorVal);
                            pathLoc[pathLoc.Count - 1].Add(GameLoop.Instance.cube.cube[sideArr[i]][j].name);
                            dictLoc.Add(collorVal, pathLoc.Count - 1);
                        }
                    }
                }
            }
        }

        // The old point array is replaced, not merged, so removed colours disappear from the
        // entry.
        json.GetField("level")[indexLevel].SetField("point", new JSONObject(JSONObject.Type.ARRAY));
        for (int i = 0; i < pathLoc.Count; i++)
        {
            JSONObject subObject = new JSONObject(JSONObject.Type.ARRAY);
            for (int j = 0; j < pathLoc[i].Count; j++)
            {
                subObject.Add(pathLoc[i][j]);
            }

            json.GetField("level")[indexLevel].GetField("point").Add(subObject);
        }

        // Loads entry 0 back into GameLoop's levelDictionary and path.
        getCubeLevel(0);
    }


    private void setValue()
    {
        // An all-closed 9-cell layout with no points, in the same shape as a level file entry.
        // cube4Json and cube5Json do the same for 16 and 25 cells.
        cube3Json = @"{
	""level"":[{
			""cube"":{
				""a"":[""close"", ""close"", ""close"",
				 	 ""close"", ""close"", ""close"", 
				 	 ""close"", ""close"", ""close""],

				""b"":[""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close""],

				""c"":[""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close""],

				""d"":[""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close""],

				""e"":[""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close""],

				""f"":[""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close""],
			},
			""point"":[],
		},]
}";

        cube4Json = @"{
	""level"":[{
			""cube"":{
				""a"":[""close"", ""close"", ""close"", ""close"",
				 	 ""close"", ""close"", ""close"", ""close"",
				 	 ""close"", ""close"", ""close"", ""close"",
				 	 ""close"", ""close"", ""close"", ""close"",],

				""b"":[""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",],

				""c"":[""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",],

				""d"":[""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",],

				""e"":[""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",],

				""f"":[""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",
					 ""close"", ""close"", ""close"", ""close"",],
			},
			""point"":[],
		},]
}";

        cube5Json = @"{""level"":[{""cube"":{""a"":[""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close""],""b"":[""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close""],""c"":[""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close""],""d"":[""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close""],""e"":[""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close""],""f"":[""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close"",""close""]},""point"":[]}]}";
    }
}
