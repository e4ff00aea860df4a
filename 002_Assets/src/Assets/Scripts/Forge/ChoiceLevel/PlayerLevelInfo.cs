/*
 * Tracks stars toward a repeating clear reward: SumStar is the lifetime total, CurStar counts
 * toward UnlockNeedStarNum, and StarBoxNum counts claims, each saved under its own key. The
 * CurStar setter caps the count at the threshold, marks the reward claimable and raises the change
 * events. AcceptOnce counts a claim and restarts the count.
 */
using UnityEngine;

public class PlayerLevelInfo
{
    // 剩余通关奖励次数 = 总星数/ 解锁需要星数
    private Int sumStar;
    // 已经领取通关奖励次数
    private Int starBoxNum;
    // 当前累积星数
    private Int curStar;
    //# 通关奖励是否可领取
    private bool starState;

    public PlayerLevelInfo(int _unlockNeedStarNum)
    {
        StarState = false;
        UnlockNeedStarNum = (Int)_unlockNeedStarNum;
        sumStar = (Int)LocalInfoLogic.m_pIns.GetInt("SumStar", 0);
        starBoxNum = (Int)LocalInfoLogic.m_pIns.GetInt("StarBoxNum", 0);
        // Set through the property, so a saved count at the threshold makes StarState true again
        // on load.
        CurStar = (Int)LocalInfoLogic.m_pIns.GetInt("CurStar", 0);
    }

    public Int SumStar
    {
        get { return sumStar; }
        private set
        {
            sumStar = value;
            LocalInfoLogic.m_pIns.SetInt("SumStar", (int)sumStar);
        }
    }

    public Int StarBoxNum
    {
        get { return starBoxNum; }
        private set
        {
            starBoxNum = value;
            LocalInfoLogic.m_pIns.SetInt("StarBoxNum", (int)starBoxNum);
        }
    }

    public Int CurStar
    {
        get { return curStar; }
        private set
        {
            curStar = value;
            // For example, with a threshold of 10 and 8 stars, GetStar(5) gives 13, which is
            // capped to 10 and makes StarState true, while SumStar still gains all 5.
            if (curStar >= UnlockNeedStarNum)
            {
                curStar = UnlockNeedStarNum;
                StarState = true;
            }

            if (OnStarCountChangeEvent != null)
            {
                // Listeners receive the "current/needed" text from GetStr.
                OnStarCountChangeEvent.Invoke(GetStr());
            }
            LocalInfoLogic.m_pIns.SetInt("CurStar", (int)curStar);
        }
    }
    public event System.Action<string> OnStarCountChangeEvent;

    public Int UnlockNeedStarNum
    {
        get;
        private set;
    }

    public bool StarState
    {
        get { return starState; }
        private set
        {
            starState = value;
            if(OnStarStateChangeEvent != null)
            {
                OnStarStateChangeEvent.Invoke(value);
            }
        }
    }
    public event System.Action<bool> OnStarStateChangeEvent;

    // 领取一次通关奖励
    public void AcceptOnce()
    {
        // The setter never sets StarState back to false, so the explicit reset after zeroing
        // CurStar is needed.
        StarBoxNum++;
        CurStar = (Int)0;
        StarState = false;
    }

    public void GetStar(int _starNum)
    {
        SumStar += _starNum;
        CurStar += _starNum;
    }

    public void ClearStar(int _starCount = 0)
    {
        // Both counters get the same value; a value at or above the threshold is capped and marks
        // the reward claimable.
        SumStar = (Int)_starCount;
        CurStar = (Int)_starCount;
    }

    public string GetStr()
    {
        return CurStar + "/" + UnlockNeedStarNum;
    }
}
