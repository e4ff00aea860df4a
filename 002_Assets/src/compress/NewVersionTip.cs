/*
 * Version notice: one button opens the download URL held by GameUIController, and closing the
 * panel quits the application.
 */
using UnityEngine;
using LitJson;

public class NewVersionTip : MonoBehaviour
{
    #region 函数

    public void Invoke_GotoDownLoadUrl()
    {
        Application.OpenURL(GameUIController.m_pIns.url);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_CloseNewVersionPanel()
    {
        gameObject.SetActive(false);
        Application.Quit();
    }
    #endregion

}
