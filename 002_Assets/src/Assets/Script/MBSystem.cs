/*
 * Lazily created singleton that tracks the active magic box and applies its effect to hurt, coin
 * and score values. On construction it reads the current active box from MagicBoxManager and
 * subscribes to its change event, so at most one of the three flags is true at a time.
 */
using UnityEngine;

public class MBSystem {

    #region 单例
    private static readonly object lockHelper = new object();

    private static MBSystem _pIns = null;

    private MBSystem()
    {
        init();
    }

    public static MBSystem m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                // The second null check inside the lock stops two threads from both constructing
                // an instance.
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new MBSystem();
                    }
                }
            }
            return _pIns;
        }
        private set { }
    }
    #endregion

    private void init()
    {
        bindListener();
    }

    public bool ScoreUpFlag
    {
        get;
        private set;
    }

    public bool CoinUpFlag
    {
        get;
        private set;
    }

    public bool HurtDownFlag
    {
        get;
        private set;
    }

    public int GetCurHurt(int _hurt)
    {
        if (HurtDownFlag)
        {
            // Reduces damage by the effect fraction and truncates, so an effect of 0.2 on 50 gives
            // 40.
            return (int)((1.0f - MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBHurt)) * _hurt);
        }
        return _hurt;
    }

    public int GetCurCoin(int _coin)
    {
        if (CoinUpFlag)
        {
            // Raises the value by the effect fraction and truncates, so 0.2 on 99 gives (int)118.8
            // = 118.
            return (int)((1.0f + MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBCoin)) * _coin);
        }
        return _coin;
    }

    public int GetCurScore(int _score)
    {
        if (ScoreUpFlag)
        {
            return (int)((1.0f + MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBScore)) * _score);
        }
        return _score;
    }

    public float GetCurCoinBuff()
    {
        if (CoinUpFlag)
        {
            return MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBCoin);
        }
        return 0.0f;
    }

    public float GetCurScoreBuff()
    {
        if (ScoreUpFlag)
        {
            return MagicBoxManager.m_pIns.GetEffectValue(MagicBoxType.MBScore);
        }
        return 0.0f;
    }

    public void Reset()
    {
        MagicBoxManager.m_pIns.Reset();
    }

    void bindListener()
    {
        // Reads the current value first, because the event fires only on changes.
        refresh(MagicBoxManager.m_pIns.MBRunningData.CurActiveMB);

        MagicBoxManager.m_pIns.MBRunningData.OnActiveMBChangeEvent += refresh;
    }

    void refresh(int _type)
    {
        // All flags are cleared before one is set, so switching boxes never leaves two effects on.
        ScoreUpFlag = false;
        CoinUpFlag = false;
        HurtDownFlag = false;
        if (_type == (int)MagicBoxType.MBScore)
        {
            ScoreUpFlag = true;
        }
        else if (_type == (int)MagicBoxType.MBCoin)
        {
            CoinUpFlag = true;
        }
        else if (_type == (int)MagicBoxType.MBHurt)
        {
            HurtDownFlag = true;
        }
    }
}
