using UnityEngine;

/// <summary>
/// 一封邮件：标题、内容、发送时间、未读标记；点开即标为已读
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

    public override void Init(Mail _item)
    {
        base.Init(_item);
        ExMethod.SetText(titleTxt, _item.Title);
        ExMethod.SetText(contentTxt, _item.Content);
        ExMethod.SetText(timeTxt, _item.SendTime.ToString("yyyy-MM-dd"));
        newMark.SetActive(!_item.IsChecked);
    }

    public void Invoke_Open()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        item.SetChecked();
        newMark.SetActive(false);
    }
}
