/// <summary>
/// Holds one ChestMonsterConfig that is created lazily on first read. The constructor is private,
/// and the shown code reaches the instance through Singleton&lt;ChestMonsterManager&gt;.Instance.
/// </summary>
public class ChestMonsterManager
{
    private ChestMonsterConfig chestMonsterConfig;

    private ChestMonsterManager()
    {
    }

    public ChestMonsterConfig ChestMonsterConfig
    {
        get
        {
            if (chestMonsterConfig == null)
            {
                chestMonsterConfig = new ChestMonsterConfig();
            }

            return chestMonsterConfig;
        }
    }
}
