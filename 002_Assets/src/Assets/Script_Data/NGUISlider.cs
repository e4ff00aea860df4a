using UnityEngine;

// 游戏改名的 NGUI 滑动条：背景、前景控件，alpha 同时作用于两者
public class NGUISlider : NGUIProgressBar
{
    public UIWidget backgroundWidget;
    public UIWidget foregroundWidget;

    /// <summary>
    /// The getter reads only the foreground and returns 1 when there is none; the setter applies to
    /// whichever widgets exist.
    /// </summary>
    public float alpha
    {
        get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
        set
        {
            if (foregroundWidget != null) foregroundWidget.alpha = value;
            if (backgroundWidget != null) backgroundWidget.alpha = value;
        }
    }
}
