/*
 * Shows one level slot. Its zero-based level index is rowIndex*2+columnIndex, and the label shows
 * that index plus one through NumberToRome.translate. A slot at or below the saved "nowLevel" is
 * unlocked: it gets the unlocked sprite, an enabled button and, if one exists, its level texture
 * on the cube. A click stores the one-based level in Level and starts the level coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using ScrollerGame;
using EnhancedUI;

namespace ScrollerGame
{
    public class UIRow : MonoBehaviour
    {
        public RectTransform parentRectTransform;
        public MeshRenderer cubeMeshRenderer;
        public Text selectText;
        public Image selectImage;
        public Button selectButton;
        public Image columnImage;


        public int rowIndex;
        /// <summary>
        /// Set per slot (0 or 1) and never changed by this code.
        /// </summary>
        public int columnIndex;
        int index;


        // Use this for initialization
        void Start()
        {
            selectButton.onClick.AddListener(OnClick);

        }

        public void loadData(int _rowIndex)
        {
            rowIndex = _rowIndex;
            // Row 3 and column 1 give index 7, so the label reads the numeral for 8.
            index = rowIndex * 2 + columnIndex;
            setValue();
        }

        public void setValue()
        {
            // GetInt returns 0 when the key is missing, so level index 0 is always unlocked.
            int nowLevel = PlayerPrefs.GetInt("nowLevel");

            selectText.text = NumberToRome.translate(index + 1);
      
            if (index <= nowLevel)
            {
                selectImage.sprite = AssetsKeep.Instance.rowSelectSpriteArray[1];
                selectButton.enabled = true;
                // Levels past the end of the texture array keep whatever texture the recycled cube
                // already had.
                if (index < AssetsKeep.Instance.levelTextureArray.Length)
                {
       
                    cubeMeshRenderer.material.mainTexture = AssetsKeep.Instance.levelTextureArray[index];
                }
                cubeMeshRenderer.gameObject.SetActive(true);
            }
            else
            {
                selectImage.sprite = AssetsKeep.Instance.rowSelectSpriteArray[0];
                selectButton.enabled = false;
                cubeMeshRenderer.gameObject.SetActive(false);
            }
            // Resizes the image to the sprite just assigned, since the locked and unlocked sprites
            // may differ in size.
            selectImage.SetNativeSize();
        }

        void OnClick()
        {
            Level.Instance.level = index + 1;
            StartCoroutine(GameLoop.Instance.startLevelIEnumerator());

        }

    }
}
