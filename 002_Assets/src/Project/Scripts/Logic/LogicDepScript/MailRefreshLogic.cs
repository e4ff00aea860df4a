/*
 * Requests the current user's mail list and loads it into MailManager, then calls the caller's
 * callback on success. The foreground path shows and hides a waiting animation, gives the manager
 * a display callback and reports failures to the user. The background path loads silently and
 * ignores failures.
 */
using System;
using LitJson;

/// <summary>
/// 刷新邮件：打开邮箱时带等待动画并显示列表；主界面后台刷新只更新未读数
/// </summary>
public class MailRefreshLogic : IMailRefresh
{
    private MailRefreshLogic() {
    }

    public void RefreshMail() {
        RefreshMail(true);
    }

    public void RefreshBGMail(Action _successCallBack) {
        RefreshMail(false, _successCallBack);
    }

    public void RefreshMail(bool _needCacheAnim, Action _successCallBack = null) {
        if (_needCacheAnim) {
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, false);
        }
        Singleton<ServerLogic>.Instance.GetMailLst(UserAccount.Instance.UID, delegate (string _mailJson) {
            // The part after the first '|' is parsed and its mail field taken. For example,
            // '1|{"mail":[...]}' yields the array.
            JsonData mailData = JsonMapper.ToObject(_mailJson.Split('|')[1])["mail"];
            if (_needCacheAnim) {
                PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
                Singleton<MailManager>.Instance.Init(mailData, MailViewManager.m_pIns.ShowMailInfo);
            } else {
                Singleton<MailManager>.Instance.Init(mailData);
            }
            if (_successCallBack != null) {
                _successCallBack();
            }
        }, delegate (string _err) {
            if (_needCacheAnim) {
                PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
                PopPackageLogic.m_pIns.ShowRequestFail("您的网络连接有问题，请稍后重试！");
            }
        });
    }
}
