// Stand-in for the EnhancedScroller plug-in: a real list of cell views. ReloadData asks the delegate
// for the cells and makes a view for every one under the scroller's transform; nothing is recycled
// or drawn, and the scroll position is the size of the cells before the one jumped to.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour { }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate }

        public IEnhancedScrollerDelegate Delegate { get; set; }
        public float ScrollPosition { get; private set; }
        readonly List<EnhancedScrollerCellView> cellViews = new List<EnhancedScrollerCellView>();

        public void ReloadData(float scrollPositionFactor = 0)
        {
            ClearAll();
            ScrollPosition = 0;
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView view = Delegate.GetCellView(this, i, i);
                view.transform.parent = transform;
                cellViews.Add(view);
            }
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            return Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing, TweenType tweenType, float tweenTime)
        {
            float position = 0;
            for (int i = 0; i < dataIndex; i++) position += Delegate.GetCellViewSize(this, i);
            ScrollPosition = position;
        }

        public void ClearAll()
        {
            foreach (EnhancedScrollerCellView view in cellViews) Destroy(view.gameObject);
            cellViews.Clear();
        }
    }
}
