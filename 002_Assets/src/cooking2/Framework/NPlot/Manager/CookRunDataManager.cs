/*
 * Keeps cooking progress in LocalInfoLogic key-value storage: material counts and owned recipes,
 * cook level and experience, kitchenware level, daily counters and per-stove cooking records saved
 * as strings. Config comes from the instance given to InitConfigInfo, or from the
 * CookConfigDataManager singleton while none is given, and the current time comes from
 * ServerTimeManager. Material counts and owned recipes are read into dictionaries on first use,
 * and updates write both the dictionary and storage, so the two stay in step only while changes go
 * through these methods. A manual cook is recorded by StartCreateFood as an info string plus a
 * start time per stove. Speed-ups and instant completion move that saved start time earlier
 * instead of tracking elapsed time.
 */
using System;
using System.Collections.Generic;

// 烹饪的运行数据(经 LocalInfoLogic 保存)：食材数量、已获得/已做过的菜谱、厨艺等级与经验、厨具等级、
// 厨房点击加速的每日金币宝石计数、炉子的手动烹饪记录与自动烹饪起点
public class CookRunDataManager : ICookLocalData
{
    private CookRunDataManager()
    {
    }

    private ICookConfigData cookConfigData;
    /// <summary>
    /// Uses the CookConfigDataManager singleton until InitConfigInfo supplies another source;
    /// passing null there brings the singleton back.
    /// </summary>
    private ICookConfigData config { get { return cookConfigData ?? Singleton<CookConfigDataManager>.Instance; } }
    private static LocalInfoLogic local { get { return LocalInfoLogic.m_pIns; } }
    private static DateTime now { get { return Singleton<ServerTimeManager>.Instance.CurTime; } }
    /// <summary>
    /// Start times are saved as text in this format and read back with DateTime.Parse, so each
    /// write drops any fraction of a second.
    /// </summary>
    private const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

    public void InitConfigInfo(ICookConfigData _cookConfigData)
    {
        cookConfigData = _cookConfigData;
    }

    #region 每日点击奖励
    // 当天第一次进入厨房时调用(重置每日计数)
    public Action FirstLoginEvent;

    /// <summary>
    /// A getter with side effects: the first read on a new server day stores the date, fires
    /// FirstLoginEvent if it has handlers and returns true; every later read that day returns
    /// false, so read it once per check.
    /// </summary>
    public bool FirstLoginGame
    {
        get
        {
            string today = now.ToString("yyyy-MM-dd");
            if (local.GetString("CookLoginDay", string.Empty) == today) return false;
            local.SetString("CookLoginDay", today);
            if (FirstLoginEvent != null) FirstLoginEvent();
            return true;
        }
    }

    /// <summary>
    /// Plain counters that default to 0; nothing in this class resets them.
    /// </summary>
    public int GetCoinNumber { get { return local.GetInt("CookGetCoin"); } set { local.SetInt("CookGetCoin", value); } }
    public int GetGemNumber { get { return local.GetInt("CookGetGem"); } set { local.SetInt("CookGetGem", value); } }
    public int FullCoinNumber { get { return local.GetInt("CookFullCoin"); } set { local.SetInt("CookFullCoin", value); } }
    public int FullGemNumber { get { return local.GetInt("CookFullGem"); } set { local.SetInt("CookFullGem", value); } }

    // 厨艺到5级后第一次进厨房提示第2个厨具
    public bool FirstShowGetLevel5
    {
        // True only from cook level 5 on, until false is stored, because the stored flag defaults
        // to true.
        get { return CookLevel >= 5 && local.GetBool("FirstShowGetLevel5", true); }
        set { local.SetBool("FirstShowGetLevel5", value); }
    }
    #endregion

    #region 食材
    /// <summary>
    /// Lazy cache of material counts, filled once from storage for every CK_Material except None
    /// and then kept in step by UpdateMaterialNum.
    /// </summary>
    private Dictionary<CK_Material, int> matMap;
    public Dictionary<CK_Material, int> MatMap
    {
        get
        {
            if (matMap == null)
            {
                matMap = new Dictionary<CK_Material, int>();
                foreach (CK_Material mat in Enum.GetValues(typeof(CK_Material)))
                {
                    if (mat != CK_Material.None) matMap[mat] = local.GetInt("CookMat" + (int)mat);
                }
            }
            return matMap;
        }
    }

    /// <summary>
    /// Adds num (negative to consume) and clamps at 0, e.g. 3 held and -5 gives 0, then updates
    /// cache and storage and returns the new count; None is ignored and gives 0.
    /// </summary>
    public int UpdateMaterialNum(CK_Material type, int num)
    {
        if (type == CK_Material.None) return 0;
        int value = Math.Max(0, GetMaterialNum(type) + num);
        MatMap[type] = value;
        local.SetInt("CookMat" + (int)type, value);
        return value;
    }

