/*
 * Represents one cell of a face and the markers drawn on it. Start records the rest position and
 * adds a kinematic Rigidbody, which fallAnimation and resetPosition switch between physics and
 * tweening. Cube calls the create methods to build each child marker once, placed and scaled by
 * the face array length and left hidden. The set methods choose which marker is visible.
 * FixedUpdate runs an emission flash driven by the light flags. A click calls down after 0.11 s:
 * in play it paints or clears this cell, or picks its colour; in design mode it writes the
 * selected colour into the cell and saves.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class CubeCell : MonoBehaviour  {
    public CubeCell[] neighborCubeCell;

    public MeshRenderer meshRenderer;

    public bool isControl;

    private Material keepMaterial;

    /// <summary>
    /// As read by down: "open" cells can be painted, "close" cells only play a sound, and any other
    /// value makes the cell a colour source. downColor holds the painted colour, with empty meaning
    /// none.
    /// </summary>
    public string type = "close", downColor = string.Empty;

    /// <summary>
    /// Built lazily by the create methods. setRun and down also touch blockCell and openBlockCell,
    /// so all of them must exist before those calls.
    /// </summary>
    public Cell runCell, blockCell, openBlockCell, arrowCell;

    Vector3 keepStartPosition;
    Rigidbody rigidbody;

    void Start() {
        keepStartPosition = transform.localPosition;

        // Added here rather than in the editor, so fallAnimation and resetPosition need Start to
        // have run first.
        rigidbody = gameObject.AddComponent<Rigidbody>();
        rigidbody.isKinematic = true;


        // The integer overload excludes the maximum, so the mass falls between 10000 and 99999.
        rigidbody.mass = UnityEngine.Random.Range(10000, 100000);
        rigidbody.drag = 0f;
        rigidbody.angularDrag = 0f;
    }

    public void resetPosition() {
        // Made kinematic before the tweens start, so physics stops moving the cell while it slides
        // back over 0.3 s.
        rigidbody.isKinematic = true;
        transform.DOLocalMove(keepStartPosition, .3f);
        transform.DOLocalRotate(Vector3.zero, .3f);
    }

    public void fallAnimation() {
        rigidbody.isKinematic = false;
        // The integer range gives a push of -250 to -1 on y. ForceMode.Acceleration ignores mass,
        // so the random mass doesn't scale this push.
        rigidbody.AddForce(new Vector3(0, UnityEngine.Random.Range(-250, 0), 0), ForceMode.Acceleration);
    }

    /// <summary>
    /// The run marker's resting local y, recorded by createRun. The slide-in and slide-out tweens
    /// both measure from it.
    /// </summary>
    private float downAnimationPositionYKeep;
    /// <summary>
    /// Mirrors the last setLightRun value. While true, FixedUpdate skips the dim-down after a tap.
    /// </summary>
    private bool isAnimActive;
    public bool isLightFirstAnim, isLightSecondAnim, isDownLight;

    /// <summary>
    /// Ignores cubeType and places the arrow 8 units up. Its mesh rotation depends on the parent
    /// face's name; faces b, e and f keep the prefab's rotation.
    /// </summary>
    public void createOpenArrow(int cubeType) {
        if (arrowCell == null) {
            GameObject item = Instantiate(AssetsKeep.Instance.arrowPrefab);
            arrowCell = item.GetComponent<Cell>();
            // World rotation is zeroed before parenting. Assigning transform.parent keeps the
            // world pose, so the local angles afterwards depend on the parent's rotation.
            arrowCell.transform.localEulerAngles = Vector3.zero;
            arrowCell.transform.parent = transform;

            arrowCell.transform.localPosition = new Vector3(0f, 8f, 0f);

            arrowCell.cellMeshRenderer.transform.localScale = Vector3.one * .013f;

            if (transform.parent.name == "a")
                arrowCell.cellMeshRenderer.transform.localEulerAngles = new Vector3(-180f, 270f, -90f);
            else if (transform.parent.name == "b") {
            } else if (transform.parent.name == "c")
                arrowCell.cellMeshRenderer.transform.localEulerAngles = new Vector3(90f, -90f, 90f);
            else if (transform.parent.name == "d")
                arrowCell.cellMeshRenderer.transform.localEulerAngles = new Vector3(30f, -45f, 0f);
            else if (transform.parent.name == "e") {
            } else if (transform.parent.name == "f") {

            }

            arrowCell.gameObject.SetActive(false);
        }
    }

    public void createOpenBlock(int cubeType) {
        if (openBlockCell == null) {
            GameObject item = Instantiate(AssetsKeep.Instance.openBlockPrefab);
            openBlockCell = item.GetComponent<Cell>();
            openBlockCell.transform.localEulerAngles = Vector3.zero;
            openBlockCell.transform.parent = transform;

            // Only array lengths 10, 17 and 26 set an offset and scale; any other length keeps the
            // prefab's values.
            if (cubeType == 10) {
                openBlockCell.transform.localPosition = new Vector3(0f, -15f, 0f);
                openBlockCell.cellMeshRenderer.transform.localScale = Vector3.one * .47f;
            } else if (cubeType == 17) {
                openBlockCell.transform.localPosition = new Vector3(0f, -10.5f, 0f);
                openBlockCell.cellMeshRenderer.transform.localScale = Vector3.one * .345f;
            } else if (cubeType == 26) {
                openBlockCell.transform.localPosition = new Vector3(0f, -7.85f, 0f);
                openBlockCell.cellMeshRenderer.transform.localScale = Vector3.one * .28f;
            }

            // Sets the mesh child's local Euler angles to the negation of the marker's own local
            // angles, which were taken on after parenting.
            openBlockCell.cellMeshRenderer.transform.localEulerAngles = openBlockCell.transform.localEulerAngles * -1;

            // Range(0, 4) returns 0 to 3, giving a quarter turn of 0, 90, 180 or 270 degrees about
            // y.
            openBlockCell.transform.localEulerAngles += new Vector3(0, UnityEngine.Random.Range(0, 4) * 90, 0);

            openBlockCell.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds another random quarter turn on each call, hides the run marker, and shows the open
    /// block only when the argument is "open"; any other string hides it.
    /// </summary>
    public void setOpenBlock(string colorRun) {

        if (openBlockCell != null) {
            openBlockCell.transform.localEulerAngles += new Vector3(0, UnityEngine.Random.Range(0, 4) * 90, 0);

            runCell.gameObject.SetActive(false);
            openBlockCell.gameObject.SetActive(colorRun == "open");
        }

    }

    public void createBlock(int cubeType) {
        if (blockCell == null) {
            GameObject item = Instantiate(AssetsKeep.Instance.blockPrefab);
            blockCell = item.GetComponent<Cell>();
            blockCell.transform.localEulerAngles = Vector3.zero;
            blockCell.transform.parent = transform;

            if (cubeType == 10) {
                blockCell.transform.localPosition = new Vector3(0f, -15f, 0f);
                blockCell.cellMeshRenderer.transform.localScale = Vector3.one * .47f;
            } else if (cubeType == 17) {
                blockCell.transform.localPosition = new Vector3(0f, -10.5f, 0f);
                blockCell.cellMeshRenderer.transform.localScale = Vector3.one * .345f;
            } else if (cubeType == 26) {
                blockCell.transform.localPosition = new Vector3(0f, -7.85f, 0f);
                blockCell.cellMeshRenderer.transform.localScale = Vector3.one * .28f;
            }

            blockCell.cellMeshRenderer.transform.localEulerAngles = blockCell.transform.localEulerAngles * -1;

            // Reading .material gives this renderer its own material instance, so the tint applies
            // to this block only.
            blockCell.cellMeshRenderer.material.color = new Color(0.043137254901960784313725490196078f, 0.023529411764705882352941176470588f, 0.0078431372549019607843137254901961f);

            blockCell.transform.localEulerAngles += new Vector3(0, UnityEngine.Random.Range(0, 4) * 90, 0);

            blockCell.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors setOpenBlock, showing the block only for "close".
    /// </summary>
    public void setBlock(string colorRun) {

        if (blockCell != null) {
            blockCell.transform.localEulerAngles += new Vector3(0, UnityEngine.Random.Range(0, 4) * 90, 0);

            runCell.gameObject.SetActive(false);
            blockCell.gameObject.SetActive(colorRun == "close");
        }

    }

    public void createRun(int cubeType) {
        if (runCell == null) {
            GameObject item = Instantiate(AssetsKeep.Instance.runPrefab);
            runCell = item.GetComponent<Cell>();
            runCell.transform.localEulerAngles = Vector3.zero;

            runCell.transform.parent = transform;

            if (cubeType == 10) {
                runCell.transform.localPosition = new Vector3(0f, -15f, 0f);
                runCell.cellMeshRenderer.transform.localScale = Vector3.one * .51f;
            } else if (cubeType == 17) {
                runCell.transform.localPosition = new Vector3(0f, -10.5f, 0f);
                runCell.cellMeshRenderer.transform.localScale = Vector3.one * .355f;
            } else if (cubeType == 26) {
                runCell.transform.localPosition = new Vector3(0f, -7.5f, 0f);
                runCell.cellMeshRenderer.transform.localScale = Vector3.one * .278f;
            }

            // Recorded after the size-specific placement. For length 10 it is -15.
            downAnimationPositionYKeep = runCell.transform.localPosition.y;

            runCell.cellMeshRenderer.transform.localEulerAngles = runCell.transform.localEulerAngles * -1;

            runCell.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A colour counts only if it has a run material. In that case the block markers are hidden and
    /// the run snaps 1.5 below rest, for example from -15 to -16.5, then eases back over 0.1 s; any
    /// other colour just hides the run.
    /// </summary>
    public void setRun(string colorRun) {
        if (runCell != null) {
            if (AssetsKeep.Instance.runMaterialDictionary.ContainsKey(colorRun)) {
                runCell.gameObject.SetActive(true);
                blockCell.gameObject.SetActive(false);
                openBlockCell.gameObject.SetActive(false);
                runCell.cellMeshRenderer.material = AssetsKeep.Instance.runMaterialDictionary[colorRun];

                // Kills any running tween on the run marker, such as the clearing slide in down.
                // DOKill without completion skips that tween's OnComplete, so a freshly shown run
                // isn't hidden by it.
                runCell.transform.DOKill();
                runCell.transform.DOLocalMoveY(downAnimationPositionYKeep - 1.5f, 0f);
                runCell.transform.DOLocalMoveY(downAnimationPositionYKeep, .1f).SetEase(Ease.OutSine);
            } else {
                runCell.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// true sets full white emission and false sets a dim 0.15 grey. The flag then gates the
    /// dim-down in FixedUpdate.
    /// </summary>
    public void setLightRun(bool stateLoc) {
        if (stateLoc) {
            runCell.cellMeshRenderer.material.SetColor("_EmissionColor", Color.white);
        } else {
            runCell.cellMeshRenderer.material.SetColor("_EmissionColor", new Color(0.15f, 0.15f, 0.15f, 0.15f));
        }

        isAnimActive = stateLoc;
    }

    public void stopLightAnim() {
        isLightFirstAnim = false;
        isLightSecondAnim = false;
    }

    public void startLightAnim() {
        isLightFirstAnim = true;
        isLightSecondAnim = false;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step. At a 0.02 s step the first phase
    /// closes 24% of the gap to white times 10.1 on each step. It hands over once red passes 10,
    /// which the lerp target lies above, and the second phase then eases back to white until red
    /// drops below 1.05.
    /// </summary>
    void FixedUpdate() {
        if (isLightFirstAnim) {
            runCell.cellMeshRenderer.material.SetColor("_EmissionColor", Color.Lerp(runCell.cellMeshRenderer.material.GetColor("_EmissionColor"), Color.white * 10.1f, Time.deltaTime * 12f));

            var color = runCell.cellMeshRenderer.material.GetColor("_EmissionColor");
            if (color.r > 10f) {
                isLightFirstAnim = false;
                isLightSecondAnim = true;
            }
        }

        if (isLightSecondAnim) {
            runCell.cellMeshRenderer.material.SetColor("_EmissionColor", Color.Lerp(runCell.cellMeshRenderer.material.GetColor("_EmissionColor"), Color.white * 1f, Time.deltaTime * 9f));

            var color = runCell.cellMeshRenderer.material.GetColor("_EmissionColor");
            if (color.r < 1.05f) {
                isLightFirstAnim = false;
                isLightSecondAnim = false;
            }
        }

        // After a tap, fades emission toward 0.15 and stops once red is under 0.151, unless
        // setLightRun has marked the light active.
        if (isDownLight && !isAnimActive) {
            runCell.cellMeshRenderer.material.SetColor("_EmissionColor", Color.Lerp(runCell.cellMeshRenderer.material.GetColor("_EmissionColor"), Color.white * .15f, Time.deltaTime * 9f));

            if (runCell.cellMeshRenderer.material.GetColor("_EmissionColor").r < .151f)
                isDownLight = false;
        }
    }

    void OnMouseDown() {
        // Invoke looks up the method by name, so renaming down breaks this call without a compile
        // error. OnMouseDown fires only for objects with a collider.
        Invoke("down", .11f);
    }

    void down() {
        // Until the "tutorial" key exists, level 1 accepts taps only on the cell named by the
        // current tutorial step.
        if (!PlayerPrefs.HasKey("tutorial"))
            if (Level.Instance.level == 1)
                if (name != GameLoop.Instance.tutorialPathList[GameLoop.Instance.tutorialI])
                    return;

        if (GameLoop.Instance != null && GameLoop.Instance.cube != null && !GameLoop.Instance.cube.isMove && !GameLoop.Instance.isEndGame) {
            if (GameLoop.Instance.isGame) {
                if (type == "open") {
                    if (GameLoop.Instance.nowMaterial != null) {
                        // Tapping with a different colour paints the cell. Tapping again with the
                        // same colour takes the else branch and clears it.
                        if (downColor != GameLoop.Instance.nowColor) {
                            if (!GameLoop.Instance.isGame)
                                meshRenderer.material = GameLoop.Instance.nowMaterial;

                            downColor = GameLoop.Instance.nowColor;
                            GameLoop.Instance.downPressCellAdd(downColor, name);

                            setRun(downColor);

                            Sound.Instance.playSound("downMainRun");

                            if (!PlayerPrefs.HasKey("tutorial"))
                                if (name == GameLoop.Instance.tutorialPathList[GameLoop.Instance.tutorialI])
                                    GameLoop.Instance.nextTutorial();
                        } else {
                            // Clearing resets the cell to the open material and open block. The
                            // run slides 1.5 down over 0.1 s and is hidden when that slide
                            // completes.
                            downColor = string.Empty;

                            meshRenderer.material = AssetsKeep.Instance.materialDictionary["open"];
                            openBlockCell.gameObject.SetActive(true);

                            runCell.transform.DOKill();
                            runCell.transform.DOLocalMoveY(downAnimationPositionYKeep - 1.5f, .1f).SetEase(Ease.OutSine).OnComplete(delegate () {
                                runCell.gameObject.SetActive(false);
                            });

                            Sound.Instance.playSound("runDelete");
                        }

                        // Runs after both painting and clearing; after clearing it receives the
                        // empty string.
                        GameLoop.Instance.checkLevel(downColor);

                        // Flashes white, and the isDownLight flag then lets FixedUpdate fade the
                        // flash back down.
                        if (!isAnimActive) {
                            runCell.cellMeshRenderer.material.SetColor("_EmissionColor", Color.white);
                            isDownLight = true;
                        }
                    }
                } else if (type == "close") {
                    Sound.Instance.playSound("downObstacle");
                } else {
                    // A colour-source cell becomes the selected material and colour for later taps
                    // on open cells, and starts its own two-phase flash.
                    GameLoop.Instance.nowMaterial = meshRenderer.material;
                    GameLoop.Instance.nowColor = type;
                    GameMenu.Instance.selectedRun(type);

                    startLightAnim();

                    Sound.Instance.playSound("downCreateRun");

                    if (!PlayerPrefs.HasKey("tutorial"))
                        if (name == GameLoop.Instance.tutorialPathList[GameLoop.Instance.tutorialI])
                            GameLoop.Instance.nextTutorial();
                }
            } else {
                // Design mode: the cell takes the selected value as its type. downColor is set
                // only for actual colours; "open" and "close" instead show their block marker.
                // Every edit is saved at once.
                if (GameLoop.Instance.nowMaterial != null) {

                    meshRenderer.material = GameLoop.Instance.nowMaterial;

                    type = GameLoop.Instance.nowColor;

                    if (GameLoop.Instance.nowColor != "close" && GameLoop.Instance.nowColor != "open")
                        downColor = GameLoop.Instance.nowColor;
                    else
                        downColor = string.Empty;

                    runCell.gameObject.SetActive(false);
                    blockCell.gameObject.SetActive(false);
                    openBlockCell.gameObject.SetActive(false);

                    if (GameLoop.Instance.nowColor == "open")
                        openBlockCell.gameObject.SetActive(true);
                    else if (GameLoop.Instance.nowColor == "close")
                        blockCell.gameObject.SetActive(true);
                    else {
                        setRun(downColor);
                        runCell.gameObject.SetActive(true);
                    }

                    Design.Instance.save();
                }
            }
        }
    }
}
