/*
 * Holds inspector-assigned cube and run materials, emissive textures, prefabs, sprites and tint
 * colors. Awake publishes the component through the static Instance and builds string-keyed
 * lookups, so other code can fetch an asset by a color name such as "red". The cube-material table
 * also has state keys: "open" shares the white material and "close" shares the unityEditor
 * material. The run-material and emissive tables cover only blue, red, green, yellow, pink and
 * orange, so indexing them with "black", "gray", "white" or "turquoise" throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetsKeep : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several AssetsKeep components exist, the last one to wake wins.
	/// </summary>
	public static AssetsKeep Instance;

	public Material blueMaterial;
	public Material redMaterial;
	public Material greenMaterial;
	public Material yellowMaterial;
	public Material blackMaterial;
	public Material grayMaterial;
	public Material whiteMaterial;
	public Material unityEditorMaterial;
	public Material turquoiseMaterial;
	public Material pinkMaterial;
	public Material orangeMaterial;

	public Material runBlueMaterial;
	public Material runRedMaterial;
	public Material runGreenMaterial;
	public Material runYellowMaterial;
	public Material runPinkMaterial;
	public Material runOrangeMaterial;

	public Texture[] openMaterialArray;
	public Texture[] closeMaterialArray;

	public Texture runStartEnd1Texture;
	public Texture runStartEnd2Texture;

	public Texture redEmisiveTexture;
	public Texture blueEmisiveTexture;
	public Texture pinkEmisiveTexture;
	public Texture yellowEmisiveTexture;
	public Texture orangeEmisiveTexture;
	public Texture greenEmisiveTexture;

	public GameObject runPrefab;
	public GameObject blockPrefab;
	public GameObject openBlockPrefab;
	public GameObject arrowPrefab;

	public Sprite[] activeRunSprite;
	public Sprite[] inActiveRunSprite;

	public Sprite[] rowSelectSpriteArray;
	public Texture[] levelTextureArray;

	/// <summary>
	/// Filled in Awake with translucent tints: alpha is 0.7 for white, 0.8 for blue and 0.6 for the
	/// rest.
	/// </summary>
	public Dictionary<string, Color> colorDictionary = new Dictionary<string, Color>();
	public Dictionary<string, Texture> startEndEmisiveTextureDictionary = new Dictionary<string, Texture>();

	public Dictionary<string, Material> materialDictionary = new Dictionary<string, Material>();
	public Dictionary<string, Material> runMaterialDictionary = new Dictionary<string, Material>();

	/// <summary>
	/// Builds every lookup once per component. Add throws ArgumentException on a repeated key, so
	/// each key appears once per table, though two keys may share one asset. A material left
	/// unassigned in the inspector is stored as a null value rather than failing here.
	/// </summary>
	void Awake()
    {
        Instance = this;

		// cube material 들
        materialDictionary.Add("open", whiteMaterial);
        materialDictionary.Add("close", unityEditorMaterial);
        materialDictionary.Add("blue", blueMaterial);
        materialDictionary.Add("red", redMaterial);
        materialDictionary.Add("green", greenMaterial);
        materialDictionary.Add("yellow", yellowMaterial);
        materialDictionary.Add("black", blackMaterial);
        materialDictionary.Add("gray", grayMaterial);
        materialDictionary.Add("white", whiteMaterial);
        materialDictionary.Add("unityEditor", unityEditorMaterial);
        materialDictionary.Add("turquoise", turquoiseMaterial);
        materialDictionary.Add("pink", pinkMaterial);
        materialDictionary.Add("orange", orangeMaterial);

		// run material
        runMaterialDictionary.Add("blue", runBlueMaterial);
        runMaterialDictionary.Add("red", runRedMaterial);
        runMaterialDictionary.Add("green", runGreenMaterial);
        runMaterialDictionary.Add("yellow", runYellowMaterial);
        runMaterialDictionary.Add("pink", runPinkMaterial);
        runMaterialDictionary.Add("orange", runOrangeMaterial);

		// start end emissive
        startEndEmisiveTextureDictionary.Add("blue", blueEmisiveTexture);
        startEndEmisiveTextureDictionary.Add("red", redEmisiveTexture);
        startEndEmisiveTextureDictionary.Add("green", greenEmisiveTexture);
        startEndEmisiveTextureDictionary.Add("yellow", yellowEmisiveTexture);
        startEndEmisiveTextureDictionary.Add("pink", pinkEmisiveTexture);
        startEndEmisiveTextureDictionary.Add("orange", orangeEmisiveTexture);

        colorDictionary.Add("white", new Color(1.0f, 1.0f, 1.0f, 0.7f));
        colorDictionary.Add("blue", new Color(0f, 0f, 1f, 0.8f));
        colorDictionary.Add("red", new Color(1f, 0.0f, 0.0f, 0.6f));
        colorDictionary.Add("green", new Color(0f, 1f, 0.0f, 0.6f));
        // The 0.92 green and 0.016 blue match Unity's Color.yellow, here with reduced alpha.
        colorDictionary.Add("yellow", new Color(1f, 0.92f, 0.016f, 0.6f));
        colorDictionary.Add("pink", new Color(1f, 0f, 1f, 0.6f));
        colorDictionary.Add("orange", new Color(1f, 0.5f, 0f, 0.6f));
    }

    // Use this for initialization
	void Start ()
    {
		
    }
}
