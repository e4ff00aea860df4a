/*
 * Holds the mail list that the base ItemManager loads from server JSON and keeps a count of
 * unchecked mails. It also hands every unaccepted attachment to the player's rewards and deletes
 * checked mails on the server before dropping them locally. MailNewCount changes only when
 * RefreshMailNewCount runs, so that method must be called again after mails are checked or
 * removed.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 邮件列表：来自服务器，未读数按本地已读标记计算
/// </summary>
public class MailManager : ItemManager<Mail>
{
    public static MailManager Instance
    {
        get { return Singleton<MailManager>.Instance; }
    }

    private MailManager()
    {
    }

    public int MailNewCount { get; private set; }

    public override void Init(JsonData _jsonData, Action<IList<Mail>> _callback = null)
    {
        // The base gets no callback, so the caller's callback runs only after MailNewCount has
        // been recounted.
        base.Init(_jsonData, null);
        RefreshMailNewCount();
        if (_callback != null) _callback(ItemLst);
    }

    public void RefreshMailNewCount()
    {
        int count = 0;
        for (int i = 0; i < ItemLst.Count; i++)
        {
            if (!ItemLst[i].IsChecked) count++;
        }
        MailNewCount = count;
    }

    /// <summary>
    /// 领取所有未领的附件（每样经 GameRunningData.AcceptReward），领过的邮件记为已领、已读；有领到的返回 true
    /// </summary>
    public bool AcceptAllAttachment()
    {
        bool accepted = false;
        for (int i = 0; i < ItemLst.Count; i++)
        {
            // Mails without attachments, or already accepted, are skipped. A mail with an empty
            // map is still marked accepted and makes the result true.
            if (ItemLst[i].AttachmentMap == null || ItemLst[i].IsAccepted) continue;
            foreach (KeyValuePair<ChipType, int> pair in ItemLst[i].AttachmentMap)
            {
                GameRunningData.m_pIns.AcceptReward(pair);
            }
            ItemLst[i].SetAccepted();
            accepted = true;
        }
        return accepted;
    }

    /// <summary>
    /// 删除所有已读邮件：服务器删除成功后更新列表与显示
    /// </summary>
    public void DeleteAllCheckedMail(Action _successCallback, Action _failCallback)
    {
        List<string> ids = new List<string>();
        for (int i = 0; i < ItemLst.Count; i++)
        {
            if (ItemLst[i].IsChecked) ids.Add(ItemLst[i].EmailID.ToString());
        }
        // With nothing to delete, success is reported without a server call.
        if (ids.Count == 0)
        {
            _successCallback();
            return;
        }
        // The IDs are sent comma-joined, so 12 and 15 become "12,15".
        Singleton<ServerLogic>.Instance.DeleteMail(UserAccount.Instance.UID, string.Join(",", ids.ToArray()), delegate (string _param)
        {
            // Walks backward so RemoveAt doesn't shift entries that are not yet visited.
            for (int i = ItemLst.Count - 1; i >= 0; i--)
            {
                if (ItemLst[i].IsChecked)
                {
                    ItemLst[i].Close();
                    ItemLst.RemoveAt(i);
                }
            }
            MailViewManager.m_pIns.ShowMailInfo(ItemLst);
            _successCallback();
        }, delegate (string _param) { _failCallback(); });
    }
}