    public int GetMaterialNum(CK_Material type)
    {
        int value;
        // A key not in the map, such as None, reads as 0.
        MatMap.TryGetValue(type, out value);
        return value;
    }

    // 补齐所缺食材需要的宝石(每份按食材购买价)；polish 为 true 时把缺的食材补上
    public int PolishMatrialNeed(CookBook type, CookChef chef, bool polish = false)
    {
        // needs[i] pairs with M1..M4 by position; e.g. needing 5 of a material with 2 held and Buy
        // 10 adds 3 × 10 = 30 gems, and with polish those 3 are added to stock.
        int[] needs = new NChefCreate(chef).GetFoodMaterialsNum(type);
        CK_Material[] mats = { type.M1, type.M2, type.M3, type.M4 };
        int gem = 0;
        for (int i = 0; i < mats.Length; i++)
        {
            int lack = needs[i] - GetMaterialNum(mats[i]);
            // Slots holding None are skipped, as are materials already held in full, so these
            // never touch CookMatDataMap.
            if (mats[i] == CK_Material.None || lack <= 0) continue;
            gem += lack * config.CookMatDataMap[mats[i]].Buy;
            if (polish) UpdateMaterialNum(mats[i], lack);
        }
        return gem;
    }
    #endregion

    #region 菜谱
    /// <summary>
    /// Lazy cache of owned recipes, built like the material cache: every CK_MenuType except None,
    /// read from storage once.
    /// </summary>
    private Dictionary<CK_MenuType, bool> foodMenuMap;
    public Dictionary<CK_MenuType, bool> FoodMenuMap
    {
        get
        {
            if (foodMenuMap == null)
            {
                foodMenuMap = new Dictionary<CK_MenuType, bool>();
                foreach (CK_MenuType menu in Enum.GetValues(typeof(CK_MenuType)))
                {
                    if (menu != CK_MenuType.None) foodMenuMap[menu] = local.GetBool("CookMenu" + (int)menu);
                }
            }
            return foodMenuMap;
        }
    }

    public bool HasMenu(CK_MenuType type)
    {
        bool has;
        // A recipe not in the map reads as not owned.
        FoodMenuMap.TryGetValue(type, out has);
        return has;
    }

    public void SetMenu(CK_MenuType type)
    {
        // Only ever sets true; nothing in this class removes a recipe once owned.
        FoodMenuMap[type] = true;
        local.SetBool("CookMenu" + (int)type, true);
    }

    public bool HasMenuCooked(CK_MenuType type)
    {
        // The cooked flags skip the cache and go straight to storage.
        return local.GetBool("CookMenuCooked" + (int)type);
    }

    public void SetMenuCooked(CK_MenuType type)
    {
        local.SetBool("CookMenuCooked" + (int)type, true);
    }
    #endregion

    #region 厨艺等级
    /// <summary>
    /// Starts at 1 when nothing is stored and changes only through the CookExp setter.
    /// </summary>
    public int CookLevel { get { return local.GetInt("CookLevel", 1); } }

    // 当前等级内的经验，满 NeedExp 升级(最高级后不再升级)
    public int CookExp
    {
        get { return local.GetInt("CookExp"); }
        set
        {
            int level = CookLevel;
            // Callers pass the new total (e.g. CookExp += gained), which is spent on the NeedExp
            // of each level in turn; e.g. level 1 with NeedExp 100 and value 250, then level 2
            // needing 120, ends at level 3 with 30 left, if more levels exist. Once level reaches
            // the count of CookLvDataMap, leftover experience is kept but converts no further.
            while (level < config.CookLvDataMap.Count && value >= config.CookLvDataMap[level].NeedExp)
            {
                value -= config.CookLvDataMap[level].NeedExp;
                level++;
            }
            local.SetInt("CookLevel", level);
            local.SetInt("CookExp", value);
        }
    }
    #endregion

    #region 厨具
    public int CurKitchenwareLevel { get { return local.GetInt("KitchenwareLevel", 1); } }

    public bool IsKwareMaxLv { get { return CurKitchenwareLevel >= config.CookPanDataMap.Count; } }

    public void UpgradeKwareLevel(int _level = 1)
    {
        // Clamped to the top level, e.g. level 4 plus 3 with 5 levels stores 5.
        local.SetInt("KitchenwareLevel", Math.Min(CurKitchenwareLevel + _level, config.CookPanDataMap.Count));
    }

    public void UpgradeKware2MaxLevel()
    {
        local.SetInt("KitchenwareLevel", config.CookPanDataMap.Count);
    }

    /// <summary>
    /// Data of the next level, or of the current one at the top, so the getters below keep
    /// returning the top pan's data there.
    /// </summary>
    private CookPan nextPan { get { return config.CookPanDataMap[IsKwareMaxLv ? CurKitchenwareLevel : CurKitchenwareLevel + 1]; } }

    public string GetNextKWareLevel()
    {
        return nextPan.PanName;
    }

