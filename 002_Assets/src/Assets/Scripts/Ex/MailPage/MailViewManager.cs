/// <summary>
/// 邮件列表显示
/// </summary>
public class MailViewManager : ViewManager<Mail, MailViewItem>
{
    public static MailViewManager m_pIns = null;

    void Awake()
    {
        // The most recently awakened instance becomes the shared m_pIns.
        m_pIns = this;
    }
}
