/*
 * Each time the object is enabled, rewinds the first TweenScale found on it or its children and
 * plays it forward.
 */
using UnityEngine;

// 弹窗基类：每次显示时从头播放弹出动画（子节点上的 TweenScale）
public class PanelAnimBase : MonoBehaviour
{
    void OnEnable()
    {
        TweenScale tween = GetComponentInChildren<TweenScale>();
        if (tween != null)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
