using UnityEngine;

/// <summary>
/// 滑动框的管理器
/// </summary>
public class FunnyRankViewManager : ViewManager<FunnyRankItem, FunnyRankViewItem>
{
    /// <summary>
    /// 当前的实例
    /// </summary>
    public static FunnyRankViewManager m_pIns = null;

    void Awake()
    {
        // Whichever manager runs Awake last becomes the static instance.
        m_pIns = this;
    }
}
