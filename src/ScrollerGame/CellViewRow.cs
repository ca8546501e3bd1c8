/*
 * Fills one row of a two-column level list. Row r holds zero-based levels 2r and 2r+1, and a slot
 * is hidden when its level is at or past Level.lastLevel. The connector column images are hidden
 * in the final row.
 */
using UnityEngine;
using ScrollerGame;
using EnhancedUI;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

namespace ScrollerGame
{
    public class CellViewRow : EnhancedScrollerCellView
    {
        public UIRow appListUIRow1;
        public UIRow appListUIRow2;

        public void SetData(int rowIndex)
        {
            appListUIRow1.gameObject.SetActive(rowIndex * 2 < Level.Instance.lastLevel);
            appListUIRow2.gameObject.SetActive(rowIndex * 2 + 1 < Level.Instance.lastLevel);

            // Worked cases: with lastLevel 5, index is 2r+1, so row 2 gives 5, both connectors
            // hide and slot two is inactive. With lastLevel 4, index is 2r+2, so row 1 gives 4 and
            // only slot two's connector hides.
            bool isEvens = Level.Instance.lastLevel % 2 == 0;
            int index = !isEvens ? rowIndex * 2 + 1 : rowIndex * 2 + 2;
            bool isLastColumn = index == Level.Instance.lastLevel;
            if (isLastColumn)
            {
                if (isEvens)
                {
                    appListUIRow2.columnImage.gameObject.SetActive(false);
                }
                else
                {
                    appListUIRow1.columnImage.gameObject.SetActive(false);
                    appListUIRow2.columnImage.gameObject.SetActive(false);
                }
            }
            else
            {
                // Cell views are recycled, so connectors hidden for an earlier final row must be
                // switched back on here.
                appListUIRow1.columnImage.gameObject.SetActive(true);
                appListUIRow2.columnImage.gameObject.SetActive(true);
            }


            // Both slots get the same row index; each UIRow adds its own columnIndex to find its
            // level.
            appListUIRow1.loadData(rowIndex);
            appListUIRow2.loadData(rowIndex);
        }
    }
}
