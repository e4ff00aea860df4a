/*
 * Keeps an ordered list of panel identifiers as a back-navigation history, where the newest entry
 * is always at the end. EnQueue appends a panel and moves it to the end if it is already listed,
 * so each panel appears at most once. ExQueue pops the newest entry and GetLastPanel only reads
 * it; both return INIT_PANEL when the list is empty. Popping LOTTERY_PANEL also clears the lottery
 * flag on UILogic.m_pIns. The list is marked SerializeField, so Unity serializes it with the
 * owning object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 控制历史记录管理类 
///     历史界面面板只能通过按系统返回键来显示
///     点击UI回退按钮则跳转到指定界面，从当前界面到指定界面过程中不添加历史界面
/// </summary>
[Serializable]
public class PanelHistoryLst
{
    #region Member
    /// <summary>
    /// 历史界面队列
    /// </summary>
    [SerializeField]
    private List<PANEL_NAME> panelHistory;
    #endregion

    #region Method
    /// <summary>
    /// 构造函数初始化
    /// </summary>
    public PanelHistoryLst()
    {
       panelHistory = new List<PANEL_NAME>();
    }

	/// <summary>
	/// 添加历史记录界面（/禁止重复添加相同历史记录界面）
    /// 如果界面心生变换，重复添加相同界面，这时就需要把列表的上一次的界面删除
	/// </summary>
	/// <param name="_panelName">Panel name.</param>
    public void EnQueue(PANEL_NAME _panelName)
    {
    	// Removing the old entry before appending moves the panel to the newest position; for
    	// example, [A, B, C] with B enqueued becomes [A, C, B].
    	if(panelHistory.Contains(_panelName))
    	{
    		panelHistory.Remove(_panelName);
    	}
    	
        panelHistory.Add(_panelName);
    }

    /// <summary>
    /// 出队列
    /// </summary>
    public PANEL_NAME ExQueue()
    {
        if (this.panelHistory.Count > 0)
        {
            PANEL_NAME _panelName = panelHistory[panelHistory.Count - 1];
            if (_panelName == PANEL_NAME.LOTTERY_PANEL)
            {
                UILogic.m_pIns.inLottorPanel = false;
            }
            // Remove deletes the first match, but EnQueue keeps entries unique, so the entry
            // removed here is always the last one.
            panelHistory.Remove(_panelName);
            return _panelName;
        }
        else
        {
            // An empty history gives INIT_PANEL instead of throwing, so INIT_PANEL is also the
            // empty result.
            return PANEL_NAME.INIT_PANEL;
        }
    }

	/// <summary>
	/// Gets the last panel by null.
	/// </summary>
	/// <returns>The last panel.</returns>
    public PANEL_NAME GetLastPanel()
    {
        if (this.panelHistory.Count > 0)
        {
            PANEL_NAME _panelName = panelHistory[panelHistory.Count-1];
            return _panelName;
        }
        else
        {
            return PANEL_NAME.INIT_PANEL;
        }
    }

    /// <summary>
    /// 从历史记录队列中移除相应界面
    /// 处理某些界面需要及时移除，但移除后此界面没有回退功能；
    /// 如果使用了PopAll 方法清除列表之后再使用 EnQueue方法 需要调用该方法 
    /// </summary>
    public void UnRegistPanel(PANEL_NAME _panelName)
    {
        if (panelHistory.Contains(_panelName))
        {
            panelHistory.Remove(_panelName);
        }
    }

    /// <summary>
    /// 清空历史记录集合
    /// </summary>
    public void Clear()
    {
        panelHistory.Clear();
    }

    public override string ToString()
    {
        string _strResult = string.Empty;
        for (int i = 0; i < panelHistory.Count; i++)
        {
            // Writes one entry per line, oldest first and newest last.
            _strResult += panelHistory[i] + "\n";
        }
        return _strResult;
    }

    /// <summary>
    /// Has the same effect as Clear.
    /// </summary>
    public void PopAll()
    {
        panelHistory.Clear();
    }
    #endregion
}
