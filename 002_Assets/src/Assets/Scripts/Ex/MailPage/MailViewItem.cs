/*
 * Fills one mail row from a Mail and spreads its unaccepted attachments over a fixed array of icon
 * slots, hiding the slots left over. Invoke_Open marks the mail checked on the model and hides the
 * unread mark at once, without a redraw.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一封邮件：标题、内容、发送时间、未读标记、未领的附件；点开即标为已读
/// </summary>
public class MailViewItem : ViewItem<Mail>
{
    [SerializeField]
    private UILabel titleTxt;

    [SerializeField]
    private UILabel contentTxt;

    [SerializeField]
    private UILabel timeTxt;

    [SerializeField]
    private GameObject newMark;

    //附件：每样一格图标与数量
    [SerializeField]
    private AttachIconItem[] attachIconItems;

    public override void Init(Mail _item)
    {
        base.Init(_item);
        ExMethod.SetText(titleTxt, _item.Title);
        ExMethod.SetText(contentTxt, _item.Content);
        ExMethod.SetText(timeTxt, _item.SendTime.ToString("yyyy-MM-dd"));
        newMark.SetActive(!_item.IsChecked);
        int index = 0;
        // Accepted mails show no attachments. Attachments beyond the slot count are dropped: 5
        // attachments in 4 slots show the first 4 enumerated.
        if (_item.AttachmentMap != null && !_item.IsAccepted)
        {
            foreach (KeyValuePair<ChipType, int> pair in _item.AttachmentMap)
            {
                if (index < attachIconItems.Length)
                {
                    attachIconItems[index].gameObject.SetActive(true);
                    attachIconItems[index++].Init(pair, ATTACHICON_TYPE.ATTACH);
                }
            }
        }
        // Hides the unused slots; 2 attachments in 4 slots hide slots 2 and 3.
        for (; index < attachIconItems.Length; index++)
        {
            attachIconItems[index].gameObject.SetActive(false);
        }
    }

    public void Invoke_Open()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        item.SetChecked();
        newMark.SetActive(false);
    }
}