    public float GetNextLevelDesTime()
    {
        return nextPan.Timer;
    }

    public ChipType GetChipType()
    {
        return nextPan.CurType;
    }

    public int GetPrice()
    {
        return nextPan.Num;
    }
    #endregion

    #region 炉子与烹饪
    private NCookStove curCookStove;
    public NCookStove CurCookStove
    {
        // On first read takes stove 1 from NStoveMgr and keeps that reference until another stove
        // is set.
        get { return curCookStove ?? (curCookStove = Singleton<NStoveMgr>.Instance.dic_Stoves[1]); }
        set { curCookStove = value; }
    }

    public CK_ChefType StoveChefType
    {
        // Reads None when the current stove has no chef; setting gives the stove the config chef
        // of that type.
        get { return CurCookStove.Chef != null ? CurCookStove.Chef.ChefType : CK_ChefType.None; }
        set { CurCookStove.Chef = config.CookChefDataMap[value]; }
    }

    // 开始手动烹饪：扣食材，记录 "开始时间|菜谱|炉子|厨师"
    public bool StartCreateFood(NFoodInfo foodInfo, CookDelicious _food, Action _callback)
    {
        // Checks materials first, so a false return leaves stock and records untouched; then
        // spends materials, saves the info string and start time under the stove number, marks the
        // stove's hand-cooked dish and the recipe as cooked, and runs the callback last.
        if (!new NChefCreate(foodInfo.ChefType).IsMaterialEnough(foodInfo.Menu.Menu)) return false;
        foodInfo.UseFoodMaterials();
        local.SetString("CreateFoodInfo" + foodInfo.Stove, foodInfo.ToString());
        local.SetString("CreateFoodTime" + foodInfo.Stove, foodInfo.CreateTime.ToString(TIME_FORMAT));
        Singleton<NStoveMgr>.Instance.dic_Stoves[foodInfo.Stove].CurrentHandType = foodInfo.Menu.Menu;
        SetMenuCooked(foodInfo.Menu.Menu);
        if (_callback != null) _callback();
        return true;
    }

    public NFoodInfo GetCreateFoodInfo(NCookStove _stove)
    {
        string info = local.GetString("CreateFoodInfo" + (int)_stove.StoveType, string.Empty);
        // Null when this stove has no saved record; otherwise the '|'-separated string saved by
        // StartCreateFood is split back into its fields.
        return string.IsNullOrEmpty(info) ? null : new NFoodInfo(info.Split('|'));
    }

    // 烹饪的计时起点(点击加速会把起点提前)
    public ZRow<int, DateTime> GetCreateFoodTime(int stoveType)
    {
        string time = local.GetString("CreateFoodTime" + stoveType, string.Empty);
        // Null when no start time is saved; otherwise the stove number paired with the parsed
        // time.
        return string.IsNullOrEmpty(time) ? null : new ZRow<int, DateTime>(stoveType, DateTime.Parse(time));
    }

    // 当前炉子的烹饪加快 second 秒
    public void CookTimeAddOneSecond(int second)
    {
        ZRow<int, DateTime> time = GetCreateFoodTime((int)CurCookStove.StoveType);
        if (time == null) return;
        // Moving the start earlier makes the dish look further along; e.g. a start of 12:00:00
        // with second 5 becomes 11:59:55. No record on the current stove means no change.
        local.SetString("CreateFoodTime" + time.K, time.V.AddSeconds(-second).ToString(TIME_FORMAT));
    }

    // 立即完成：把计时起点移到刚好完成
    public void CompleteImmediately(NFoodInfo type)
    {
        if (type == null) return;
        // Sets the start to now minus the cook time, which this line treats as minutes; e.g. 30
        // minutes at 12:00:00 stores 11:30:00, so the dish reads as just done.
        local.SetString("CreateFoodTime" + type.Stove, now.AddMinutes(-type.GetUseTime()).ToString(TIME_FORMAT));
    }

    // 炉子空闲起开始自动烹饪(离线收益从此刻算起)
    public void StartAutoCreateFood(NCookStove stove)
    {
        // None as the menu records an auto cook with no manual dish before it.
        StartAutoCreateFood(CK_MenuType.None, stove);
    }

    // 手动烹饪 menu 时调用：自动烹饪从这道菜做完后算起
    public void StartAutoCreateFood(CK_MenuType menu, NCookStove stove)
    {
        // A null stove means the current one; a stove without a chef records nothing and keeps its
        // old auto type.
        stove = stove ?? CurCookStove;
        if (stove.Chef == null) return;
        stove.CurrentAutoType = menu;
        // Saved as NFoodInfo's auto-cook string built with the current time, keyed by stove
        // number.
        local.SetString("AutoCookTime" + (int)stove.StoveType, new NFoodInfo(menu, stove.Chef.ChefType, now).AutoCookToString());
    }
    #endregion
}
