/*
 * Holds a cube's six faces of cells and drives their shared behaviour. Awake keys the inspector
 * arrays a to f into the dictionary, and Start, which runs after it, has every cell listed in
 * Level.Instance.sideArr build its child markers before the object deactivates itself. Each loop
 * over cells skips index 0 of every face array. The open and close methods unfold and fold the
 * faces with DOTween, switching rotation input off while open. fallAnimation and the resetPosition
 * coroutine drop the cells under physics and bring them back, and toogleText shows or hides name
 * labels built on first use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Cube : MonoBehaviour {

    public MeshRenderer meshRenderer;
    public TBOrbit tbOrbit;
    public CubeRotation cubeRotation;
    public Rotation rotation;
    public RotationShop rotationShop;
    /// <summary>
    /// Face letter to cell array. The values are the same array instances as fields a to f, so a
    /// change to an element through either path shows in both.
    /// </summary>
    public Dictionary<string, CubeCell[]> cube = new Dictionary<string, CubeCell[]>();
    public Transform aTransform, bTransform, cTransform, dTransform, eTransform, fTransform;

    public CubeCell[] a, b, c, d, e, f;
    /// <summary>
    /// CubeCell.down ignores taps while isMove is true. isDone turns true only once Start has built
    /// every cell's markers.
    /// </summary>
    public bool isMove, isDone;

    // Use this for initialization
    void Awake() {
        isDone = false;

        // Dictionary.Add throws on a duplicate key, so these six adds rely on Awake running once
        // per instance.
        cube.Add("a", a);
        cube.Add("b", b);
        cube.Add("c", c);
        cube.Add("d", d);
        cube.Add("e", e);
        cube.Add("f", f);
    }


    public bool isOpen, isOpenCube;
    // Use this for initialization
    void Start() {

        // Face a's length is used as the bound for every face and is passed on as cubeType. For
        // example, a length of 10 runs k from 1 to 9, so nine cells per face get markers; lengths
        // 17 and 26 give sixteen and twenty-five.
        var indexBound = cube["a"].Length;
        for (int j = 0; j < Level.Instance.sideArr.Length; j++)
            for (var k = 1; k <= indexBound - 1; k++) {
                cube[Level.Instance.sideArr[j]][k].createRun(indexBound);
                cube[Level.Instance.sideArr[j]][k].createBlock(indexBound);
                cube[Level.Instance.sideArr[j]][k].createOpenBlock(indexBound);
                // Arrow markers are built only for the length-10 layout.
                if (cube["a"].Length == 10)
                    cube[Level.Instance.sideArr[j]][k].createOpenArrow(indexBound);

            }

        isDone = true;

        gameObject.SetActive(false);
    }

    public void toogleCube() {
        isOpen = !isOpen;

        if (isOpen) {
            openCube();
        } else {
            closeCube();
        }
    }

    /// <summary>
    /// All tweens last 0.3 s and run at the same time. Unfolded, c stays at the local origin, a, e
    /// and f sit at x = -1, 1 and 2, and b and d sit at z = 1 and -1, each with zero local
    /// rotation.
    /// </summary>
    public void openCube() {

        var time = .3f;

        isOpenCube = true;

        cubeRotationDisable();

        transform.DOMove(new Vector3(0f, 0f, 10f), time);
        transform.DORotate(new Vector3(0f, 90f, -90f), time);

        aTransform.DOLocalMove(new Vector3(-1f, 0f, 0f), time);
        bTransform.DOLocalMove(new Vector3(0f, 0f, 1f), time);
        cTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);
        dTransform.DOLocalMove(new Vector3(0f, 0f, -1f), time);
        eTransform.DOLocalMove(new Vector3(1f, 0f, 0f), time);
        fTransform.DOLocalMove(new Vector3(2f, 0f, 0f), time);

        aTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
        bTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
        cTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
        dTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
        eTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
        fTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
    }

    /// <summary>
    /// Folds back by returning every face to the local origin and turning a, b, d and e by 90
    /// degrees and f by 180 about their axes. Only the root's position is tweened here.
    /// </summary>
    public void closeCube() {

        var time = .3f;

        isOpenCube = false;

        cubeRotationEnable();

        transform.DOMove(new Vector3(0f, -.5f, 0f), time);

        aTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);
        bTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);
        cTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);
        dTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);
        eTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);
        fTransform.DOLocalMove(new Vector3(0f, 0f, 0f), time);

        aTransform.DOLocalRotate(new Vector3(0f, 0f, 90f), time);
        bTransform.DOLocalRotate(new Vector3(90f, 0f, 0f), time);
        cTransform.DOLocalRotate(new Vector3(0f, 0f, 0f), time);
        dTransform.DOLocalRotate(new Vector3(-90f, 0f, 0f), time);
        eTransform.DOLocalRotate(new Vector3(0f, 0f, -90f), time);
        fTransform.DOLocalRotate(new Vector3(0f, 0f, -180f), time);
    }

    /// <summary>
    /// Yields one frame after each cell, so the restore is spread over as many frames as there are
    /// cells visited. The whole-cube renderer comes back only after the last one.
    /// </summary>
    public IEnumerator resetPosition() {

        var indexBound = cube["a"].Length;
        for (int j = 0; j < Level.Instance.sideArr.Length; j++)
            for (var k = 1; k <= indexBound - 1; k++) {
                cube[Level.Instance.sideArr[j]][k].resetPosition();

                yield return null;
            }


        meshRenderer.enabled = true;
    }


    public void fallAnimation() {
        // Hides the solid cube mesh so that only the separately falling cells are seen.
        meshRenderer.enabled = false;

        var indexBound = cube["a"].Length;
        for (int j = 0; j < Level.Instance.sideArr.Length; j++)
            for (var k = 1; k <= indexBound - 1; k++)
                cube[Level.Instance.sideArr[j]][k].fallAnimation();

    }

    private void createText() {
        var indexBound = cube["a"].Length;
        for (int j = 0; j < Level.Instance.sideArr.Length; j++)
            for (var k = 1; k <= indexBound - 1; k++) {
                // Each label is parented to its cell, raised 1.5 units and shown at a hundredth
                // scale. It displays the cell's object name and fades in from 0 to 1 over 0.15 s.
                var item = Instantiate(GameLoop.Instance.textPrefab);
                item.transform.parent = cube[Level.Instance.sideArr[j]][k].transform;

                item.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                item.transform.localEulerAngles = new Vector3(90f, -90f, 0f);
                item.transform.localScale = Vector3.one * .01f;

                var cellCanvas = item.GetComponent<CellCanvas>();

                cellCanvas.text.text = cube[Level.Instance.sideArr[j]][k].transform.name;

                cellCanvas.text.DOFade(0f, 0f);
                cellCanvas.text.DOFade(1f, .15f);

                cellCanvasList.Add(cellCanvas);

            }
    }

    /// <summary>
    /// Starts false, so the first toggle sets it true. Because the list is still empty at that
    /// point, that first call builds the labels rather than fading them.
    /// </summary>
    private bool isShowText;
    List<CellCanvas> cellCanvasList = new List<CellCanvas>();

    public void toogleText() {
        isShowText = !isShowText;

        if (cellCanvasList.Count > 0) {
            foreach (CellCanvas cell in cellCanvasList) {
                // Kills any fade still running on this label so the new fade doesn't compete with
                // it. A hidden label is deactivated only when its fade-out completes.
                cell.text.DOKill();

                if (isShowText) {
                    cell.gameObject.SetActive(true);
                    cell.text.DOFade(1f, .15f);
                } else {
                    cell.text.DOFade(0f, .15f).OnComplete(delegate () {
                        cell.gameObject.SetActive(false);
                    });
                }
            }
        } else {
            createText();
        }
    }

    public void cubeRotationEnable() {
        cubeRotation.enabled = true;
    }

    public void cubeRotationDisable() {
        cubeRotation.enabled = false;
    }

    public void reset() {
        cubeRotation.reset();
    }
}
