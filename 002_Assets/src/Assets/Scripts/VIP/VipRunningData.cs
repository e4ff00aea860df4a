/*
 * Holds the player's VIP level and the allowances it grants: free revives and free entries to four
 * PK rooms. Each value is saved through LocalInfoLogic under a key named after its property. The
 * constructor loads the saved values while isInit is true, which stops the setters from writing
 * them back. After that, every setter saves its value, and setting CurVipLevel also refreshes all
 * allowances from the VipManager table and raises OnVipEvent. A date change from ServerTimeManager
 * runs the same refresh, which restores the allowances to the quotas of the current level.
 */
using System;

/// <summary>
/// Vip运行时数据
/// </summary>
public class VipRunningData
{
    /// <summary>
    /// 标记是否为初始化设置
    /// </summary>
    /// <remarks>
    /// 初始化属性的时候将属性值保存到本地会影响属性事件
    /// 使用这个变量标记起来只在set的时候赋值不会修改存储的东西
    /// </remarks>
    private bool isInit = true;

    /// <summary>
    /// 私有构造器
    /// </summary>
    private VipRunningData()
    {
        isInit = true;

        // The level is set through its setter while isInit is true, so it is neither saved nor
        // refreshed, and the counts come from storage rather than from the table.
        CurVipLevel = LocalInfoLogic.m_pIns.GetInt("CurVipLevel", 0);
        for (int i = 0; i < 4; i++)
        {
            FreeReviveCount = LocalInfoLogic.m_pIns.GetInt("FreeReviveCount", 0);
            FreeCountPKRoom1 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom1", 0);
            FreeCountPKRoom2 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom2", 0);
            FreeCountPKRoom3 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom3", 0);
            FreeCountPKRoom4 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom4", 0);
        }

        // From this point on, setters save their values, and a change of level triggers a refresh.
        isInit = false;

        // On each date change the free counts are reset to the current level's quotas.
        ServerTimeManager.OnDateChangeEvent += onDateChangeEventHandler;
    }

    private void onDateChangeEventHandler(DateTime _newDate)
    {
        RefreshCurVipInfo();
    }

