/// <summary>
/// Singleton access point that creates each of three box-related objects on its first property read
/// and caches it. Those objects are the box config table, the running box slots, and a
/// PlayerLevelInfo seeded with the STAR box row's BoxUnlockCost. The first read of
/// CurPlayerLevelInfo therefore also loads the config table. The private constructor stops outside
/// code from building its own instance.
/// </summary>
public class BoxInfoManager
{
    public static BoxInfoManager m_pIns { get { return Singleton<BoxInfoManager>.Instance; } }
    private BoxInfoManager(){}

    private BoxConfigInfo _boxConfigInfo;

    private BoxRunningInfo _boxRunningInfo;

	private PlayerLevelInfo _curPlayerLevelInfo;


    public BoxConfigInfo BoxConfigInfo
    {
        get
        {
            if (_boxConfigInfo == null)
            {
                _boxConfigInfo = new BoxConfigInfo();
            }
            return _boxConfigInfo;
        }
    }
    
	public PlayerLevelInfo CurPlayerLevelInfo
	{
		get
		{
			if (_curPlayerLevelInfo == null)
			{
				_curPlayerLevelInfo = new PlayerLevelInfo(BoxConfigInfo.GetTreatureBox(BOX_TYPE.STAR).BoxUnlockCost);
			}
			return _curPlayerLevelInfo;
		}
	}

    public BoxRunningInfo BoxRunningInfo
    {
        get
        {
            if (_boxRunningInfo == null)
            {
                _boxRunningInfo = new BoxRunningInfo();
            }

            return _boxRunningInfo;
        }
    }
}
