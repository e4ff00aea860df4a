// 拾取物配置(CSV/StudyItems)的全局入口，即 StudyItemConfig 的单例
public class SIInfoManager : StudyItemConfig
{
    private static SIInfoManager _pIns;
    public static SIInfoManager m_pIns
    {
        get
        {
            // Created on the first read of m_pIns and reused after that.
            if (_pIns == null)
            {
                _pIns = new SIInfoManager();
            }
            return _pIns;
        }
    }
}
