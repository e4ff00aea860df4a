/*
 * Creates a single BossManager the first time m_pIns is read and returns it on later reads. The
 * private constructor builds BossConfigInfo. The setter is empty, so the instance can't be
 * replaced.
 */
using UnityEngine;

/// <summary>
/// Manage bosses.
/// </summary>
public class BossManager
{
    public static BossManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                // The second null check inside the lock stops two threads that both passed the
                // outer check from each creating an instance.
                lock (lockHelper)
                {
                    // 防止 多线程访问
                    if (_pIns == null)
                    {
                        _pIns = new BossManager();
                    }
                }
            }
            return _pIns;
        }
        private set
        {
        }
    }
    private static readonly object lockHelper = new object();
    private static BossManager _pIns = null;

    public BossConfig BossConfigInfo { get; private set; }

    /// <summary>
    /// Loads the boss configs.
    /// </summary>
    private BossManager()
    {
        init();
    }

    private void init()
    {
        BossConfigInfo = new BossConfig();
    }
}
