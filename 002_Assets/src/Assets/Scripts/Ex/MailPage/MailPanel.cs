/*
 * Mail screen buttons: back to the previous panel, accept all attachments, and open the delete
 * confirmation.
 */
using UnityEngine;

/// <summary>
/// 邮箱界面：返回上一界面，领取所有附件（成功弹窗），删除已读邮件（确认弹窗）
/// </summary>
public class MailPanel : BaseWin
{
    [SerializeField]
    private MailPopTip mailPopTip;

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_AcceptAll()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // The list is redrawn and the tip shown only when at least one mail was accepted.
        if (Singleton<MailManager>.Instance.AcceptAllAttachment())
        {
            MailViewManager.m_pIns.ShowMailInfo(Singleton<MailManager>.Instance.ItemLst);
            mailPopTip.SetReceiveTipShow(true);
        }
    }

    public void Invoke_DeleteAllCheckedMail()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // No deletion starts here; only the delete tip is shown.
        mailPopTip.SetDeleteTipShow(true);
    }
}
