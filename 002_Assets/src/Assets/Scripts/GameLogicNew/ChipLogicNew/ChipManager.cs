/// <summary>
/// Creates one ChipManager lazily behind m_pIns. A lock with a second null check means concurrent
/// first reads build only one instance, and the constructor builds ChipConfig, so the first access
/// loads the chip XML.
/// </summary>
public class ChipManager
{
    public ChipConfig ConfigInfo { get; protected set; }

    private ChipManager()
    {
        init();
    }

    private static readonly object lockHelper = new object();
    private static ChipManager _pIns = null;
    public static ChipManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new ChipManager();
                    }
                }
            }
            return _pIns;
        }
        private set { }
    }

    private void init()
    {
        ConfigInfo = new ChipConfig();
    }
}
