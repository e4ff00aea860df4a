/*
 * Represents one stove and keeps its state in local storage under keys ending in the stove number:
 * chosen menus, chef, cover-opened flags, speed-up records and the food made automatically while
 * offline. The current cooking job comes from CookRunDataManager through CurFoodInfo, and Creating
 * compares its finish time with server time. CheckAutoCook rebuilds que_AutoDelicious from the
 * saved list or from computed offline output. ReceiveFood gives out the hand-cooked food first, or
 * else one queued automatic food, and updates the saved list and flags. NStoveMgr creates both
 * stoves lazily, keyed 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;


/// <summary>
/// 控制炉子的类
/// </summary>
public class NCookStove
{
    /// <summary>
    /// Filled by CheckAutoCook and drained by ReceiveFood; it lives only in memory, and its saved
    /// copy is the AutoFoodList entry.
    /// </summary>
    public Queue<CookDelicious> que_AutoDelicious = new Queue<CookDelicious>();

    public NCookStove(CK_Stove _stoveType)
    {
        StoveType = _stoveType;
    }

    /// <summary>
    /// Its int value ends every storage key, which keeps the two stoves apart.
    /// </summary>
    public CK_Stove StoveType { get; private set; }

    /// <summary>
    /// 是否正在制作
    /// </summary>
    public bool Creating
    {
        get
        {
            // Without food info the stove is not cooking; otherwise it counts as cooking until
            // server time reaches the finish time.
            if (CurFoodInfo == null) return false;
            //如果当前时间已经大于 烹饪完成时间
            if ((Singleton<ServerTimeManager>.Instance.CurTime - CurFoodInfo.GetFinishTime()).TotalSeconds >= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// -1 means not yet read from storage; 0 means hand-cooked food is waiting and 1 means it has
    /// been taken.
    /// </summary>
    private int hasReceived = -1;
    public int HandHasReceived
    {
        get
        {
            // Reports 1 when there is no current food, without touching the cache.
            if (CurFoodInfo == null) return 1;
            if (hasReceived == -1)
            {
                hasReceived = LocalInfoLogic.m_pIns.GetInt("CoverOpened" + (int)StoveType, 1);
            }
            return hasReceived;
        }
        set
        {
            // Storage is written only when the value changes.
            if (hasReceived != value)
            {
                hasReceived = value;
                LocalInfoLogic.m_pIns.SetInt("CoverOpened" + (int)StoveType, hasReceived);
            }
        }
    }

    private int autoHasReceived = -1;
    public int AutoHasReceived
    {
        get
        {
            if (CurFoodInfo == null) return 1;
            if (autoHasReceived == -1)
            {
                autoHasReceived = LocalInfoLogic.m_pIns.GetInt("AutoCoverOpened" + (int)StoveType, 1);
            }
            // Any queued automatic food forces the cached value to 0, but the getter does not save
            // it.
            if (que_AutoDelicious.Count > 0)
            {
                autoHasReceived = 0;
            }
            return autoHasReceived;
        }
        set
        {
            if (autoHasReceived != value)
            {
                autoHasReceived = value;
                LocalInfoLogic.m_pIns.SetInt("AutoCoverOpened" + (int)StoveType, autoHasReceived);
            }
        }
    }

    private DateTime autoCookTime;
    public DateTime AutoCookTime
    {
        get
        {
            string tempDate = LocalInfoLogic.m_pIns.GetString("AutoCookTime" + (int)StoveType, string.Empty);
            // Only the text before the first '|' is parsed; an empty value gives MinValue, which
            // CheckAutoCook treats as automatic cooking never having started.
            tempDate = tempDate.Split('|')[0];
            if (string.IsNullOrEmpty(tempDate))
            {
                return System.DateTime.MinValue;
            }
            else
            {
                autoCookTime = System.DateTime.Parse(tempDate);
                return autoCookTime;
            }
        }
    }

    private CK_MenuType curHandType;
    public CK_MenuType CurrentHandType
    {
        get
        {
            // None also marks the value as not loaded, so a saved None is read again on every get.
            if (curHandType == CK_MenuType.None)
            {
                curHandType = (CK_MenuType)LocalInfoLogic.m_pIns.GetInt("CookHandType" + (int)StoveType, (int)CK_MenuType.None);
            }
            return curHandType;
        }
        set
        {
            if (curHandType != value)
            {
                curHandType = value;
                LocalInfoLogic.m_pIns.SetInt("CookHandType" + (int)StoveType, (int)value);
            }
        }
    }

    private CK_MenuType curAutoType;
    public CK_MenuType CurrentAutoType
    {
        get
        {
            if (curAutoType == CK_MenuType.None)
            {
                curAutoType = (CK_MenuType)LocalInfoLogic.m_pIns.GetInt("CookAutoType" + (int)StoveType, (int)CK_MenuType.None);
            }
            return curAutoType;
        }
        set
        {
            if (curAutoType != value)
            {
                curAutoType = value;
                LocalInfoLogic.m_pIns.SetInt("CookAutoType" + (int)StoveType, (int)value);
            }
        }
    }

    private DateTime speedBarMaxTime = DateTime.MinValue;
    public DateTime SpeedBarTimeRecord
    {
        get
        {
            if (speedBarMaxTime == DateTime.MinValue)
            {
                var time = LocalInfoLogic.m_pIns.GetString("SPeedBarMaxTime" + (int)StoveType, string.Empty);
                // MinValue marks the value as not loaded; the setter saves a fixed format, which
                // is read back with DateTime.Parse.
                speedBarMaxTime = time == string.Empty ? DateTime.MinValue : DateTime.Parse(time);
            }
            return speedBarMaxTime;
        }
        set
        {
            speedBarMaxTime = value;
            LocalInfoLogic.m_pIns.SetString("SPeedBarMaxTime" + (int)StoveType, speedBarMaxTime.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    //记录厨师加速的次数
    private int addSpeedCount = -1;
    public int AddCount
    {
        get
        {
            if (addSpeedCount == -1)
            {
                // -1 marks the count as not loaded; a missing key reads as 0.
                addSpeedCount = LocalInfoLogic.m_pIns.GetInt("AddSpeedMax" + (int)StoveType, 0);
            }
            return addSpeedCount;
        }
        set
        {
            if (addSpeedCount != value)
            {
                addSpeedCount = value;
                LocalInfoLogic.m_pIns.SetInt("AddSpeedMax" + (int)StoveType, addSpeedCount);
            }
        }
    }

    //返回bool表示完成的类型 手动还是自动
    public ZRow<CookDelicious, bool> ReceiveFood()
    {
        CookDelicious deliciousFood = null;
        
        // Hand-cooked food takes priority, and only one food is handed out per call.
        if (HandHasReceived == 0)
        {
            var chefObj = new NChefCreate(Chef);
            HandHasReceived = 1;
            // Passing true uses the random quality roll and the Perfect rule for the first
            // creation.
            var food = chefObj.GetFinishFood(Singleton<CookConfigDataManager>.Instance.CookBookDataMap[CurrentHandType], true);
            //点击领取的时候判断有没有自动
            Singleton<CookRunDataManager>.Instance.StartAutoCreateFood(this);
            Singleton<CollectManager>.Instance.FinishCookFood(food);
            return new ZRow<CookDelicious, bool>(food, false);
        }

        if (que_AutoDelicious.Count > 0)
        {
            //点击领取的时候判断有没有自动
            Singleton<CookRunDataManager>.Instance.StartAutoCreateFood(this);

            // Takes one queued food and removes the saved entries with the same Menu, keeping
            // storage in step with the queue.
            deliciousFood = que_AutoDelicious.Dequeue();
            List<CookDelicious> tempList = GetAutoFoodList();
            for (int i = 0; i < tempList.Count; i++)
            {
                if (deliciousFood.Menu == tempList[i].Menu)
                {
                    tempList.RemoveAt(i);
                }
            }
            //移除后再保存
            SaveAutoFoodList(tempList);

            if (que_AutoDelicious.Count == 0)
            {
                // The cover counts as taken once the queue is empty.
                AutoHasReceived = 1;
            }
        }
        if (deliciousFood != null)
            Singleton<CollectManager>.Instance.FinishAutoCookFood(deliciousFood);

        // On the automatic path the food may be null when nothing was queued; true marks that
        // path.
        return new ZRow<CookDelicious, bool>(deliciousFood, true);
    }

    /// <summary>
    /// 优化后保存自动列表
    /// </summary>
    public List<CookDelicious> GetAutoFoodList()
    {
        // Entries are joined by '|' and each one is parsed by CookDelicious.Init; SaveAutoFoodList
        // writes them through CKCommon.ExchangeSaveInfo.
        List<CookDelicious> tempList = new List<CookDelicious>();
        string tempStr = LocalInfoLogic.m_pIns.GetString("AutoFoodList" + (int)StoveType, string.Empty);
        if (!string.IsNullOrEmpty(tempStr))
        {
            var tempArray = tempStr.Split('|');
            for (int i = 0; i < tempArray.Length; i++)
            {
                CookDelicious delicious = new CookDelicious();
                delicious.Init(tempArray[i]);
                tempList.Add(delicious);
            }
        }

        return tempList;
    }
    public void SaveAutoFoodList(List<CookDelicious> _ls)
    {
        //存储的食物
        string tempStr = string.Empty;
        for (int i = 0; i < _ls.Count; i++)
        {
            tempStr += CKCommon.ExchangeSaveInfo(_ls[i]) + "|";
        }
        // Drops the trailing separator; an empty list saves an empty string.
        tempStr = tempStr.TrimEnd('|');

        LocalInfoLogic.m_pIns.SetString("AutoFoodList" + (int)StoveType, tempStr);
    }

    /// <summary>
    /// 优化后查询离线自动食谱
    /// 不会改变列表内容
    /// </summary>
    /// <returns></returns>
    public Queue<CookDelicious> CheckAutoCook()
    {
        // The queue is rebuilt on every call; a busy or locked stove returns it empty.
        que_AutoDelicious.Clear();
        if (Creating || !Unlock) return que_AutoDelicious;

        var foodList = GetAutoFoodList();

        // Two or more saved foods are queued as they are, without working out the offline output
        // again.
        if (foodList.Count >= 2)
        {
            for (int i = 0; i < foodList.Count; i++)
            {
                que_AutoDelicious.Enqueue(foodList[i]);
            }

            return que_AutoDelicious;
        }

        var lastDate = AutoCookTime;
        if (lastDate != System.DateTime.MinValue)
        {
            List<CookDelicious> foodRows = new List<CookDelicious>();
            //求出上次制作时间与当前时间间隔
            System.TimeSpan outLineTime = System.TimeSpan.Zero;

            if (CurrentAutoType != CK_MenuType.None)
            {
                var cookBookRow = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[CurrentAutoType];

                var addTime = cookBookRow.Time * (Singleton<CookConfigDataManager>.Instance.CookPanDataMap[Singleton<CookRunDataManager>.Instance.CurKitchenwareLevel].Timer / 100f);

                // With an automatic menu set, offline time counts from the end of its pan-scaled
                // cook time. Start 10:00 with Time 30 and Timer 50 counts from 10:15, so at 11:15
                // it is 60 minutes.
                lastDate = lastDate.AddMinutes(addTime);
                if (Singleton<ServerTimeManager>.Instance.CurTime > lastDate)
                {
                    outLineTime = Singleton<ServerTimeManager>.Instance.CurTime - lastDate;
                }
                //时间未初始化时，离线时间无限
                if (ServerTimeManager.ServerTimeNotInitialize())
                {
                    // Before server time is set, the span runs 1000 years ahead, so offline time
                    // is in effect unlimited.
                    var yearsOff = Singleton<ServerTimeManager>.Instance.CurTime.AddYears(1000);
                    outLineTime = yearsOff - lastDate;
                }

                // Minutes are truncated to an int here, while the other branch passes fractional
                // minutes.
                foodRows = Singleton<CookConfigDataManager>.Instance.GetOutlineFoods((int)outLineTime.TotalMinutes);
            }
            else
            {
                if (Singleton<ServerTimeManager>.Instance.CurTime > lastDate)
                {
                    outLineTime = Singleton<ServerTimeManager>.Instance.CurTime - lastDate;
                }
                if (ServerTimeManager.ServerTimeNotInitialize())
                {
                    var yearsOff = Singleton<ServerTimeManager>.Instance.CurTime.AddYears(1000);
                    outLineTime = yearsOff - lastDate;
                }

                foodRows = Singleton<CookConfigDataManager>.Instance.GetOutlineFoods((float)outLineTime.TotalMinutes);
            }

            if (foodRows != null && foodRows.Count > 0)
            {
                // Enqueued in reverse order, while the saved list keeps the original order.
                for (int i = foodRows.Count - 1; i >= 0; --i)
                {
                    que_AutoDelicious.Enqueue(foodRows[i]);
                }
                //优化重复提示
                AutoHasReceived = 0;

                //在这里保存信息
                SaveAutoFoodList(foodRows);
            }
            else
            {
                // Nothing was produced offline, so there is nothing to collect.
                AutoHasReceived = 1;
            }
            //如果储存列表内只剩一个食物
            if(que_AutoDelicious.Count < 2 && foodList.Count > 0)
            {
                // With fewer than two queued foods and at least one saved, the first saved food is
                // appended and the queue is saved in its place.
                que_AutoDelicious.Enqueue(foodList[0]);
                SaveAutoFoodList(que_AutoDelicious.ToList());
            }
        }

        return que_AutoDelicious;
    }

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool Unlock
    {
        get
        {
            // Stove Two unlocks at cook level 5; every other stove is always unlocked.
            if (StoveType == CK_Stove.Two)
            {
                if (Singleton<CookRunDataManager>.Instance.CookLevel >= 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }

    public bool Idle
    {
        get { return !Creating; }
    }

    private CookChef chef;
    public CookChef Chef
    {
        get
        {
            // The chef is cached once found; it stays null while the stove is locked.
            if (chef == null)
            {
                if (!Unlock)
                {
                    return null;
                }

                // The first time stove Two has no saved chef: if stove One's saved chef value is
                // not 1, TuTu is used without saving; otherwise the first unlocked chef other than
                // TuTu, in the map's order, is chosen and saved.
                if (Unlock && StoveType == CK_Stove.Two && !LocalInfoLogic.m_pIns.HasKey("StoveChefType" + (int)StoveType))
                {
                    int stoveLv = LocalInfoLogic.m_pIns.GetInt("StoveChefType" + 1, 1);

                    if (stoveLv != 1)//图图
                    {
                        chef = Singleton<CookConfigDataManager>.Instance.CookChefDataMap[CK_ChefType.TuTu];
                    }
                    else
                    {
                        CookChef tempChef = null;
                        foreach (var item in Singleton<CookConfigDataManager>.Instance.CookChefDataMap)
                        {
                            if (item.Value.ChefType != CK_ChefType.TuTu && CKCommon.ChefIsUnlock(item.Value))
                            {
                                tempChef = item.Value;
                                LocalInfoLogic.m_pIns.SetInt("StoveChefType" + (int)StoveType, (int)tempChef.ChefType);
                                break;
                            }
                        }

                        // Stays null if no chef qualified.
                        chef = tempChef;
                    }
                }
                else
                {
                    // A missing saved chef defaults to TuTu.
                    var chefTypeNum = (CK_ChefType)LocalInfoLogic.m_pIns.GetInt("StoveChefType" + (int)StoveType, (int)CK_ChefType.TuTu);
                    chef = Singleton<CookConfigDataManager>.Instance.CookChefDataMap[chefTypeNum];
                }
                
            }
            return chef;
        }
        set
        {
            // Compares references, so storage is written only when a different object is assigned.
            if ((object)chef != (object)value)
            {
                chef = value;
                LocalInfoLogic.m_pIns.SetInt("StoveChefType" + (int)StoveType, (int)chef.ChefType);
            }
        }
    }

    private NFoodInfo curFoodInfo;
    public NFoodInfo CurFoodInfo
    {
        get
        {
            // Always asks CookRunDataManager for this stove's current food info.
            return Singleton<CookRunDataManager>.Instance.GetCreateFoodInfo(this);
        }
        set
        {
            curFoodInfo = value;
        }
    }
}

public class NStoveMgr
{
    private Dictionary<int, NCookStove> dic_stove;
    public Dictionary<int, NCookStove> dic_Stoves
    {
        get
        {
            // Builds both stoves once, keyed 1 and 2. Each stove keeps its own cached values and
            // queue, so callers reuse these instances.
            if (dic_stove == null)
            {
                dic_stove = new Dictionary<int, NCookStove>();
                dic_stove.Add(1, new NCookStove(CK_Stove.One));
                dic_stove.Add(2, new NCookStove(CK_Stove.Two));
            }
            return dic_stove;
        }
    }
}
