// The host's part of what Unity would load: builds in code the objects the scenes hold, wires their
// inspector fields and buttons, with blank placeholder art, then wakes them as a scene load does.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using ScrollerGame;
using Telbevex.CameraUtilities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both scenes follow one order: Engine.Reset drops the previous scene, BeginLoad opens the load,
/// every object is made and its fields wired, and only then EndLoad.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This is the one in-app product. It is registered before loading ends, names the shop's price
    /// text, and is bought by the shop's Buy button.
    /// </summary>
    public const string ProductId = "panscube_removeads_openalllevel";
    /// <summary>
    /// Each name becomes a blank AudioClip, kept in this order in the Sound's clip array.
    /// </summary>
    public static readonly string[] SoundNames = { "downButton", "downMainRun", "downObstacle", "downCreateRun", "runComplete", "runDelete", "menuOpen", "levelComplete", "shopEnter" };

    /// <summary>
    /// Every object gets a RectTransform, UI or not. With no parent it stays at the root. Passing
    /// active false is used only for the Prefabs holder.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// A null parent leaves the transform where it is, instead of assigning null.
    /// </summary>
    static void SetParent(this Transform child, Transform parent)
    {
        if (parent != null) child.parent = parent;
    }

    /// <summary>
    /// The button is named "&lt;label&gt; button" and gets a child Text named "&lt;label&gt; label"
    /// that holds the label. That text is what Host.Click matches and Host.ShowScreen prints.
    /// </summary>
    static Button MakeButton(string label, Transform parent, Action onClick, bool pressSound = false)
    {
        Button button = Make<Button>(label + " button", parent);
        button.gameObject.AddComponent<Image>();
        Make<Text>(label + " label", button.transform).text = label;
        // pressSound adds a ButtonEvent to the button object itself.
        if (pressSound) button.gameObject.AddComponent<ButtonEvent>();
        button.onClick.AddListener(() => onClick());
        return button;
    }

    static Material Mat(string name) { return new Material { name = name }; }

    static T Named<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

    /// <summary>
    /// Images are numbered from 1, so Images("Frame", t, 4) makes Frame1 to Frame4.
    /// </summary>
    static Image[] Images(string name, Transform parent, int count)
    {
        return Enumerable.Range(1, count).Select(i => Make<Image>(name + i, parent)).ToArray();
    }

    /// <summary>
    /// Names given here, such as IntroVideo, TutorialVideo and DesignPanel, are the ones
    /// Host.ShowScreen lists as screens.
    /// </summary>
    static CanvasGroup Canvas(string name, Transform parent = null)
    {
        return Make<CanvasGroup>(name, parent);
    }

    /// <summary>The game scene, loaded: managers, menus, the three cubes and the prefabs.</summary>
    public static void Game()
    {
        Engine.Reset();
        Engine.BeginLoad();
        // The product is added before any script wakes, so it is already listed when loading ends.
        UM_InAppPurchaseManager.InAppProducts.Add(new UM_InAppProduct { id = ProductId, LocalizedPrice = "$1.99" });

        Make<Camera>("Main Camera");
        // The holder is inactive, so every template parented here stays out of the active
        // hierarchy and out of Host's object lists.
        Transform prefabs = Make("Prefabs", null, false).transform;
        AssetsKeep assets = Make<AssetsKeep>("AssetsKeep");
        WireAssets(assets, prefabs);
        Make<Level>("Level");
        Make<Design>("Design");

        Sound sound = Make<Sound>("Sound");
        sound.musicAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.soundAudioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.soundAudioSourceArray = SoundNames.Select(Named<AudioClip>).ToArray();

        Make<InApp>("InApp");
        Make<ConnectApi>("ConnectApi");
        Make<AdMobBannerMe>("AdMobBanner");
        Make<AdMobBannerInterstitialMe>("AdMobInterstitial");
        Unity3dAds ads = Make<Unity3dAds>("UnityAds");

        StarAnimation stars = Make<StarAnimation>("Background");
        // Six stars are placed along x = i - 3.5, from -2.5 to 2.5, at y 3 and z 5.
        for (int i = 1; i <= 6; i++)
        {
            StarCell star = Make<StarCell>("Star" + i, stars.transform);
            star.spriteRenderer = star.gameObject.AddComponent<SpriteRenderer>();
            star.transform.localPosition = new Vector3(i - 3.5f, 3, 5);
            stars.starCellList.Add(star);
        }

        Transform game = Make("Game").transform;
        GameLoop loop = Make<GameLoop>("GameLoop");
        // All three cubes sit under CubeParent, inside Game, the object later given to the game
        // menu as gameGameObject.
        loop.cubeParentGameObject = Make("CubeParent", game);
        loop.cube3 = MakeCube(3, loop.cubeParentGameObject.transform);
        loop.cube4 = MakeCube(4, loop.cubeParentGameObject.transform);
        loop.cube5 = MakeCube(5, loop.cubeParentGameObject.transform);
        // The label template lives under the inactive Prefabs holder, and GameLoop keeps its
        // object as textPrefab.
        CellCanvas label = Make<CellCanvas>("CellLabel", prefabs);
        label.text = label.gameObject.AddComponent<Text>();
        loop.textPrefab = label.gameObject;

        MainMenu main = Make<MainMenu>("MainMenu");
        LevelMenu levelMenu = Make<LevelMenu>("LevelMenu");
        GameMenu gameMenu = Make<GameMenu>("GameMenu");
        PauseMenu pause = Make<PauseMenu>("PauseMenu");
        ShopMenu shop = Make<ShopMenu>("ShopMenu");
        ThanksMenu thanks = Make<ThanksMenu>("ThanksMenu");
        DoorMenu door = Make<DoorMenu>("DoorMenu");
        // TopMenu's array keeps this order: main, level, game, pause, shop, thanks, door.
        var menus = new Component[] { main, levelMenu, gameMenu, pause, shop, thanks, door }.Select(m => m.gameObject).ToList();
        // No menu is active when loading ends.
        foreach (GameObject menu in menus) menu.SetActive(false);
        Make<TopMenu>("TopMenu").menuGameObjectArr = menus.ToArray();

        // Menus whose buttons open other menus receive those menus here, and the button lambdas
        // reach them at click time.
        WireMain(main, pause, shop, loop);
        WireLevelMenu(levelMenu, shop, ads, prefabs);
        WireGameMenu(gameMenu, pause, stars, game.gameObject, prefabs);
        WirePause(pause);
        WireShop(shop);
        thanks.canvasGroup = thanks.gameObject.AddComponent<CanvasGroup>();
        // The credits Text is also the thanks menu's rectTransform.
        thanks.rectTransform = (RectTransform)Make<Text>("Credits", thanks.transform).transform;
        thanks.rectTransform.GetComponent<Text>().text = "Thanks for playing";
        MakeButton("Exit", thanks.transform, thanks.OnClickExit);
        door.canvasGroup = door.gameObject.AddComponent<CanvasGroup>();
        // The door menu's own transform is its parent rect, with the door halves, background and
        // level image inside it.
        door.parentRectTransform = (RectTransform)door.transform;
        door.rightRectTransform = (RectTransform)Make<Image>("DoorRight", door.transform).transform;
        door.leftRectTransform = (RectTransform)Make<Image>("DoorLeft", door.transform).transform;
        door.backgroundImage = Make<Image>("DoorBackground", door.transform);
        door.levelImage = Make<Image>("DoorLevel", door.transform);
        door.levelText = Make<Text>("DoorLevelText", door.levelImage.transform);

        Engine.EndLoad();
    }

    /// <summary>
    /// Reflection fills every public field whose type is exactly Material or Texture with a blank
    /// one named after the field. Arrays and the other types are set by hand below.
    /// </summary>
    static void WireAssets(AssetsKeep assets, Transform prefabs)
    {
        foreach (var field in typeof(AssetsKeep).GetFields())
        {
            if (field.FieldType == typeof(Material)) field.SetValue(assets, Mat(field.Name));
            if (field.FieldType == typeof(Texture)) field.SetValue(assets, Named<Texture>(field.Name));
        }
        // Both fields share one empty array.
        assets.openMaterialArray = assets.closeMaterialArray = new Texture[0];
        // One sprite is made per colour in GameMenuColours order, named redActive, blueActive and
        // so on; the Inactive set below follows the same pattern.
        assets.activeRunSprite = GameMenuColours.Select(c => Named<Sprite>(c + "Active")).ToArray();
        assets.inActiveRunSprite = GameMenuColours.Select(c => Named<Sprite>(c + "Inactive")).ToArray();
        assets.rowSelectSpriteArray = new[] { Named<Sprite>("rowLocked"), Named<Sprite>("rowOpen") };
        // Eight textures are made, level1 to level8.
        assets.levelTextureArray = Enumerable.Range(1, 8).Select(i => Named<Texture>("level" + i)).ToArray();
        // These are prefab templates under the inactive holder; only the arrow gets an extra
        // script.
        assets.runPrefab = CellPrefab("Run", prefabs, null);
        assets.blockPrefab = CellPrefab("Block", prefabs, null);
        assets.openBlockPrefab = CellPrefab("OpenBlock", prefabs, null);
        assets.arrowPrefab = CellPrefab("Arrow", prefabs, typeof(ArrowAnimation));
    }

    /// <summary>
    /// The same six colours also label the paint buttons of the design tools.
    /// </summary>
    static readonly string[] GameMenuColours = { "red", "blue", "pink", "yellow", "orange", "green" };

    /// <summary>
    /// Cell sits on the root and the renderer on a child named "&lt;name&gt;Mesh", whose material
    /// carries the prefab's name. An extra script, if any, goes on that child.
    /// </summary>
    static GameObject CellPrefab(string name, Transform prefabs, Type script)
    {
        Cell cell = Make<Cell>(name, prefabs);
        GameObject mesh = Make(name + "Mesh", cell.transform);
        cell.cellMeshRenderer = mesh.AddComponent<MeshRenderer>();
        cell.cellMeshRenderer.sharedMaterial = Mat(name);
        if (script != null) mesh.AddComponent(script);
        return cell.gameObject;
    }

    /// <summary>
    /// The keys double as Cube field names set by reflection in MakeCube: a to f for the cell
    /// arrays, and aTransform to fTransform for the face transforms.
    /// </summary>
    static readonly Dictionary<string, Vector3> FaceAngles = new Dictionary<string, Vector3>
    {
        { "a", new Vector3(0, 0, 90) }, { "b", new Vector3(90, 0, 0) }, { "c", new Vector3(0, 0, 0) },
        { "d", new Vector3(-90, 0, 0) }, { "e", new Vector3(0, 0, -90) }, { "f", new Vector3(0, 0, -180) },
    };

    /// <summary>An n x n cube: six faces folded, cell k at its face-local place, neighbours at most 1/n apart.</summary>
    static Cube MakeCube(int n, Transform parent)
    {
        Cube cube = Make<Cube>("cube" + n, parent);
        cube.cubeRotation = cube.gameObject.AddComponent<CubeRotation>();
        cube.rotation = cube.gameObject.AddComponent<Rotation>();
        cube.rotationShop = cube.gameObject.AddComponent<RotationShop>();
        cube.meshRenderer = cube.gameObject.AddComponent<MeshRenderer>();
        // Each entry holds a cell and its place in the cube's own space, found by applying the
        // face rotation to its face-local position. These places are used only to find neighbours.
        var cells = new List<(CubeCell cell, Vector3 place)>();
        foreach (var face in FaceAngles)
        {
            Transform faceTransform = Make(face.Key, cube.transform).transform;
            faceTransform.localEulerAngles = face.Value;
            // Index 0 stays empty so cells run from 1 to n*n, the numbering Host.Faces reads back.
            var faceCells = new CubeCell[n * n + 1];
            for (int k = 1; k <= n * n; k++)
            {
                // Cells are numbered row by row from 1: for n = 3, k = 5 gives row 1, column 1,
                // the centre.
                int row = (k - 1) / n, col = (k - 1) % n;
                CubeCell cell = Make<CubeCell>(face.Key + k, faceTransform);
                // Cells are 1/n apart, centred on the face, at height 0.5 of a unit cube. For n =
                // 3, k = 1 sits at (-1/3, 0.5, 1/3) and k = 5 at (0, 0.5, 0). Row 0 lies toward +z
                // and columns run toward +x.
                cell.transform.localPosition = new Vector3((col - (n - 1) / 2f) / n, 0.5f, ((n - 1) / 2f - row) / n);
                cell.meshRenderer = cell.gameObject.AddComponent<MeshRenderer>();
                cell.meshRenderer.sharedMaterial = Mat("cell");
                faceCells[k] = cell;
                cells.Add((cell, faceTransform.localRotation * cell.transform.localPosition));
            }
            // Cube must have public fields named after each key, and after each key plus
            // "Transform".
            typeof(Cube).GetField(face.Key).SetValue(cube, faceCells);
            typeof(Cube).GetField(face.Key + "Transform").SetValue(cube, faceTransform);
        }
        // The six rotations put the faces on six different sides. For n = 3 the limit is 1/3 +
        // 0.001 ≈ 0.3343. A side neighbour on the same face is 0.3333 away and counts; a diagonal
        // one at 0.4714 does not. The cell across a folded edge is 1/(3√2) ≈ 0.2357 away and
        // counts, so every cell, corners included, ends with four neighbours.
        foreach (var (cell, place) in cells)
            cell.neighborCubeCell = cells.Where(o => o.cell != cell && Vector3.Distance(o.place, place) <= 1f / n + 0.001f).Select(o => o.cell).ToArray();
        return cube;
    }

    static void WireMain(MainMenu main, PauseMenu pause, ShopMenu shop, GameLoop loop)
    {
        Transform t = main.transform;
        main.canvasGroup = main.gameObject.AddComponent<CanvasGroup>();
        main.logoSpriteRenderer = Make<SpriteRenderer>("Logo", t);
        main.logoChildSpriteRenderer = Make<SpriteRenderer>("LogoChild", main.logoSpriteRenderer.transform);
        // Menu, Levels, Shop and Settings are the buttons built with pressSound.
        MakeButton("Menu", t, main.OnClickToogleMain, true);
        main.buttonParentRectTransform = (RectTransform)Make("Buttons", t).transform;
        main.buttonParentRectTransform.localPosition = new Vector3(0, -1100, 0);
        MakeButton("Levels", main.buttonParentRectTransform, main.OnClickLevel, true);
        // Shop closes the main menu first and then opens the shop with "main". Settings opens the
        // pause menu without closing anything.
        MakeButton("Shop", main.buttonParentRectTransform, () => { main.closeMenu(); shop.openMenu("main"); }, true);
        MakeButton("Settings", main.buttonParentRectTransform, () => pause.openMenu("main"), true);
        main.mainGameFrameImageArray = Images("Frame", t, 4);

        // MainWorld is made at the root, outside the main menu's object.
        main.mainGameObject = Make("MainWorld");
        main.runAnimationParentGameObject = Make("Runs", main.mainGameObject.transform);
        // Two MainRunRotaion objects sit at x 1 and x 2. Both take their shared parent as target
        // and (0, 1, 0) as direction.
        for (int i = 1; i <= 2; i++)
        {
            MainRunRotaion run = Make<MainRunRotaion>("Run" + i, main.runAnimationParentGameObject.transform);
            run.transform.localPosition = new Vector3(i, 0, 0);
            run.targetTransform = main.runAnimationParentGameObject.transform;
            run.directionVector3 = new Vector3(0, 1, 0);
        }
        RandomAnimation blink = Make<RandomAnimation>("Figure", main.mainGameObject.transform);
        blink.animator = blink.gameObject.AddComponent<Animator>();

        main.splashImage = Make<Image>("Splash", t);
        main.blackImage = Make<Image>("Black", t);
        // Black and the IntroVideo group start inactive, and the intro player starts disabled.
        main.blackImage.gameObject.SetActive(false);
        main.videoCanvasGroup = Canvas("IntroVideo", t);
        main.videoCanvasGroup.gameObject.SetActive(false);
        main.videoRawImageRectTransform = (RectTransform)Make<RawImage>("IntroVideoImage", main.videoCanvasGroup.transform).transform;
        main.videoMediaPlayerCtrl = Make<MediaPlayerCtrl>("IntroVideoPlayer", main.videoCanvasGroup.transform);
        main.videoMediaPlayerCtrl.enabled = false;
        main.blackButton = MakeButton("Skip", main.videoCanvasGroup.transform, main.OnClickCloseVideo);
        // This is the Skip button's own label, found by the extension below.
        main.skipVideoText = main.blackButton.GetComponentInChildren<Text>();
    }

    /// <summary>
    /// The search covers only direct children, not the component's own object or grandchildren, and
    /// First throws when none has a T. It suits MakeButton, whose label Text is a direct child.
    /// </summary>
    static T GetComponentInChildren<T>(this Component c) where T : Component
    {
        return c.transform.Cast<Transform>().Select(child => child.GetComponent<T>()).First(x => x != null);
    }

    static void WireLevelMenu(LevelMenu menu, ShopMenu shop, Unity3dAds ads, Transform prefabs)
    {
        Transform t = menu.transform;
        menu.canvasGroup = menu.gameObject.AddComponent<CanvasGroup>();
        MakeButton("Back", t, menu.OnClickClose);
        // LevelList is made at the root, while its scroller sits inside the level menu.
        MultipleCell list = Make<MultipleCell>("LevelList");
        list.scroller = Make<EnhancedScroller>("Scroller", t);
        list.rowCellViewPrefab = MakeRowPrefab(prefabs);
        menu.ivyGameObject1 = Make("Ivy1", t);
        menu.ivyGameObject2 = Make("Ivy2", t);
        menu.popupCanvasGroup = Canvas("LevelPopup", t);
        MakeButton("Remove ads", menu.popupCanvasGroup.transform, menu.OnClickGotoShop);
        // The watch-video button is the only entry in the ads script's button array.
        ads.adsButtonArr = new[] { MakeButton("Watch video", t, ads.ShowRewardedVideoAds) };
    }

    /// <summary>
    /// The row template holds two slots, column 0 and column 1, kept as appListUIRow1 and
    /// appListUIRow2.
    /// </summary>
    static CellViewRow MakeRowPrefab(Transform prefabs)
    {
        CellViewRow row = Make<CellViewRow>("Row", prefabs);
        var slots = new UIRow[2];
        for (int column = 0; column < 2; column++)
        {
            UIRow slot = slots[column] = Make<UIRow>("Slot" + column, row.transform);
            slot.columnIndex = column;
            slot.parentRectTransform = (RectTransform)row.transform;
            // The Button and Image share the slot object. The numeral, column image and level cube
            // are its children.
            slot.selectButton = slot.gameObject.AddComponent<Button>();
            slot.selectImage = slot.gameObject.AddComponent<Image>();
            slot.selectText = Make<Text>("Numeral", slot.transform);
            slot.columnImage = Make<Image>("Column", slot.transform);
            GameObject cube = Make("LevelCube", slot.transform);
            // The mesh has 24 vertices, all at the origin. It and the renderer exist before
            // changeTextureCubeSide is added.
            cube.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Cube", vertices = new Vector3[24] };
            slot.cubeMeshRenderer = cube.AddComponent<MeshRenderer>();
            slot.cubeMeshRenderer.sharedMaterial = Mat("levelCube");
            cube.AddComponent<changeTextureCubeSide>();
        }
        row.appListUIRow1 = slots[0];
        row.appListUIRow2 = slots[1];
        return row;
    }

    static void WireGameMenu(GameMenu menu, PauseMenu pause, StarAnimation stars, GameObject game, Transform prefabs)
    {
        Transform t = menu.transform;
        menu.canvasGroup = menu.gameObject.AddComponent<CanvasGroup>();
        menu.gameGameObject = game;
        menu.starAnimation = stars;
        menu.levelText = Make<Text>("LevelText", t);
        // Pause opens the pause menu with "game", where the main menu's Settings passes "main".
        MakeButton("Pause", t, () => pause.openMenu("game"));
        menu.clearButton = MakeButton("Clear", t, menu.OnClickClear);
        menu.selectedRunImage = Make<Image>("SelectedRun", t);
        menu.selectedRunRectTransform = (RectTransform)menu.selectedRunImage.transform;
        menu.caveImageParent = (RectTransform)Make("Cave", t).transform;
        menu.tutorialTextRectTransform = (RectTransform)Make<Text>("TutorialText", t).transform;
        menu.tutorialTextRectTransform.GetComponent<Text>().text = "Tap the cell the arrow points at";
        menu.oddImageArr = Images("RunOdd", t, 3);
        menu.evenImageArr = Images("RunEven", t, 4);
        menu.arrowParentRectTransform = (RectTransform)Make("SwipeArrow", t).transform;
        ArrowSwipe hand = Make<ArrowSwipe>("SwipeHand", menu.arrowParentRectTransform);
        hand.parentTransformRect = (RectTransform)hand.transform;

        menu.popupCanvasGroup = Canvas("GamePopup", t);
        MakeButton("Buy in shop", menu.popupCanvasGroup.transform, menu.OnClickGotoShop);
        menu.videoTutorialCanvasGroup = Canvas("TutorialVideo", t);
        menu.videoRawImage = Make<RawImage>("TutorialVideoImage", menu.videoTutorialCanvasGroup.transform);
        MakeButton("Close video", menu.videoTutorialCanvasGroup.transform, menu.OnClickCloseVideo);
        // The tutorial player is a template under Prefabs, with one empty entry in
        // m_TargetMaterial.
        MediaPlayerCtrl video = Make<MediaPlayerCtrl>("TutorialVideoPlayer", prefabs);
        video.m_TargetMaterial = new GameObject[1];
        menu.videoPrefab = video.gameObject;

        menu.toolCanvasGroup = Canvas("Tools", t);
        Transform tools = menu.toolCanvasGroup.transform;
        MakeButton("Unfold", tools, menu.toogleCube);
        MakeButton("Names", tools, menu.toogleText);
        // Fall and Rebuild read GameLoop.Instance.cube on each click, so they act on whichever
        // cube is current then. Rebuild runs resetPosition as a coroutine on GameLoop.
        MakeButton("Fall", tools, () => GameLoop.Instance.cube.fallAnimation());
        MakeButton("Rebuild", tools, () => GameLoop.Instance.StartCoroutine(GameLoop.Instance.cube.resetPosition()));
        MakeButton("Previous", tools, menu.decLevel);
        MakeButton("Next", tools, menu.incLevel);

        // The designer lives inside the game menu and shares its tools group.
        DesignMenu designer = Make<DesignMenu>("Designer", t);
        designer.toolGameCanvasGroup = menu.toolCanvasGroup;
        designer.designButtonText = MakeButton("Design", designer.transform, designer.toogleDesing).GetComponentInChildren<Text>();
        designer.designCanvasGroup = Canvas("DesignPanel", designer.transform);
        Transform panel = designer.designCanvasGroup.transform;
        designer.designText = Make<Text>("DesignText", panel);
        designer.playTestButtonText = MakeButton("Play(Test)", panel, designer.tooglePlayTest).GetComponentInChildren<Text>();
        MakeButton("Export", panel, designer.toogleExport);
        designer.toolDesignCanvasGroup = Canvas("DesignTools", panel);
        Transform designTools = designer.toolDesignCanvasGroup.transform;
        MakeButton("Previous design", designTools, designer.decLevel);
        MakeButton("Next design", designTools, designer.incLevel);
        MakeButton("New 3x3", designTools, () => Design.Instance.createDesign("cube3"));
        MakeButton("New 4x4", designTools, () => Design.Instance.createDesign("cube4"));
        // Each foreach pass has its own n, so every reset button keeps its own size; "Reset 5x5"
        // resets cube5.
        foreach (int n in new[] { 3, 4, 5 })
            MakeButton("Reset " + n + "x" + n, designTools, () => Design.Instance.reset("cube" + n));
        // These are eight paint buttons, each labelled with the value it passes: the six colours,
        // then open and close.
        foreach (string pick in GameMenuColours.Concat(new[] { "open", "close" }))
            MakeButton(pick, designTools, () => Design.Instance.changeColor(pick));
        designer.exportCanvasGroup = Canvas("ExportPanel", designer.transform);
        // Host.ShowScreen prints this field as "field: " plus its text while it is active.
        designer.exportInputField = Make<InputField>("ExportField", designer.exportCanvasGroup.transform);
    }

    static void WirePause(PauseMenu pause)
    {
        Transform t = pause.transform;
        pause.canvasGroup = pause.gameObject.AddComponent<CanvasGroup>();
        pause.rectTransform = (RectTransform)Make("PausePanel", t).transform;
        MakeButton("Music", pause.rectTransform, pause.OnClickMusic);
        // Music and sound each get two on-images.
        pause.musicActiveImage = Images("MusicOn", pause.rectTransform, 2);
        MakeButton("Sound", pause.rectTransform, pause.OnClickSound);
        pause.soundActiveImage = Images("SoundOn", pause.rectTransform, 2);
        // PauseMain holds one Resume button and PauseGame holds Main menu plus a second Resume.
        // Host.Click presses the first enabled Resume it finds, so which group is active decides
        // which one is pressed.
        pause.mainGameObject = Make("PauseMain", pause.rectTransform);
        MakeButton("Resume", pause.mainGameObject.transform, pause.closeMenu);
        pause.gameGameObject = Make("PauseGame", pause.rectTransform);
        MakeButton("Main menu", pause.gameGameObject.transform, pause.backMainMenu);
        MakeButton("Resume", pause.gameGameObject.transform, pause.closeMenu);
    }

    static void WireShop(ShopMenu shop)
    {
        Transform t = shop.transform;
        shop.canvasGroup = shop.gameObject.AddComponent<CanvasGroup>();
        // The shop has a single price Text, named after the product.
        shop.priceTextArr = new[] { Make<Text>(ProductId + "PriceText", t) };
        // Buy and Restore look up InApp.Instance when clicked, not at load time.
        shop.removeadsOpenalllevelButton = MakeButton("Buy", t, () => InApp.Instance.buyProductButton(ProductId));
        shop.restorePurchaseButton = MakeButton("Restore", t, () => InApp.Instance.restoreButton());
        MakeButton("Close", t, shop.onClickClose);
    }

    /// <summary>The tools scene: a dragged camera, an object turned by dragging, a deformed sprite.</summary>
    public static void Tools()
    {
        Engine.Reset();
        Engine.BeginLoad();
        Make<Camera>("Main Camera").gameObject.AddComponent<DragCamera2D>();
        // EasyRotate on Rotator is what Host.Drag drives through its pointer calls.
        Make<EasyRotate>("Rotator");
        EXAMPLE_createSpriteDeformer deformer = Make<EXAMPLE_createSpriteDeformer>("Deformer");
        deformer.sprite = Named<Sprite>("blank");
        deformer.material = Mat("blank");
        Engine.EndLoad();
    }
}
