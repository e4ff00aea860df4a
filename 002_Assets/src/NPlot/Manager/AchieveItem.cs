/*
 * Tracks the progress of one configured achievement row, identified by m_ID, and saves it as JSON
 * in local storage. The Update methods raise Current and set Arrived when the target is reached,
 * and they return true only on that change. AchieveManager sets Complete when the reward is
 * claimed. Load reads the saved JSON back; when nothing is saved, it builds a fresh item from the
 * first config row of that type whose Target2 matches. The storage key holds only the type and
 * Target2, so a later row of the same type and Target2 overwrites the earlier row's save.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class AchieveItem
{
    /// <summary>
    /// 成就类型
    /// </summary>
    public AchieveType m_Type;

    /// <summary>
    /// 当前值
    /// </summary>
    private int current;

    /// <summary>
    /// Secondary progress value, where -1 means it is not tracked; Check counts it only when it is
    /// not -1.
    /// </summary>
    public int Current2;

    /// <summary>
    /// Copied from the row's Target1 at construction; Update(int) and Check compare Current against
    /// it.
    /// </summary>
    public int Target;
    /// <summary>
    /// 是否完成
    /// </summary>
    public bool Complete; 
    /// <summary>
    /// 达到值
    /// </summary>
	private bool arrived;

    /// <summary>
    /// id
    /// </summary>
    public int m_ID; 

    /// <summary>
    /// Needed by LitJson, which Load uses to rebuild an item from saved JSON.
    /// </summary>
    public AchieveItem()
	{
	}

    /// <summary>
    /// 成就初始化
    /// </summary>
    /// <param name="_item"></param>
    public AchieveItem(Achievement _item)
    {
        m_ID = _item.ID;
        m_Type = _item.AchievementType;
        Target = _item.Target1;
        Current2 = -1;
        // A freshly built item has Current 0, so it takes the row's Default whenever Default is 0
        // or more.
        if(Current == 0 && GetAchievement().Default >= 0)
        {
            Current = GetAchievement().Default;
        }
    }

    public int Current
    {
        get { return current; }
        set { current = value; }
    }

    /// <summary>
    /// 是否达到
    /// </summary>
    public bool Arrived
    {
        get { return arrived; }
        set { arrived = value; }
    }

	public Achievement GetAchievement ()
	{
		return Singleton<CookConfigDataManager>.Instance.AchieveDataMapByID[m_ID];
	}

	/// <summary>
	/// Progress only moves up: with Current 3, a call with 2 returns false and saves nothing; a
	/// call with 5 against Target 5 saves, sets Arrived and returns true. Later calls return false
	/// because Arrived is already set.
	/// </summary>
	public bool Update(int _val)
    {
        if (_val <= Current)
        {
            return false;
        }
        Current = _val;
        // The raised value is saved even when the item has already arrived.
        Save();
        if(Arrived)
        {
            return false;
        }
        if (Current >= Target && !Complete)
        {
             Arrived = true;
             Save();
             return true;
         }
         return false;
    }

    /// <summary>
    /// Unlike Update(int), this overwrites both values even when they are lower, and the caller's
    /// flag, not Target, decides arrival; once the item has arrived, nothing changes.
    /// </summary>
    public bool Update(int _v1, int _v2, bool _arrive)
    {
        if (Arrived) return false;

        Current = _v1;
        Current2 = _v2;
        Save();
        if (_arrive && !Complete)
        {
            Arrived = true;
            Save();
            return true;
        }
        return false;
    }
    /// <summary>
    /// 自摸
    /// </summary>
    public void Check()
    {
        if (Complete) return;
        if (!Arrived && Current >= Target)
        {
            Arrived = true;
        }

        // When Current2 is tracked and reaches the row's Target2, one more step is counted:
        // Current 2, Target 3, Current2 5, Target2 4 gives Current 3 and Arrived.
        if (Current2 != -1 && Current2 >= GetAchievement().Target2)
        {
            Current ++;
            if(Current >= Target)
            {
                Arrived = true;
            }
           
        }

        //强制触发保存
        Save();
    }

    /// <summary>
    /// 存储信息
    /// {
    /// "Current",0,
    /// "Arrived",0
    /// }
    /// </summary>
    public void Save()
    {
        // LitJson writes the public fields and properties, so the private current and arrived
        // values reach the JSON through Current and Arrived.
        string _data = LitJson.JsonMapper.ToJson(this);
        
        // The key uses type and Target2 but not m_ID, so each later row of a type writes to the
        // same slot.
        LocalInfoLogic.m_pIns.SetString("AchieveMent_" + (int)m_Type + "_" + GetAchievement().Target2.ToString (), _data);
    }

    /// <summary>
    /// 加载成就存储数据
    /// </summary>
    /// <param name="_cookConfigData"></param>
    public static AchieveItem Load(ICookConfigData _cookConfigData, AchieveType _type, int _target2Param)
    {
        // Uses the same key format as Save.
        string _str = LocalInfoLogic.m_pIns.GetString("AchieveMent_" + (int)_type + "_" + _target2Param.ToString(), null);
        AchieveItem _item;
        if (string.IsNullOrEmpty(_str))
        {
            // The first row in the type's list with a matching Target2 is used.
            List<Achievement> tItems = _cookConfigData.AchieveDataMap[_type];
            int index = 0;
            for (; index < tItems.Count;index++)
            {
                if(tItems[index].Target2 == _target2Param)
                {
                    break;
                }
            }
            _item = new AchieveItem(tItems[index]);//成就初始化
        }
        else
        {
            // Restores every saved value, m_ID included, so GetAchievement points at the row that
            // was saved.
            _item = LitJson.JsonMapper.ToObject<AchieveItem>(_str);
        }
        return _item;
    }
}
