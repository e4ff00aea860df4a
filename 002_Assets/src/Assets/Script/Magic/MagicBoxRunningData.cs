/*
 * Holds the player's magic box level and active box type. They are restored from LocalInfoLogic
 * with defaults 1 and -1 and saved back on each change. Setting the active box raises
 * OnActiveMBChangeEvent only when the value actually differs.
 */
using UnityEngine;
using System;

// level & curActiveBox;
public class MagicBoxRunningData {

    public MagicBoxRunningData()
    {
        CommonCurLevel = LocalInfoLogic.m_pIns.GetInt("CurActiveMBLevel", 1);
        CurActiveMB = LocalInfoLogic.m_pIns.GetInt("CurActiveMBType", -1);
    }

    /// <summary>
    /// This constructor neither reads nor saves stored values.
    /// </summary>
    public MagicBoxRunningData(int _level, int _curActiveMB)
    {
        this.CommonCurLevel = _level;
        this.CurActiveMB = _curActiveMB;
    }

    public int CommonCurLevel
    {
        get;
        private set;
    }

    private int curActiveMB;
    public int CurActiveMB
    {
        get
        {
            return curActiveMB;
        }
        private set 
        {
            // Assigning the current value again raises no event.
            if (curActiveMB != value)
            {
                curActiveMB = value;
                if (OnActiveMBChangeEvent != null)
                {
                    OnActiveMBChangeEvent(value);
                }
            }
        }
    }

    public event Action<int> OnActiveMBChangeEvent;

    public void ActiveMBType(int _mbType)
    {
        CurActiveMB = (int)_mbType;
        LocalInfoLogic.m_pIns.SetInt("CurActiveMBType", CurActiveMB);
    }

    public void Upgrade()
    {
        CommonCurLevel += 1;
        LocalInfoLogic.m_pIns.SetInt("CurActiveMBLevel", CommonCurLevel);
    }

    public void Reset()
    {
        // Stores -1 and notifies subscribers if the value changed.
        ActiveMBType(-1);
    }
}
