/*
 * Holds one mail parsed from a JSON record and keeps its read and attachment-claimed flags in
 * local storage, keyed by the mail ID. Init fills the fields from upper-case JSON keys and turns
 * the attachment text into a chip-type-to-count map. SetChecked and SetAccepted write the flags,
 * and Close deletes both keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

[Serializable]
public class Mail : Item
{
    public int EmailID;
    public string SendID;
    public string ReceiveID;
    public string Title;
    public string Content;
    /// <summary>
    /// Null when the ATTACHMENT text is empty; otherwise built in Init.
    /// </summary>
    public IDictionary<ChipType, int> AttachmentMap;
    public DateTime SendTime;

    public Mail()
    {
    }

    public Mail(JsonData _json)
    {
        Init(_json);
    }

    //true: read the mail
    //false: not read yet
    public bool IsChecked
    {
        get;
        private set;
    }

    public void SetChecked()
    {
        //if not opened new mail, set this mail opened
        if(!IsChecked)
        {
            IsChecked = true;
            // The key is "MailChecked" plus the ID, so mail 12 uses "MailChecked12". The manager's
            // new-mail count is refreshed after the write so that it sees the change.
            LocalInfoLogic.m_pIns.SetInt("MailChecked" + EmailID, 1);
            Singleton<MailManager>.Instance.RefreshMailNewCount();
        }
    }

    //true: 附件已领取（每封邮件只领一次）
    public bool IsAccepted
    {
        // Read from storage on every access, unlike IsChecked, which is loaded once in Init.
        get { return LocalInfoLogic.m_pIns.GetInt("MailAccepted" + EmailID, 0) == 1; }
    }

    public void SetAccepted()
    {
        LocalInfoLogic.m_pIns.SetInt("MailAccepted" + EmailID, 1);
        // Claiming the attachment also marks the mail as read.
        SetChecked();
    }
   
    public void Close()
    {
        // With both keys gone, the same ID reads as unread and unclaimed again.
        LocalInfoLogic.m_pIns.DeleteKey("MailChecked" + EmailID);
        LocalInfoLogic.m_pIns.DeleteKey("MailAccepted" + EmailID);
    }

    public override void Init(JsonData _json)
    {
        // The base Item ID and EmailID receive the same parsed value.
        this.ID = this.EmailID = int.Parse(_json["ID"].ToString());
        this.SendID = _json["SEND_ID"].ToString();
        this.ReceiveID = _json["RECEIVE_ID"].ToString();
        this.Title = _json["TITLE"].ToString();
        this.Content = _json["CONTENT"].ToString();
        string attachmentStr = _json["ATTACHMENT"].ToString();
        if (attachmentStr == null || attachmentStr.Equals(string.Empty))
        {
            AttachmentMap = null;
        }
        else
        {
            AttachmentMap = new Dictionary<ChipType, int>();
            // Entries are separated by ';' and each is "type:count". For example, "1:5;3:2;" gives
            // {1→5, 3→2}, and the empty piece after the trailing ';' is skipped. A repeated type
            // makes Add throw.
            string[] itemArr = attachmentStr.Split(';');
            for (int i = 0; i < itemArr.Length; i++)
            {
                if (itemArr[i] == null || itemArr[i].Equals(string.Empty))
                {
                    continue;
                }
				string itemStr = itemArr[i];
                string[] str = itemStr.Split(':');
                AttachmentMap.Add((ChipType)int.Parse(str[0]), int.Parse(str[1]));
            }
        }

        this.SendTime = DateTime.Parse(_json["SEND_TIME"].ToString());
        // With no stored key, the default of 0 leaves the mail unread.
        this.IsChecked = LocalInfoLogic.m_pIns.GetInt("MailChecked" + EmailID, 0) == 1;
    }
}
