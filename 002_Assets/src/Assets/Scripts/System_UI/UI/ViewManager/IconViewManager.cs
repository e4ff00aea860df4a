/*
 * Grid of selectable icons. When the grid uses CellSnap arrangement, ShowMailInfo places each
 * active cell itself, left to right in rows that wrap at the scroll view panel's width, with each
 * new row one cellHeight lower. It then calls RefreshShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IconViewManager : ViewManager<IconInfo,IconViewItem>
{
    public static IconViewManager m_pIns = null;

    //uigrid 所在图层的panel
    private NGUIPanel scrollviewPanel;

    private void Awake()
    {
        m_pIns = this;
        // The panel on the scroll view supplies the width used for wrapping.
        scrollviewPanel = scrollView.GetComponent<NGUIPanel>();
    }
    //*************************************************作用：重写初始化滚动列表的方式
    //*************************************************注：初始化列表是调用
    public override void ShowMailInfo(IList<IconInfo> _lst)
    {
         base.ShowMailInfo(_lst);
         if (uiGridObj.arrangement == UIGrid.Arrangement.CellSnap)
         {
             int offsetCountX = 0;
             int offsetCountY = 0;
             foreach (KeyValuePair<int, IconViewItem> pair in cacheMap)
             {
                 if (pair.Value.gameObject.activeSelf)
                 {
                     float curXPos = uiGridObj.cellWidth * offsetCountX;
                     // Wraps when a cell's centre would pass the panel width. With cellWidth 100
                     // and width 320, cells sit at x 0, 100 and 200. The fourth gives 300 + 50 >
                     // 320, so it moves to x 0 one row down, and the counter restarts at 1 so the
                     // next cell lands at 100.
                     if (curXPos + uiGridObj.cellWidth / 2 > scrollviewPanel.width)         //换行
                     {
                         curXPos = 0;
                         offsetCountX = 1;
                         offsetCountY--;
                     }
                     else
                         offsetCountX++;
                     pair.Value.transform.localPosition = new Vector3(curXPos, offsetCountY * uiGridObj.cellHeight, 0);
                 }
             }
             //执行重排序，显示修改
             RefreshShow();
         }
    }
}
