/*
 * Builds the cooking game's static tables from CSV resources and serves them as dictionaries,
 * along with a few queries over them. Each property loads its CSV through CSVTools.LoadAndAnalyse
 * on first read and keeps the dictionary in its backing field, so every later read returns that
 * same instance and any edit to it lasts as long as this object. The query methods read through
 * the properties rather than the fields, which makes them load tables on demand. The
 * offline-reward path links several of them: GetOutlineFoods picks a CookAuto row by elapsed
 * minutes, getFoodsByAutoData draws menus by rank through GetAddtionFoodLs_ByLevel, which checks
 * CookDeliciousDataMap, and the current stove's chef turns each drawn menu into a finished food.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using LitJson;
using UnityEngine;
using System.Linq;

public class CookConfigData:ICookConfigData
{
    /// <summary>
    /// Achievement rows grouped by type. This field and the next two are three views over the same
    /// Achievement CSV, and each view loads that file on its own.
    /// </summary>
    private Dictionary<AchieveType,List<Achievement>> achieveDataMap;
    private Dictionary<int, Achievement> achieveDataMapByID;
    private Dictionary<int, List<Achievement>> achieveDataMapByStage;
    private Dictionary<int, AchieveStage> achieveStageMap;

    private Dictionary<CK_MenuType, CookBook> cookBookDataMap;
    private Dictionary<int, CookTips> cookTips;
    private Dictionary<int, CookTouch> cookTouchDataMap;
    private Dictionary<CK_Material, CookMaterial> cookMatDataMap;
    private Dictionary<CK_ChefType, CookChef> cookChefDataMap;
    private Dictionary<int, CookLevel> cookLvDataMap;
    private Dictionary<int, CookAuto> cookAutoDataMap;
    private Dictionary<int, CookShopItem> cookShopItemMap;
    private Dictionary<int, CookPan> cookPanDataMap;
    /// <summary>
    /// Each menu maps to all of its CookDelicious rows in CSV order. GetAddtionFoodLs_ByLevel tests
    /// the row at index 0.
    /// </summary>
    private Dictionary<CK_MenuType, List<CookDelicious>> cookDeliciousDataMap;
    private Dictionary<CK_FoodType, CookFoodType> cookFoodTypeDataMap;
    private Dictionary<CK_BookLevel, CookExpedite> cookExpediteDataMap;
    /// <summary>
    /// Built from the same Cook_Pan CSV and keyed the same way as cookPanDataMap, but filled on its
    /// own, so it is a separate dictionary instance.
    /// </summary>
    private Dictionary<int, CookPan> cookPanMap;
    private Dictionary<CK_Effect, FoodEffectLimit> foodEffectLimitMap;

    #region 成就数据
    public Dictionary<AchieveType, List<Achievement>> AchieveDataMap
    {
        get {
            // A null field means the table is not loaded yet. The first get fills it, and later
            // gets return the cached map without reading the CSV again.
            if (achieveDataMap == null)
            {
                achieveDataMap = new Dictionary<AchieveType, List<Achievement>>();
                IList<Achievement> maps = CSVTools.LoadAndAnalyse<Achievement>("CSV/Achievement");
                for (int i = 0; i < maps.Count; i++)
                {
                    var tempPollData = maps[i];
                    // The first row of a type starts a new list. Later rows of that type are
                    // appended in CSV order, except a row the list already contains, which is
                    // skipped.
                    if (!achieveDataMap.ContainsKey(tempPollData.AchievementType))
                    {
                        List<Achievement> _tempAchievement;
                        List<Achievement> tempLs = new List<Achievement>() {tempPollData};
                        _tempAchievement = tempLs;
                        achieveDataMap.Add(tempPollData.AchievementType, _tempAchievement);
                    }
                    else
                    {
                        if (!achieveDataMap[tempPollData.AchievementType].Contains(tempPollData))
                        {
                            achieveDataMap[tempPollData.AchievementType].Add(tempPollData);
                        }
                    }
                }
            }
            return achieveDataMap;
        }
    }

    public Dictionary<int, Achievement> AchieveDataMapByID
    {
        get
        {
            if (achieveDataMapByID == null)
            {
                achieveDataMapByID = new Dictionary<int, Achievement>();
                // Reads the Achievement CSV again instead of reusing the rows behind
                // AchieveDataMap. When an ID repeats, the first row is kept and later ones are
                // ignored.
                IList<Achievement> maps = CSVTools.LoadAndAnalyse<Achievement>("CSV/Achievement");
                for (int i = 0; i < maps.Count; i++)
                {
                    if (!achieveDataMapByID.ContainsKey(maps[i].ID))
                    {
                        achieveDataMapByID.Add(maps[i].ID, maps[i]);
                    }
                }
            }
            return achieveDataMapByID;
        }
    }

    public Dictionary<int, List<Achievement>> AchieveDataMapByStage
    {
        get
        {
            if (achieveDataMapByStage == null)
            {
                achieveDataMapByStage = new Dictionary<int, List<Achievement>>();
                IList<Achievement> maps = CSVTools.LoadAndAnalyse<Achievement>("CSV/Achievement");
                for (int i = 0; i < maps.Count; i++)
                {
                    var tempPollData = maps[i];
                    // Same grouping as AchieveDataMap, but keyed by Stage, so one achievement can
                    // appear both here and under its type.
                    if (!achieveDataMapByStage.ContainsKey(tempPollData.Stage))
                    {
                        List<Achievement> _tempAchievement;
                        List<Achievement> tempLs = new List<Achievement>() { tempPollData };
                        _tempAchievement = tempLs;
                        achieveDataMapByStage.Add(tempPollData.Stage, _tempAchievement);
                    }
                    else
                    {
                        if (!achieveDataMapByStage[tempPollData.Stage].Contains(tempPollData))
                        {
                            achieveDataMapByStage[tempPollData.Stage].Add(tempPollData);
                        }
                    }
                }
            }
            return achieveDataMapByStage;
        }
    }

    public Dictionary<int, AchieveStage> AchieveStageMap
    {
        get
        {
            if (achieveStageMap == null)
            {
                achieveStageMap = new Dictionary<int, AchieveStage>();
                IList<AchieveStage> maps = CSVTools.LoadAndAnalyse<AchieveStage>("CSV/AchieveStage");
                for (int i = 0; i < maps.Count; i++)
                {
                    var tempPollData = maps[i];
                    // Keyed by Level. A later row whose Level is already present is ignored, so
                    // the first row for each level wins.
                    if (!achieveStageMap.ContainsKey(tempPollData.Level))
                    {
                        achieveStageMap.Add(tempPollData.Level, maps[i]);
                    }
                }
            }
            return achieveStageMap;
        }
    }

    public Dictionary<int, CookTouch> CookTouchMap
    {
        get
        {
            if (cookTouchDataMap == null)
            {
                cookTouchDataMap = new Dictionary<int, CookTouch>();
                IList<CookTouch> maps = CSVTools.LoadAndAnalyse<CookTouch>("CSV/Cook_Touch");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so Cook_Touch
                    // must hold unique IDs. The same holds for every map below that is filled with
                    // a plain Add.
                    cookTouchDataMap.Add(maps[i].ID, maps[i]);
                }
            }
            return cookTouchDataMap;
        }
    }
    #endregion

	#region 菜单相关
	public Dictionary<CK_MenuType, CookBook> CookBookDataMap
    {
        get {
            if (cookBookDataMap == null)
            {
                cookBookDataMap = new Dictionary<CK_MenuType, CookBook>();
                IList<CookBook> maps = CSVTools.LoadAndAnalyse<CookBook>("CSV/Cook_Book");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by Menu, so each menu type has exactly one CookBook. The filters below
                    // scan this map.
                    cookBookDataMap.Add(maps[i].Menu, maps[i]);
                }
            }
            return cookBookDataMap;
        }
    }


    /// <summary>
    /// Scans every book and returns a new list on each call. The list is empty when nothing
    /// matches, and its order follows dictionary enumeration.
    /// </summary>
    public List<CookBook> GetLsByFoodType(CK_FoodType foodType)
    {
        List<CookBook> temp = new List<CookBook>();
        foreach (var variable in CookBookDataMap)
        {
            if (variable.Value.FoodType == foodType)
            {
                temp.Add(variable.Value);
            }
        }
        return temp;
    }

    /// <summary>
    /// Same scan as GetLsByFoodType, but it matches Rank. The offline-reward path picks random
    /// entries from this result after it is filtered below.
    /// </summary>
    public List<CookBook> GetLsByFoodLevel(CK_BookLevel level)
    {
        List<CookBook> temp = new List<CookBook>();
        foreach (var variable in CookBookDataMap)
        {
            if (variable.Value.Rank == level)
            {
                temp.Add(variable.Value);
            }
        }
        return temp;
    }

    /// <summary>
    /// Starts from the books of one rank and drops those whose first CookDelicious row reports
    /// IsSingleUse. The loop walks backward, so each RemoveAt only shifts entries already visited
    /// and the remaining indexes stay valid.
    /// </summary>
    public List<CookBook> GetAddtionFoodLs_ByLevel(CK_BookLevel level)
    {
        List<CookBook> temp = GetLsByFoodLevel(level);
        //往前移除
        for (int i = temp.Count-1; i > 0; i--)
        {
            // Each checked book's Menu needs a CookDeliciousDataMap entry with at least one row,
            // otherwise the key lookup or the [0] index throws.
            var cdLs = CookDeliciousDataMap[temp[i].Menu];
            if (cdLs[0].IsSingleUse())
            {
                temp.RemoveAt(i);
            }
        }
        return temp;
    }

    #endregion

    #region 烹饪台数据
    public Dictionary<CK_Material, CookMaterial> CookMatDataMap
    {
        get
        {
            if (cookMatDataMap == null)
            {
                cookMatDataMap = new Dictionary<CK_Material, CookMaterial>();
                IList<CookMaterial> maps = CSVTools.LoadAndAnalyse<CookMaterial>("CSV/Cook_Material");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by the row's Name column, which is a CK_Material value, so material
                    // names must not repeat.
                    cookMatDataMap.Add(maps[i].Name, maps[i]);
                }
            }
            return cookMatDataMap;
        }
    }

    /// <summary>
    /// Copies the cached values into a fresh list on each call, so adding or removing items here
    /// does not change CookMatDataMap.
    /// </summary>
    public List<CookMaterial> GetAllCookMats()
    {
        List<CookMaterial> tempLs = new List<CookMaterial>();
        foreach (var variable in CookMatDataMap)
        {
            tempLs.Add(variable.Value);
        }
        return tempLs;
    }

    
    public Dictionary<CK_ChefType, CookChef> CookChefDataMap
    {
        get
        {
            if (cookChefDataMap == null)
            {
                cookChefDataMap = new Dictionary<CK_ChefType, CookChef>();
                IList<CookChef> maps = CSVTools.LoadAndAnalyse<CookChef>("CSV/Cook_Chef");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by ChefType. The offline-reward path builds its chef from a
                    // CK_ChefType as well.
                    cookChefDataMap.Add(maps[i].ChefType, maps[i]);
                }
            }
            return cookChefDataMap;
        }
    }

    public Dictionary<int, CookLevel> CookLvDataMap
    {
        get
        {
            if (cookLvDataMap == null)
            {
                cookLvDataMap = new Dictionary<int, CookLevel>();
                IList<CookLevel> maps = CSVTools.LoadAndAnalyse<CookLevel>("CSV/Cook_Level");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by Level, so the level numbers in Cook_Level must be unique.
                    cookLvDataMap.Add(maps[i].Level, maps[i]);
                }
            }
            return cookLvDataMap;
        }
    }

    public Dictionary<int, CookAuto> CookAutoDataMap
    {
        get
        {
            if (cookAutoDataMap == null)
            {
                cookAutoDataMap = new Dictionary<int, CookAuto>();
                IList<CookAuto> maps = CSVTools.LoadAndAnalyse<CookAuto>("CSV/Cook_Auto");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by ID. GetOutlineFoods expects these IDs to run from 1 to Count with
                    // no gaps.
                    cookAutoDataMap.Add(maps[i].ID, maps[i]);
                }
            }
            return cookAutoDataMap;
        }
    }
    public Dictionary<int, CookShopItem> CookShopItemMap
    {
        get {
            if (cookShopItemMap == null)
            {
                cookShopItemMap = new Dictionary<int, CookShopItem>();
                IList<CookShopItem> lstMap = CSVTools.LoadAndAnalyse<CookShopItem>("CSV/Cook_ShopItem");
                for (int i = 0; i < lstMap.Count; i++)
                {
                    // Keyed by the Index column rather than an ID.
                    cookShopItemMap.Add(lstMap[i].Index, lstMap[i]);
                }
            }
            return cookShopItemMap;
        }
    }
    public Dictionary<int, CookPan> CookPanDataMap
    {
        get
        {
            if (cookPanDataMap == null)
            {
                cookPanDataMap = new Dictionary<int, CookPan>();
                IList<CookPan> maps = CSVTools.LoadAndAnalyse<CookPan>("CSV/Cook_Pan");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by Level. CookPanMap builds a second, separate dictionary from the
                    // same rows.
                    cookPanDataMap.Add(maps[i].Level, maps[i]);
                }
            }
            return cookPanDataMap;
        }
    }

    #endregion

	#region 食物数据
	public Dictionary<CK_MenuType, List<CookDelicious>>  CookDeliciousDataMap{
        get
        {
            if (cookDeliciousDataMap == null)
            {
                cookDeliciousDataMap = new Dictionary<CK_MenuType, List<CookDelicious>>();
                IList<CookDelicious> lstMap = CSVTools.LoadAndAnalyse<CookDelicious>("CSV/Cook_Delicious");
                for (int i = 0; i < lstMap.Count; i++)
                {
                    // Unlike the achievement grouping, rows are appended with no duplicate check,
                    // so each list keeps every row in CSV order.
                    if (!cookDeliciousDataMap.ContainsKey(lstMap[i].Menu))
                    {
                        List<CookDelicious> tempList = new List<CookDelicious>();
                        tempList.Add(lstMap[i]);
                        cookDeliciousDataMap.Add(lstMap[i].Menu, tempList);
                    }
                    else
                    {
                        cookDeliciousDataMap[lstMap[i].Menu].Add(lstMap[i]);
                    }
                }
            }
            return cookDeliciousDataMap;
        }
    }

    public Dictionary<CK_FoodType, CookFoodType> CookFoodTypeDataMap {
        get
        {
            if (cookFoodTypeDataMap == null)
            {
                cookFoodTypeDataMap = new Dictionary<CK_FoodType, CookFoodType>();
                IList<CookFoodType> lstMap = CSVTools.LoadAndAnalyse<CookFoodType>("CSV/Cook_FoodType");
                for (int i = 0; i < lstMap.Count; i++)
                {
                    // Keyed by TypeName, one CookFoodType per food type.
                    cookFoodTypeDataMap.Add(lstMap[i].TypeName, lstMap[i]);
                }
            }
            return cookFoodTypeDataMap;
        }
    }

    public Dictionary<CK_BookLevel, CookExpedite> CookExpediteDataMap {
        get
        {
            if (cookExpediteDataMap == null)
            {
                cookExpediteDataMap = new Dictionary<CK_BookLevel, CookExpedite>();
                IList<CookExpedite> maps = CSVTools.LoadAndAnalyse<CookExpedite>("CSV/Cook_Expedite");
                for (int i = 0; i < maps.Count; i++)
                {
                    // Keyed by FoodRank, so each book level has at most one CookExpedite row.
                    cookExpediteDataMap.Add(maps[i].FoodRank, maps[i]);
                }
            }
            return cookExpediteDataMap;
        }
    }
    #endregion

	#region 烹饪锅数据
	public Dictionary<int, CookPan> CookPanMap
    {
        get
        {
            if (cookPanMap == null)
            {
                cookPanMap = new Dictionary<int, CookPan>();
                IList<CookPan> lstMaps = CSVTools.LoadAndAnalyse<CookPan>("CSV/Cook_Pan");
                for (int i = 0; i < lstMaps.Count; i++)
                {
                    cookPanMap.Add(lstMaps[i].Level, lstMaps[i]);
                }
            }
            return cookPanMap;
        }
    }

    public Dictionary<CK_Effect, FoodEffectLimit> FoodEffectLimitMap
    {
        get
        {
            if (foodEffectLimitMap == null)
            {
                foodEffectLimitMap = new Dictionary<CK_Effect, FoodEffectLimit>();
                IList<FoodEffectLimit> lstMaps = CSVTools.LoadAndAnalyse<FoodEffectLimit>("CSV/FoodEffectLimit");
                for (int i = 0; i < lstMaps.Count; i++)
                {
                    foodEffectLimitMap.Add(lstMaps[i].EffectType, lstMaps[i]);
                }
            }
            return foodEffectLimitMap;
        }
    }
    #endregion

	#region 食物文本
	/// <summary>
	/// Builds up to two lines of effect text. Each effect that is not None takes its GetDesc text
	/// and swaps every "X" for its number. For example, a description "Speed +X%" with N1 = 10
	/// becomes "Speed +10%". The second line is joined with a newline only when it is not empty.
	/// </summary>
	public string GetFoodEffectStr(CookBook menu,CookDelicious _cookDelicious) {
        int n1=0, n2=0;
        if (_cookDelicious.Type1 != CK_Effect.None)
        {
            n1 = _cookDelicious.N1;
        }
        if (_cookDelicious.Type2 != CK_Effect.None)
        {
            n2 = _cookDelicious.N2;
        }

        string opb1 = _cookDelicious.Type1 == CK_Effect.None ? string.Empty : _cookDelicious.Type1.GetDesc().Replace("X", n1.ToString());
        string opb2 = _cookDelicious.Type2 == CK_Effect.None ? string.Empty : _cookDelicious.Type2.GetDesc().Replace("X", n2.ToString());
        return opb2 != string.Empty ? opb1 + "\n" + opb2 : opb1;
    }
	#endregion

    //自动料理数据
    #region    自动料理 

    public Dictionary<int, CookTips> CookTipsMap
    {
        // Keyed by each tip's Index column, and loaded on first read like the other maps.
        get
        {
            if (cookTips == null)
            {
                cookTips = new Dictionary<int, CookTips>();
                IList<CookTips> lstMaps = CSVTools.LoadAndAnalyse<CookTips>("CSV/Cook_Tips");
                for (int i = 0; i < lstMaps.Count; i++)
                {
                    cookTips.Add(lstMaps[i].Index, lstMaps[i]);
                }
            }
            return cookTips;
        }
    }
    #endregion

    //扫荡奖励
    #region    自动料理 扫荡奖励
    public List<CookDelicious> GetOutlineFoods(float minutes)
    {
        // Row 1 sets the smallest threshold accepted. Fewer minutes than its OffTime return null,
        // not an empty list, so callers must check for null. CookAutoDataMap must contain key 1.
        if (minutes < CookAutoDataMap[1].OffTime)
        {
            return null;
        }
        int index = 1;
        
        // The highest ID whose OffTime the minutes reach wins. For example, with OffTimes 30, 60
        // and 120, 90 minutes selects row 2 and 200 minutes selects row 3.
        for (int i = 1; i <= CookAutoDataMap.Count; i++)
        {
            if (minutes >= CookAutoDataMap[i].OffTime)
            {
                index = i;
            }
        }
        return getFoodsByAutoData(CookAutoDataMap[index], minutes);
    }

    private List<CookDelicious> getFoodsByAutoData(CookAuto at, float minutes)
    {
        List<CookDelicious> temp = new List<CookDelicious>();
        // Only row 1's OffTime is subtracted, whichever row was chosen. For example, 30 minutes
        // against an OffTime of 30 leaves 0, so null is returned here even though GetOutlineFoods
        // let that value through.
        minutes -= CookAutoDataMap[1].OffTime;
        if (minutes<=0)
        {
            return null;
        }
        // L1, L2 and L3 are the ranks this CookAuto row draws from. Each filtered list must be
        // non-empty, because Random.Range(0, 0) returns 0 and indexing an empty list throws.
        List<CookBook> lv1_temp = GetAddtionFoodLs_ByLevel(at.L1);
        List<CookBook> lv2_temp = GetAddtionFoodLs_ByLevel(at.L2);
        List<CookBook> lv3_temp = GetAddtionFoodLs_ByLevel(at.L3);

        // The int overload of UnityEngine.Random.Range excludes its max, so the index always falls
        // within 0 to Count-1.
        CookBook lv1_Menu = lv1_temp[UnityEngine.Random.Range(0, lv1_temp.Count)];
        CookBook lv2_Menu = lv2_temp[UnityEngine.Random.Range(0, lv2_temp.Count)];
        CookBook lv3_Menu = lv3_temp[UnityEngine.Random.Range(0, lv3_temp.Count)];

        // Each P range gives one draw, and a nonzero draw adds a single finished food of that
        // level's menu, so the result holds zero to three foods. For example, with P1Min 0 and
        // P1Max 2 the draw is 0 or 1, so the level-1 food appears about half the time.
        int p1c = UnityEngine.Random.Range(at.P1Min, at.P1Max);
        // The chef type comes from the current stove held by CookRunDataManager, so that stove and
        // its chef must be set before offline rewards are computed.
        NChefCreate chef = new NChefCreate(Singleton<CookRunDataManager>.Instance.CurCookStove.Chef.ChefType);
        if (p1c!=0&& p1c >= at.P1Min)
        {
            temp.Add(chef.GetFinishFood(lv1_Menu, true, true));
        }

        int p2c = UnityEngine.Random.Range(at.P2MIn, at.P2Max);
        if (p2c != 0 && p2c >= at.P2MIn)
        {
            temp.Add(chef.GetFinishFood(lv2_Menu, true, true));
        }

        int p3c = UnityEngine.Random.Range(at.P3Min, at.P3Max);
        if (p3c != 0 && p3c >= at.P3Min)
        {
            temp.Add(chef.GetFinishFood(lv3_Menu, true, true));
        }
        return temp;
    }
    #endregion





}
