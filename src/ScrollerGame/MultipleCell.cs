/*
 * Supplies an EnhancedScroller with rows of level slots, two levels per row, each row 550 units
 * tall. Row views are recycled from the prefab and filled through CellViewRow.SetData. Start
 * assigns this object as the scroller's delegate, so LoadData has to be called after that.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace ScrollerGame
{
    public class MultipleCell : MonoBehaviour, IEnhancedScrollerDelegate
    {
        public static MultipleCell Instance;
        public EnhancedScroller scroller;
        public EnhancedScrollerCellView rowCellViewPrefab;

        void Awake()
        {
            Instance = this;
        }
        // Use this for initialization
        void Start()
        {
            scroller.Delegate = this;

        }

        public void LoadData(int index = 0)
        {
            scroller.ReloadData(0);
            // index is a row index, not a level number, and the jump happens immediately with no
            // tween.
            scroller.JumpToDataIndex(index,
               -0.0f, -0.45f,
               true, EnhancedScroller.TweenType.immediate, 0);
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // The float cast keeps the division from flooring: 7 levels give 3.5, which rounds up
            // to 4 rows, while integer division would give 3 and drop level 7.
            return Mathf.CeilToInt((float)Level.Instance.lastLevel / 2);
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            return 550;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // The prefab must carry a CellViewRow; otherwise the as-cast returns null and SetData
            // throws.
            CellViewRow rowCellView = scroller.GetCellView(rowCellViewPrefab) as CellViewRow;
            rowCellView.SetData(dataIndex);
            return rowCellView;
        }
    }
}
