/*
 * Runs the cube puzzle's level loop. Start waits for the three prepared cubes to report isDone,
 * then setLevel has Level fill levelDictionary and path, shows the cube whose cell count matches,
 * paints every cell from levelDictionary and files each cell name under its type in downPressCell.
 * After a move, checkLevel gets a colour. checkPath then runs a depth-first search from each
 * path's start cell to its end cell over neighbours of that colour. When every path connects,
 * nextlevel runs the door transition and advances the level. On level 1 a fixed list of tutorial
 * steps is walked one call at a time by nextTutorial.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using SA.Analytics.Google;

public class GameLoop : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Level writes levelDictionary and path through this reference, so GameLoop's
    /// Awake has to run before Level loads a level.
    /// </summary>
    public static GameLoop Instance;
    public GameObject textPrefab;

    /// <summary>
    /// Holds one flag per path, set when that path connects and cleared when it breaks, so
    /// "runComplete" plays once per connection and not on every check.
    /// </summary>
    private bool[] soundStateArray;

    public bool isDone;
    public bool isEndGame;

    public GameObject cubeParentGameObject;
    public Cube cube3;
    public Cube cube4;
    public Cube cube5;

    public Cube cube;

    public Material nowMaterial;
    public string nowColor;

    public bool isGame;

    /// <summary>
    /// Maps a side letter to that side's cell types. Slot 0 holds only a "close" placeholder and
    /// slots 1 to cellCount hold the cells. Each value is "close", "open" or a colour key.
    /// </summary>
    public Dictionary<string, string[]> levelDictionary = new Dictionary<string, string[]>();
    /// <summary>
    /// Each inner list comes from a level's "point" entry. checkPath reads item 0 as the colour,
    /// item 1 as the start cell name and item 2 as the end cell name, for example "a1".
    /// </summary>
    public List<List<string>> path = new List<List<string>>();
    /// <summary>
    /// Maps a cell type to the names of the cells that have it. downPressCellAdd keeps each name in
    /// a single list.
    /// </summary>
    public Dictionary<string, List<string>> downPressCell = new Dictionary<string, List<string>>();

    //action
    public int fingerDown;

    int adsCount;

    /******************************tutorial*****************************/
    public List<string> tutorialPathList = new List<string>();
    /// <summary>
    /// Index of the tutorial step now shown. -1 means no step has been shown yet, so the first
    /// nextTutorial call has nothing to hide.
    /// </summary>
    public int tutorialI = -1;

    void Awake()
    {
        Instance = this;
        // All three cubes are switched on so each can run its own setup and set isDone. Start and
        // startLevelIEnumerator wait on those flags.
        cube3.gameObject.SetActive(true);
        cube4.gameObject.SetActive(true);
        cube5.gameObject.SetActive(true);
        isGame = false;
    }

    IEnumerator Start()
    {
        // Checks every 0.1 s until all three cubes have set isDone.
        while (!cube3.isDone || !cube4.isDone || !cube5.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }

        defaultCube();
        // Passing false loads and paints the level but keeps the chosen cube hidden.
        setLevel(false);
        isDone = true;
    }

    void defaultCube()
    {
        Instance.cube3.rotation.enabled = false;
        Instance.cube4.rotation.enabled = false;
        Instance.cube5.rotation.enabled = false;

        Instance.cube3.cubeRotationEnable();
        Instance.cube4.cubeRotationEnable();
        Instance.cube5.cubeRotationEnable();

        // Every cube is reset to scale 5, and the parent is placed at the z value held by
        // MainMenu, before a level is loaded.
        cube3.transform.localScale = cube4.transform.localScale = cube5.transform.localScale = new Vector3(5, 5, 5);
        cubeParentGameObject.transform.position = new Vector3(0, -0.5f, MainMenu.Instance.cubeParentZ);
    }

    /// <summary>
    /// Waits for the cubes, then closes the door over the level number. The menu swap runs in the
    /// close callback. The door reopens two seconds later from a separate coroutine, while
    /// startLevel and cube.reset run at once behind it.
    /// </summary>
    public IEnumerator startLevelIEnumerator()
    {
        while (!cube3.isDone || !cube4.isDone || !cube5.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }

        DoorMenu.Instance.showLevel(Level.Instance.level);
        DoorMenu.Instance.closeDoor(() => {
            LevelMenu.Instance.closeMenu();
            GameMenu.Instance.openMenu();
        });

        StartCoroutine(startDoorAnimation());

        startLevel();
        cube.reset();

        GameMenu.Instance.tutorialController();
    }

    IEnumerator startDoorAnimation()
    {
        yield return new WaitForSeconds(2);

        DoorMenu.Instance.openDoor(() =>
        {
            Debug.Log("açıldı");
        });
    }

    /// <summary>
    /// Reloads the current level from its data, which throws away every colour the player has
    /// placed.
    /// </summary>
    public void reset()
    {
        startLevel();
        cube.reset();
    }

    public void startLevel()
    {
        defaultCube();

        isGame = true;
        // setLevel is called after isGame is set to true, so colour cells are painted closed and
        // the player does not see them.
        setLevel();

        GameMenu.Instance.levelText.text = "Level " + Level.Instance.level;

        inAppControll();

        GameMenu.Instance.clearButton.interactable = true;
    }

    public void inAppControll()
    {
        //cube rotasyon
        var norAds = true;
        if (norAds)
        {
            cube.rotationShop.enabled = false;
            cube.cubeRotation.enabled = true;

            GameMenu.Instance.popupCanvasGroup.gameObject.SetActive(false);
        }
        else
        {
            cube.rotationShop.enabled = true;
            cube.cubeRotation.enabled = false;

            GameMenu.Instance.popupCanvasGroup.gameObject.SetActive(true);
            GameMenu.Instance.popupCanvasGroup.DOFade(1, 1.5f);

            // The preference is written right after the sound, so the sound plays only while the
            // "shopEnter" key is missing.
            if (!PlayerPrefs.HasKey("shopEnter"))
            {
                Sound.Instance.playSound("shopEnter", 0.7f);
                PlayerPrefs.SetString("shopEnter", "true");
            }
        }
    }

    /// <summary>
    /// Clears the per-level state first. In design mode it loads entry 0 instead of mapping the
    /// level number to an entry.
    /// </summary>
    public void setLevel(bool isActive = true)
    {
        GameMenu.Instance.resetLevel();
        resetCamera();
        downPressCell.Clear();
        nowMaterial = null;
        nowColor = string.Empty;
        fingerDown = 0;

        if (!Design.Instance.isDesign)
        {
            Level.Instance.getFirstCubeLevel(Level.Instance.level);
        }
        else
        {
            Level.Instance.getCubeLevel(0);
        }
        // Gives one "not yet connected" flag to each path of the new level.
        soundStateArray = new bool[path.Count];
        for (int i = 0; i < path.Count; i++)
        {
            soundStateArray[i] = false;
        }

        cube3.gameObject.SetActive(false);
        cube4.gameObject.SetActive(false);
        cube5.gameObject.SetActive(false);

        // Chooses the cube by cells per side: 9 gives cube3, 16 gives cube4 and 25 gives cube5.
        // Any other count leaves the cube chosen before.
        if (Level.Instance.cellCount == 9)
            cube = cube3;
        else if (Level.Instance.cellCount == 16)
            cube = cube4;
        else if (Level.Instance.cellCount == 25)
            cube = cube5;

        cube.gameObject.SetActive(isActive);

        if (isActive)
        {
            cube.cubeRotationEnable();
        }
        GameMenu.Instance.setRun();

        if (levelDictionary != null)
        {
            // The side "a" array includes slot 0, so j runs from 1 to the cell count. For example,
            // length 10 gives cells 1 to 9.
            int indexBound = cube.cube["a"].Length;

            for (int i = 0; i < Level.Instance.sideArr.Length; i++)
            {
                for (int j = 1; j <= indexBound - 1; j++)
                {
                    string nowLoc = levelDictionary[Level.Instance.sideArr[i]][j];

                    // The renderer is hidden and the "close" material is set before the type is
                    // applied, so nothing from the last level stays on the cell.
                    cube.cube[Level.Instance.sideArr[i]][j].meshRenderer.enabled = false;
                    cube.cube[Level.Instance.sideArr[i]][j].meshRenderer.material.mainTexture = null;
                    cube.cube[Level.Instance.sideArr[i]][j].meshRenderer.material = AssetsKeep.Instance.materialDictionary["close"];
                    cube.cube[Level.Instance.sideArr[i]][j].type = nowLoc;

                    // A value other than "close" or "open" is a colour key. It becomes the cell's
                    // downColor, and the colour is shown only during the preload, when isGame is
                    // false.
                    if (nowLoc != "close" && nowLoc != "open")
                    {
                        cube.cube[Level.Instance.sideArr[i]][j].downColor = nowLoc;

                        if (!Instance.isGame)
                        {
                            cube.cube[Level.Instance.sideArr[i]][j].meshRenderer.material = AssetsKeep.Instance.materialDictionary[nowLoc];
                        }
                        else
                        {
                            cube.cube[Level.Instance.sideArr[i]][j].meshRenderer.material = AssetsKeep.Instance.materialDictionary["close"];
                        }
                    }
                    else
                    {
                        // Closed and open cells carry no colour, so controlPath never walks
                        // through them until a colour is placed on them.
                        cube.cube[Level.Instance.sideArr[i]][j].downColor = string.Empty;
                        if (nowLoc == "open")
                            cube.cube[Level.Instance.sideArr[i]][j].meshRenderer.material = AssetsKeep.Instance.materialDictionary[nowLoc];

                        cube.cube[Level.Instance.sideArr[i]][j].setOpenBlock(nowLoc);
                        cube.cube[Level.Instance.sideArr[i]][j].setBlock(nowLoc);
                    }

                    cube.cube[Level.Instance.sideArr[i]][j].setRun(nowLoc);
                    cube.cube[Level.Instance.sideArr[i]][j].setLightRun(true);
                    // The name is the side letter plus the index, for example "b7", and it is
                    // filed under the cell's type.
                    downPressCellAdd(nowLoc, Level.Instance.sideArr[i] + j);


                    if (nowLoc != "close" && nowLoc != "open")
                    {
                        // Colour cells get an emission texture looked up by their colour key.
                        cube.cube[Level.Instance.sideArr[i]][j].runCell.cellMeshRenderer.material.SetTexture("_EmissionMap", AssetsKeep.Instance.startEndEmisiveTextureDictionary[nowLoc]);
                    }

                }
            }

            isEndGame = false;


            GameLoop.Instance.startTutorial();

            SA.Analytics.Google.Manager.Client.SendScreenHit("Level " + Level.Instance.level);
        }

        // The tutorial text shows only on level 1.
        GameMenu.Instance.tutorialTextRectTransform.gameObject.SetActive(Level.Instance.level == 1);
    }

    /// <summary>
    /// Clears the isControl visited flags on every cell. checkPath calls it before each path
    /// search, so marks from one search do not block the next.
    /// </summary>
    private void cellControlReset()
    {
        int indexBound = cube.cube["a"].Length;

        for (int i = 0; i < Level.Instance.sideArr.Length; i++)
        {
            for (int j = 1; j <= indexBound - 1; j++)
            {
                cube.cube[Level.Instance.sideArr[i]][j].isControl = false;
            }
        }
    }

    /// <summary>
    /// Removes only from the lists, not from the dictionary itself, so it can run while looping
    /// over the dictionary.
    /// </summary>
    private void downPressCellRemove(string nameLoc)
    {
        foreach (var item in downPressCell)
        {
            item.Value.Remove(nameLoc);
        }
    }

    /// <summary>
    /// The name is removed from every list first, so giving a cell a new type moves it from the old
    /// list to the new one.
    /// </summary>
    public void downPressCellAdd(string downColorLoc, string nameLoc)
    {
        downPressCellRemove(nameLoc);

        if (!downPressCell.ContainsKey(downColorLoc))
        {
            downPressCell.Add(downColorLoc, new List<string>());
        }
        downPressCell[downColorLoc].Add(nameLoc);
    }

    /// <summary>
    /// For each cell filed under the path's colour, an open cell gets its light state set, and a
    /// cell whose downColor matches the colour just pressed starts or stops its light animation.
    /// </summary>
    private void runAnim(bool stateLoc, string downColorLoc, string clickDownColorLoc)
    {
        if (downPressCell.ContainsKey(downColorLoc))
        {
            foreach (var item in downPressCell[downColorLoc])
            {
                // The first character is the side, and the rest is parsed as the index: "c12"
                // gives side "c", index 12.
                string sideVal = item.Substring(0, 1);
                int indexVal = int.Parse(item.Substring(1, item.Length - 1));


                if (cube.cube[sideVal][indexVal].type == "open")
                {
                    cube.cube[sideVal][indexVal].setLightRun(stateLoc);
                }

                if (clickDownColorLoc == cube.cube[sideVal][indexVal].downColor)
                {

                    if (stateLoc)
                    {
                        cube.cube[sideVal][indexVal].startLightAnim();
                    }
                    else
                    {
                        cube.cube[sideVal][indexVal].stopLightAnim();


                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when every path connects. With no paths it returns true.
    /// </summary>
    private bool checkPath(string downColor)
    {
        bool stateVal = true;
        for (int i = 0; i < path.Count; i++)
        {
            cellControlReset();
            // Each path entry must have at least three items, or this indexing throws.
            bool pathStateVal = controlPath(path[i][0], path[i][1], path[i][2]);
            runAnim(pathStateVal, path[i][0], downColor);

            GameMenu.Instance.completeRun(path[i][0], pathStateVal);
            // A broken path clears its sound flag, so it plays the sound again when it reconnects.
            if (!pathStateVal)
            {
                stateVal = false;
                soundStateArray[i] = false;
            }
            else if (!soundStateArray[i])
            {
                soundStateArray[i] = true;
                Sound.Instance.playSound("runComplete");
            }
        }
        return stateVal;
    }

    /// <summary>
    /// A recursive depth-first search. It marks the current cell as visited, then tries each
    /// neighbour whose downColor equals the colour. It returns true as soon as a neighbour is the
    /// end cell, and recurses into unvisited ones. For example, with path ["red","a1","a3"], a1's
    /// red neighbour a2 is entered, and a2's red neighbour a3 matches, so the search returns true.
    /// The start cell's own colour is not checked.
    /// </summary>
    private bool controlPath(string controlCollor, string start, string end)
    {
        string sideVal = start.Substring(0, 1);
        int indexVal = int.Parse(start.Substring(1, start.Length - 1));

        for (int i = 0; i < cube.cube[sideVal][indexVal].neighborCubeCell.Length; i++)
        {
            cube.cube[sideVal][indexVal].isControl = true;

            if (cube.cube[sideVal][indexVal].neighborCubeCell[i].downColor == controlCollor)
            {
                if (cube.cube[sideVal][indexVal].neighborCubeCell[i].name == end)
                {
                    return true;
                }
                else
                {
                    if (!cube.cube[sideVal][indexVal].neighborCubeCell[i].isControl)
                    {
                        bool isReached = controlPath(controlCollor, cube.cube[sideVal][indexVal].neighborCubeCell[i].name, end);
                        if (isReached)
                            return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Starts the level-complete sequence only when checkPath reports that every path connects.
    /// </summary>
    public void checkLevel(string downColor)
    {
        bool statuVal = checkPath(downColor);

        if (statuVal)
        {
            StartCoroutine(nextlevel());
        }
    }

    /// <summary>
    /// Locks rotation and sets isEndGame, then lights every cell. After 0.75 s the door closes
    /// showing the next level number. It reopens 2.5 s later and GameMenu advances the level. After
    /// level 6 an interstitial ad is shown unless the "panscube_removeads_openalllevel" preference
    /// exists.
    /// </summary>
    IEnumerator nextlevel()
    {
        cube.cubeRotationDisable();
        isEndGame = true;


        int indexBound = cube.cube["a"].Length;
        for (int i = 0; i < Level.Instance.sideArr.Length; i++)
        {
            for (int j = 1; j <= indexBound - 1; j++)
            {
                cube.cube[Level.Instance.sideArr[i]][j].startLightAnim();
            }
        }

        Sound.Instance.playSound("levelComplete");
        yield return new WaitForSeconds(0.75f);

        DoorMenu.Instance.showLevel(Level.Instance.level + 1);
        DoorMenu.Instance.closeDoor(null);

        yield return new WaitForSeconds(2.5f);

        DoorMenu.Instance.openDoor(null);

        GameMenu.Instance.incLevel();

        //in app
        if (Level.Instance.level > 6 && !PlayerPrefs.HasKey("panscube_removeads_openalllevel"))
        {
            showAds();
        }

        GameMenu.Instance.resetClearAdsCount();
    }

    /***********************************Inster*****************************/

    public void showAds()
    {
        AdMobBannerInterstitialMe.Instance.ShowBannerInsterstitial();
    }

    /*********************************fonksiyon**************************************/


    void OnTwist(TwistGesture gesture)
    {
        // Turns off automatic rotation while a twist is in progress. Each update rotates the cube
        // about the z axis by twice the twist delta. Nothing happens while no cube is chosen.
        var phaseVal = gesture.Phase;

        if (cube != null)
        {
            if (phaseVal == ContinuousGesturePhase.Started)
            {
                cube.cubeRotation.enabled = false;
            }
            else if (phaseVal == ContinuousGesturePhase.Updated)
            {
                cube.transform.RotateAround(cube.transform.position, Vector3.forward, gesture.DeltaRotation * 2f);
            }
            else if (phaseVal == ContinuousGesturePhase.Ended)
            {
                cube.cubeRotation.enabled = true;
            }
        }
    }

    void resetCamera()
    {
        // Puts the field of view back to 80 on each setLevel.
        Camera.main.fieldOfView = 80;
    }
    /***********************************fonksiyon***************************/


    public void startTutorial()
    {
        // Cells to tap in order, with two swipe steps between groups. Only the 9-cell cube runs
        // it, because endTutorial and level 1 use that cube.
        tutorialPathList = new List<string>(new string[] { "d3", "d6", "d9", "d8", "d5", "d4", "swipe1",
                                                           "a8", "a1", "a2", "a3","swipe2",
                                                           "c1", "c2", "c5"    });

        // Hides any arrows left by an earlier run before the list is used again.
        endTutorial();

        if (Level.Instance.level == 1)
        {
            // Deleting the key lets nextTutorial run. It returns early while the key exists.
            PlayerPrefs.DeleteKey("tutorial");

            tutorialI = -1;
            nextTutorial();

            if (cube != null)
            {
                cube.cubeRotationDisable();
            }
        }
        else
        {
            // Levels other than 1 mark the tutorial as done.
            PlayerPrefs.SetString("tutorial", "true");
        }


    }

    public void endTutorial()
    {
        GameMenu.Instance.arrowParentRectTransform.gameObject.SetActive(false);

        if (cube != null)
        {
            // A length of 10 means 9 cells plus slot 0, so only the 3×3 cube's arrows are hidden.
            // Cells without an arrow are skipped.
            if (cube.cube["a"].Length == 10)
            {
                for (int i = 0; i < tutorialPathList.Count; i++)
                {
                    if (!tutorialPathList[i].Contains("swipe"))
                    {
                        string cubeName = tutorialPathList[i].Substring(0, 1);
                        int cubeIndex = int.Parse(tutorialPathList[i].Substring(1, tutorialPathList[i].Length - 1));

                        if (cube.cube[cubeName][cubeIndex].arrowCell != null)
                        {
                            cube.cube[cubeName][cubeIndex].arrowCell.gameObject.SetActive(false);
                        }

                    }
                }
            }
        }
    }

    public void nextTutorial()
    {
        // Does nothing once the tutorial is marked done, or on any level other than 1.
        if (PlayerPrefs.HasKey("tutorial") || Level.Instance.level != 1)
        {
            return;
        }

        string cubeName = string.Empty;
        int cubeIndex = 0;

        // Hides the marker of the current step before moving to the next one.
        if (tutorialI >= 0)
        {
            if (!tutorialPathList[tutorialI].Contains("swipe"))
            {
                cubeName = tutorialPathList[tutorialI].Substring(0, 1);
                cubeIndex = int.Parse(tutorialPathList[tutorialI].Substring(1, tutorialPathList[tutorialI].Length - 1));
                cube.cube[cubeName][cubeIndex].arrowCell.gameObject.SetActive(false);
            }
            else
            {
                arrowTutorial(false);
            }


        }
        tutorialI++;

        if (tutorialI < tutorialPathList.Count)
        {
            if (!tutorialPathList[tutorialI].Contains("swipe"))
            {
                cubeName = tutorialPathList[tutorialI].Substring(0, 1);
                cubeIndex = int.Parse(tutorialPathList[tutorialI].Substring(1, tutorialPathList[tutorialI].Length - 1));
                cube.cube[cubeName][cubeIndex].arrowCell.gameObject.SetActive(true);
            }
            else
            {
                if (tutorialPathList[tutorialI] == "swipe1")
                {
                    // A zero-length tween places the arrow straight away. Each swipe step has its
                    // own position and angle.
                    GameMenu.Instance.arrowParentRectTransform.DOLocalMove(new Vector3(100, -400, 0), 0);
                    GameMenu.Instance.arrowParentRectTransform.localEulerAngles = new Vector3(0, 0, -180);
                }
                else if (tutorialPathList[tutorialI] == "swipe2")
                {
                    GameMenu.Instance.arrowParentRectTransform.DOLocalMove(new Vector3(315, -135, 0), 0);
                    GameMenu.Instance.arrowParentRectTransform.localEulerAngles = new Vector3(0, 0, -270);
                }
                arrowTutorial(true);
            }
        }
        else
        {
            // cubeName and cubeIndex still hold the step just hidden, which is the list's last
            // cell. The key is stored so later calls return early.
            cube.cube[cubeName][cubeIndex].arrowCell.gameObject.SetActive(false);
            PlayerPrefs.SetString("tutorial", "true");
        }
    }

    /// <summary>
    /// Showing the swipe arrow allows rotation so the player can swipe. Hiding it locks rotation so
    /// tapping is the only action on tap steps.
    /// </summary>
    public void arrowTutorial(bool state)
    {
        if (state)
        {
            GameMenu.Instance.arrowParentRectTransform.gameObject.SetActive(true);

            if (cube != null)
            {
                cube.cubeRotationEnable();
            }
        }
        else
        {
            GameMenu.Instance.arrowParentRectTransform.gameObject.SetActive(false);

            if (cube != null)
            {
                cube.cubeRotationDisable();
            }
        }
    }
}
