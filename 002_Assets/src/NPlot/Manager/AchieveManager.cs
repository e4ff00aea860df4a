/*
 * Keeps one AchieveItem for each distinct (AchieveType, Target2) pair in the staged config, and
 * exposes the current stage's items keyed by target type. Init must run first: it reads the saved
 * stage, collects the pairs, loads each item and builds the stage view with refresh. The Update
 * calls find the item by its pair and raise OnAchieveAcross when the item first reaches its
 * target. ReceiveRewards marks an item Complete. Raising CurStage saves the stage, moves completed
 * items on to their next row through ChangeStep, notifies listeners and rebuilds the view.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 成就管理器
/// </summary>
public class AchieveManager
{
    #region 成就行为事件
    /// <summary>
    /// Called with the current stage and the item when an Update call reports that the item has
    /// just reached its target.
    /// </summary>
    public Action<int ,AchieveItem> OnAchieveAcross;

    /// <summary>
    /// Called from the CurStage setter after the stage has risen, before the view is rebuilt.
    /// </summary>
    public Action<int> OnStageChanged;

    public Action<AchieveItem> OnAcceptReward;

    #endregion

    /// <summary>
    /// Private, so outside code cannot create an instance with new.
    /// </summary>
    private AchieveManager()
    {
    }
    //使用 类型
    private Dictionary<KeyValuePair<AchieveType, int>, AchieveItem> _dic_Achieveitems;

    /// <summary>
    /// 成就列表
    /// </summary>
    private Dictionary<KeyValuePair<AchieveType, int>, AchieveItem> dic_Achieveitems
    {
        // Created lazily; it holds the live item for each (type, Target2) pair across all stages.
        get
        {
            if (_dic_Achieveitems == null)
            {
                _dic_Achieveitems = new Dictionary<KeyValuePair<AchieveType, int>, AchieveItem>();
            }
            return _dic_Achieveitems;
        }
    }

    /// <summary>
    /// Distinct pairs in the order first met while Init scans the stages.
    /// </summary>
    private List<KeyValuePair<AchieveType, int>> _ls_types;
    private List<KeyValuePair<AchieveType, int>> ls_types
    {
        get
        {
            if(_ls_types == null)
            {
                _ls_types = new List<KeyValuePair<AchieveType, int>>();
            }
            return _ls_types;
        }
    }

    /// <summary>
    /// The current stage's view: one item per target type, shared with dic_Achieveitems.
    /// </summary>
    protected Dictionary<AchieveTargetType, AchieveItem> _dic_ItemsByTaget;
    /// <summary>
    /// 成就列表
    /// </summary>
    public Dictionary<AchieveTargetType, AchieveItem> dic_ItemsByTaget
    {
        get
        {
            if (_dic_ItemsByTaget == null)
            {
                _dic_ItemsByTaget = new Dictionary<AchieveTargetType, AchieveItem>();
            }
            return _dic_ItemsByTaget;
        }
    }

    /// <summary>
    /// Read from storage by Init and written back only by the CurStage setter.
    /// </summary>
    int curStage;
    /// <summary>
    /// 成就当前阶段
    /// </summary>
    public int CurStage
    {
        get { return curStage; }
        set
        {
            // The stage only moves forward, and no further than the number of stage entries. With
            // stage 2 of 5, setting 3 works, while setting 2 or 6 is silently ignored.
            if(value > curStage && value <= Singleton<CookConfigDataManager>.Instance.AchieveStageMap.Count)
            {
                curStage = value;
                LocalInfoLogic.m_pIns.SetInt("CurStage", curStage);
                // This walks the old stage's view, so items finished in that stage move on.
                // ChangeStep replaces entries in dic_Achieveitems, not in this dictionary, so the
                // enumeration is not disturbed.
                foreach (AchieveItem item in dic_ItemsByTaget.Values)
                {
                    ChangeStep(item);
                }

                if (OnStageChanged != null)
                {
                    OnStageChanged(curStage);
                }

                // Runs last so the new view picks up the items that ChangeStep replaced.
                refresh(curStage);
            }
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(ICookConfigData _cookConfigData)
    {
        // Must be set before refresh or ChangeStep run, because both read it.
        cookConfigData = _cookConfigData;
        //获取存储
        curStage = LocalInfoLogic.m_pIns.GetInt("CurStage", 1);
        foreach (var itemList in cookConfigData.AchieveDataMapByStage.Values)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                KeyValuePair<AchieveType, int> kv = new KeyValuePair<AchieveType, int>(itemList[i].AchievementType, itemList[i].Target2);
                if (!ls_types.Contains(kv))
                {
                    ls_types.Add(kv);
                }
            }
        }

        for (int i = 0; i < ls_types.Count; i++)
        {
            var kv = ls_types[i];
            AchieveItem item = AchieveItem.Load(cookConfigData, kv.Key, kv.Value);
            // Dictionary.Add throws on a duplicate key, so Init is meant to run once.
            dic_Achieveitems.Add(kv, item);
        }


        //刷新列表
        refresh(curStage);
    }

    protected ICookConfigData cookConfigData;
    /// <summary>
    /// 数据刷新
    /// </summary>
    void refresh(int _stage)
    {
        // The stage must exist in the config map.
        List<Achievement> tItems = cookConfigData.AchieveDataMapByStage[_stage];
        dic_ItemsByTaget.Clear();
        for (int i = 0; i < tItems.Count; i++)
        {
            // The first row for a target type wins; later rows in the same stage with that target
            // type are ignored.
            if (!dic_ItemsByTaget.ContainsKey(tItems[i].TargetType))
            {
                // The view holds the same objects as dic_Achieveitems, so progress made through
                // either one shows in both.
                dic_ItemsByTaget.Add(tItems[i].TargetType, dic_Achieveitems[new KeyValuePair<AchieveType, int>(tItems[i].AchievementType, tItems[i].Target2)]);
            }
        }
    }

    /// <summary>
    /// 根据Type
    /// </summary>
    /// <param name="_type"></param>
    public void Update(AchieveType _type, int _target2Param, int _val)
    {
        KeyValuePair<AchieveType, int> kv = new KeyValuePair<AchieveType, int>(_type, _target2Param);
        // The pair must have been loaded by Init; an unknown pair makes the Dictionary indexer
        // throw KeyNotFoundException.
        AchieveItem item = dic_Achieveitems[kv];
        bool _isarrived = item.Update(_val);
        if (_isarrived && OnAchieveAcross != null)
        {
            OnAchieveAcross(CurStage, item);
        }
    }

    /// <summary>
    /// The two-value form for achievements that track Current2; the caller decides arrival.
    /// </summary>
    public void Update(AchieveType _type, int _target2Param, int _v1, int _v2, bool _b)
    {
        KeyValuePair<AchieveType, int> kv = new KeyValuePair<AchieveType, int>(_type, _target2Param);
        AchieveItem item = dic_Achieveitems[kv];
        bool _isarrived = item.Update(_v1, _v2, _b);
        if (_isarrived && OnAchieveAcross != null)
        {
            OnAchieveAcross(CurStage, item);
        }

    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="_type"></param>
    public void ReceiveRewards(AchieveType _type, int _target2Param, Action<ChipType> _callBack)
    {

        AchieveItem item = dic_Achieveitems[new KeyValuePair<AchieveType, int>(_type, _target2Param)];
        // A reward that has already been claimed is ignored.
        if (item.Complete)
            return;

        Achievement itemRow = item.GetAchievement();
        var popMgr = PopPackageLogic.m_pIns;
        List<ZRow<ChipType, int>> rewardList = new List<ZRow<ChipType, int>>();
        rewardList.Add(new ZRow<ChipType, int>(itemRow.Reward1Type, itemRow.Reward1Num));
        // The reward is granted and the callback runs only when the popup invokes its callback,
        // but the item is marked Complete and saved at once, without waiting for it.
        popMgr.OpenAchieveReceiveItems(rewardList, () =>
        {
            GameRunningData.m_pIns.AcceptReward(itemRow.Reward1Type, itemRow.Reward1Num);
            _callBack(itemRow.Reward1Type);

        });

        item.Complete = true;
        item.Save();

        // Reports the finished row's stage and target type to the collection manager.
        Singleton<CollectManager>.Instance.AchSingleComplete(itemRow.Stage, itemRow.TargetType);
    }

    /// <summary>
    /// 切换阶段
    /// </summary>
    public void ChangeStep(AchieveItem _item)
    {
        // Only claimed items move on to their next row.
        if (!_item.Complete)
            return;

        // Types tracked under several Target2 values are not advanced here.
        if (GetTarget2sByType(_item.m_Type).Count > 1)
            return;

        // The loop finds the position of the row with the item's stage, and the next position is
        // taken. For rows at stages 1, 2 and 3 with the item at stage 2, index becomes 2, which is
        // the stage 3 row. If the item is on the last row, nothing changes.
        List<Achievement> tItems = cookConfigData.AchieveDataMap[_item.m_Type];
        int index = 0;
        for (int i = 0; i < tItems.Count; i++)
        {
            if (_item.GetAchievement().Stage == tItems[i].Stage)
            {
                index = i;
                break;
            }
        }
        index++;
        if (index <= tItems.Count - 1)
        {
            KeyValuePair<AchieveType, int> kv = new KeyValuePair<AchieveType, int>(_item.m_Type, _item.GetAchievement().Target2);

            // Replaces the item with a fresh one, which starts from the new row's Default.
            dic_Achieveitems[kv] = new AchieveItem( tItems[index]);
            if(checkTypeAutoUpdate(_item.m_Type))
            {
                // The fresh item has not saved yet, and the slot is shared, so Load returns the
                // old item's saved progress, which is carried over.
                AchieveItem tempItem = AchieveItem.Load(cookConfigData, _item.m_Type, _item.GetAchievement().Target2);
                dic_Achieveitems[kv].Current = tempItem.Current;
                dic_Achieveitems[kv].Current2 = tempItem.Current2;
            }
            // Check applies the carried progress, may mark the item Arrived, and saves it over the
            // old item's slot.
            dic_Achieveitems[kv].Check();
        }
    }

    /// <summary>
    /// The listed types restart their progress with each new row; every other type keeps it.
    /// </summary>
    bool checkTypeAutoUpdate(AchieveType _type)
    {
        if (_type == AchieveType.Achieve_Pk_Step ||
            _type == AchieveType.Achieve_Once_Correct ||
            _type == AchieveType.Achieve_Rank_Socre_Single ||
            _type == AchieveType.Achieve_Role_Level_Num ||
            _type == AchieveType.Achieve_Upgrade_Prop)
            return false;

        return true;
    }

    /// <summary>
    /// 根据成就目标类型获取当前成就
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public AchieveItem GetItemByTargetType(AchieveTargetType _type)
    {
        // Returns null when the current stage has no row for that target type.
        if (dic_ItemsByTaget.ContainsKey(_type))
        {
            return dic_ItemsByTaget[_type];
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// Works for any stage. If the shared item belongs to another stage, it returns a new preview
    /// item with the shared item's Current. The preview is neither stored nor saved.
    /// </summary>
    public AchieveItem GetItemByTargetType(AchieveTargetType _type, int _level)
    {
        List<Achievement> tItems = cookConfigData.AchieveDataMapByStage[_level];
        AchieveItem resultItem = null;
        for (int i = 0; i < tItems.Count; i++)
        {
            if (tItems[i].TargetType == _type)
            {
                AchieveItem tItem = GetItemByType(tItems[i].AchievementType, tItems[i].Target2);
                if (tItem.GetAchievement().Stage != _level)
                {
                    //未开启阶段
                    resultItem = new AchieveItem(tItems[i]);
                    resultItem.Current = tItem.Current;
                }
                else
                {
                    //已开启阶段，与dic内容相同
                    resultItem = tItem;
                }
               
                break;
            }
        
        }

        // Null when that stage has no row with the given target type.
        return resultItem;
    }

    /// <summary>
    /// 得到成就
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public AchieveItem GetItemByType(AchieveType _type, int _target2Param)
    {
        KeyValuePair<AchieveType, int> kv = new KeyValuePair<AchieveType, int>(_type, _target2Param);
        if (dic_Achieveitems.ContainsKey(kv))
        {
            return dic_Achieveitems[kv];
        }
        else
        {
            return null;
        }
    }

    Dictionary<AchieveType, List<int>> _lsTypes;
    /// <summary>
    /// Built from ls_types on first access and then cached, so it must first be read after Init has
    /// filled ls_types.
    /// </summary>
    private Dictionary<AchieveType, List<int>> lsTypes
    {
        get
        {
            if(_lsTypes == null)
            {
                _lsTypes = new Dictionary<AchieveType, List<int>>();
                for (int i = 0; i < ls_types.Count; i++)
                {
                    if(!_lsTypes.ContainsKey(ls_types[i].Key))
                    {
                        _lsTypes.Add(ls_types[i].Key, new List<int> { ls_types[i].Value });
                    }
                    else
                    {
                        _lsTypes[ls_types[i].Key].Add(ls_types[i].Value);
                    }

                }
            }

            return _lsTypes;
        }
    }
    /// <summary>
    /// 根据成就类型获取成就目标列表
    /// </summary>
    /// <param name="_achieveType"></param>
    /// <returns></returns>
    public IList<int> GetTarget2sByType(AchieveType _achieveType)
    {
        if(lsTypes.ContainsKey(_achieveType))
        {
            return lsTypes[_achieveType];
        }

        // An unknown type gives an empty list, so ChangeStep's Count > 1 check does not stop it.
        return new List<int>();
    }
}
