/*
 * Shows a failure message, using a default text when the description is empty, and runs the stored
 * callback once when closed.
 */
using System;
using UnityEngine;

// 通用失败提示框（同 ExchangeAwardFailTip）：可隐藏标题图片，关闭时回调
public class CommonExchangeAwardFailTip : MonoBehaviour
{
    [SerializeField]
    private UILabel tipTxt;
    [SerializeField]
    private UISprite titleSprite;

    private Action closeCallBack;

    public void ShowExPanel(string _desc, Action _closeCallBack)
    {
        gameObject.SetActive(true);
        // Each show makes the title visible again, so call HideTitleSprite after ShowExPanel.
        titleSprite.gameObject.SetActive(true);
        tipTxt.SetText(string.IsNullOrEmpty(_desc) ? "您的小萝卜不够啦~" : _desc);
        closeCallBack = _closeCallBack;
    }

    public void HideTitleSprite()
    {
        titleSprite.gameObject.SetActive(false);
    }

    public void Invoke_CloseExPanel()
    {
        gameObject.SetActive(false);
        // Cleared before the call, so a callback that reopens the tip keeps its new callback.
        Action callBack = closeCallBack;
        closeCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