    /// <summary>
    /// 玩家当前Vip等级
    /// </summary>
    private int curVipLevel;
    public int CurVipLevel
    {
        get { return curVipLevel; }
        private set
        {
            curVipLevel = value;
            // While isInit is true, the setter only stores the value.
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("CurVipLevel", curVipLevel);
                //更新当前Vip信息
                RefreshCurVipInfo();
            }
        }
    }

    /// <summary>
    /// 玩家是否达到最大Vip等级
    /// </summary>
    public bool IsMaxVipLevel
    {
        // True only when the level equals the table's row count minus one.
        get { return CurVipLevel == Singleton<VipManager>.Instance.GetMaxVipLevel(); }
    }

    /// <summary>
    /// 更新玩家的Vip等级
    /// </summary>
    public ChipType UpdateVipLevel()
    {
        //由于打开下一级界面显示的是下一级的奖励内容，所以升级的时候返回升级前的奖励信息
        if (CurVipLevel < 3)
        {
            // The level stops at 3. From level 0 it becomes 1 and returns GetVipClothInfo(0),
            // which is MeiXianCloth_A. From level 1 it returns XiaoMingCloth_B, and from 2 or 3 it
            // returns None.
            CurVipLevel++;
        }   
        return GetVipClothInfo(CurVipLevel - 1);
    }

    /// <summary>
    /// 玩家领取Vip奖励
    /// </summary>
    public void AcceptVipAward(ChipType _vipType)
    {
        // VIP_1 sets level 1 and VIP_2 sets level 2; any other ChipType sets level 3. Each
        // assignment saves the level and refreshes the allowances.
        if (_vipType == ChipType.VIP_1)
        {
            CurVipLevel = 1;
        }
        else if (_vipType == ChipType.VIP_2)
        {
            CurVipLevel = 2;
        }
        else
        {
            CurVipLevel = 3;
        }
    }

    /// <summary>
    /// 获取领取VIP的衣服信息
    /// </summary>
    public ChipType GetVipClothInfo(int _vipLv = 0)
    {
        // Level 0 maps to MeiXianCloth_A and level 1 to XiaoMingCloth_B; any other level gives
        // None.
        if (_vipLv == 0)
        {
            return ChipType.MeiXianCloth_A;
        }
        else if (_vipLv == 1)
        {
            return ChipType.XiaoMingCloth_B;
        }

        return ChipType.None;
    }

    /// <summary>
    /// 刷新Vip数据
    /// </summary>
    public void RefreshCurVipInfo()
    {
        UnityEngine.Debug.Log("VIP刷新");
        // A level missing from the table gives a default Vip, and its counts are used as they are.
        Vip _vip = GetVipInfo();
        int _vipPkInfo = _vip.PKFreeCount;
        // All four PK rooms get the same quota, and each setter saves its value.
        FreeCountPKRoom4 = _vipPkInfo;
        FreeCountPKRoom3 = _vipPkInfo;
        FreeCountPKRoom2 = _vipPkInfo;
        FreeCountPKRoom1 = _vipPkInfo;
        FreeReviveCount = _vip.ReviveFreeCount;
        UnityEngine.Debug.Log("VIP复活次数:" + FreeReviveCount);
        // Checking for null lets the refresh run when nothing has subscribed.
        if (OnVipEvent != null)
        {
            OnVipEvent(_vip);
        }
    }

    /// <summary>
    /// VIP事件
    /// </summary>
    public static event Action<Vip> OnVipEvent;

    public Vip GetVipInfo()
    {
        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel);
    }

    public Vip GetVipInfo(int _add)
    {
        // At the top level the current level's data is returned, so the offset never goes past the
        // table.
        if (IsMaxVipLevel)
            return GetVipInfo();

        // For example, level 1 with _add 1 gives the level-2 row; an offset that goes past the
        // table gives a default Vip.
        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel + _add);
    }

    /// <summary>
    /// VIP复活余量
    /// </summary>
    private int freeReviveCount;
    public int FreeReviveCount
    {
        get { return freeReviveCount; }
        private set
        {
            freeReviveCount = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("FreeReviveCount", freeReviveCount);
            }
        }
    }

    /// <summary>
    /// 等级一PK房间VIP免费次数
    /// </summary>
    private int freeCountPKRoom1;
    public int FreeCountPKRoom1
    {
        get { return freeCountPKRoom1; }
        private set
        {
            freeCountPKRoom1 = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom1", freeCountPKRoom1);
            }
        }
    }

    /// <summary>
    /// 等级二PK房间VIP免费次数
    /// </summary>
    private int freeCountPKRoom2;
    public int FreeCountPKRoom2
    {
        get { return freeCountPKRoom2; }
        private set
        {
            freeCountPKRoom2 = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom2", freeCountPKRoom2);
            }
        }
    }

    /// <summary>
    /// 等级三PK房间VIP免费次数
    /// </summary>
    private int freeCountPKRoom3;
    public int FreeCountPKRoom3
    {
        get { return freeCountPKRoom3; }
        private set
        {
            freeCountPKRoom3 = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom3", freeCountPKRoom3);
            }
        }
    }

    /// <summary>
    /// 等级四PK房间VIP免费次数
    /// </summary>
    private int freeCountPKRoom4;
    public int FreeCountPKRoom4
    {
        get { return freeCountPKRoom4; }
        private set
        {
            freeCountPKRoom4 = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom4", freeCountPKRoom4);
            }
        }
    }

    /// <summary>
    /// 是否达到复活次数
    /// </summary>
    public bool CanRevive()
    {
        // True only while at least one free revive is left.
        if (freeReviveCount > 0)
            return true;
        return false;
    }

    /// <summary>
    /// 免费复活消耗
    /// </summary>
    public void FreeRevive()
    {
        // Revives in the tutorial do not use up the allowance.
        if(!GameUIController.m_pIns.IsTutorialRevive)
            FreeReviveCount--;
    }

    /// <summary>
    /// 获取房间剩余数量
    /// </summary>
    public int GetcurRoomCount(int _RoomId)
    {
        // An unknown room id logs an error and returns -1.
        int _pResult = -1;
        switch (_RoomId)
        {
            case 1:
                _pResult = FreeCountPKRoom1;
                break;
            case 2:
                _pResult = FreeCountPKRoom2;
                break;
            case 3:
                _pResult = FreeCountPKRoom3;
                break;
            case 4:
                _pResult = FreeCountPKRoom4;
                break;
            default:
                UnityEngine.Debug.LogError("Pk Room Not Found!!");
                break;
        }
        return _pResult;   
    }

    /// <summary>
    /// 是否可以PK
    /// </summary>
    public bool CanEnterPKRoomFree(int _roomIndex)
    {
        // Checks and consumes in one call: when the room has a free entry, it takes one and
        // returns true. A count of zero or an unknown room returns false and changes nothing.
        switch(_roomIndex)
        {
            case 1:
                if (FreeCountPKRoom1 > 0)
                {
                    FreeCountPKRoom1 -= 1;
                    return true;
                }
                break;
            case 2:
                if (FreeCountPKRoom2 > 0)
                {
                    FreeCountPKRoom2 -= 1;
                    return true;
                }
                break;
            case 3:
                if (FreeCountPKRoom3 > 0)
                {
                    FreeCountPKRoom3 -= 1;
                    return true;
                }
                break;
            case 4:
                if (FreeCountPKRoom4 > 0)
                {
                    FreeCountPKRoom4 -= 1;
                    return true;
                }
                break;
        }
        return false;
    }
}
