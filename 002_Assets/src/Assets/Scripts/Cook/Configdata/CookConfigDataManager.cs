/*
 * Offers the same configuration members as CookConfigData but holds no data of its own: each
 * member forwards to the ICookConfigData passed to Init. Callers read through this wrapper, and
 * calling Init again swaps the source behind it. The maps returned are the source's own cached
 * instances, so edits to them reach every reader. Init must run before any member is read, because
 * curCookConfigData starts null and every forward dereferences it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;

public class CookConfigDataManager:ICookConfigData
{

    /// <summary>
    /// Target of every forwarded call. Each Init call replaces it, and all later reads go to the
    /// new source.
    /// </summary>
    protected ICookConfigData curCookConfigData;

    #region 构造
    /// <summary>
    /// Private, so code outside this class cannot create instances with new. The constructor sets
    /// nothing.
    /// </summary>
    private CookConfigDataManager()
    {
    }

    /// <summary>
    /// Accepts any ICookConfigData, for example a CookConfigData whose maps load from CSV on first
    /// read.
    /// </summary>
    public void Init(ICookConfigData _cookConfigData)
    {
        this.curCookConfigData = _cookConfigData;
    }
    #endregion

    public Dictionary<int, List<Achievement>> AchieveDataMapByStage {
        get
        {
            return curCookConfigData.AchieveDataMapByStage;
        }
    }

    public Dictionary<AchieveType, List<Achievement>> AchieveDataMap => curCookConfigData.AchieveDataMap;

    public Dictionary<int, Achievement> AchieveDataMapByID => curCookConfigData.AchieveDataMapByID;

    public Dictionary<CK_MenuType, CookBook> CookBookDataMap {
        get
        {
            return curCookConfigData.CookBookDataMap;
        }
    }

    public Dictionary<CK_Material, CookMaterial> CookMatDataMap => curCookConfigData.CookMatDataMap;



    public Dictionary<int, CookLevel> CookLvDataMap
    {
        get
        {
            return curCookConfigData.CookLvDataMap;
        }
    }

    public Dictionary<int, CookAuto> CookAutoDataMap => curCookConfigData.CookAutoDataMap;

    public Dictionary<int, CookPan> CookPanDataMap {
        get
        {
            return curCookConfigData.CookPanDataMap;
        }
    }

    public Dictionary<int, CookShopItem> CookShopItemMap {
        get
        {
            return curCookConfigData.CookShopItemMap;
        }
    }

    public Dictionary<CK_MenuType, List<CookDelicious>> CookDeliciousDataMap {
        get
        {
            return curCookConfigData.CookDeliciousDataMap;
        }
    }

    public Dictionary<CK_FoodType, CookFoodType> CookFoodTypeDataMap {
        get
        {
            return curCookConfigData.CookFoodTypeDataMap;
        }
    }

    public Dictionary<CK_BookLevel, CookExpedite> CookExpediteDataMap => curCookConfigData.CookExpediteDataMap;

    public Dictionary<CK_ChefType, CookChef> CookChefDataMap {
        get
        {
            return curCookConfigData.CookChefDataMap;
        }
    }

    public Dictionary<int, CookPan> CookPanMap {
        get
        {
            return curCookConfigData.CookPanMap;
        }
    }

    public Dictionary<int, CookTips> CookTipsMap => curCookConfigData.CookTipsMap;

    public Dictionary<CK_Effect, FoodEffectLimit> FoodEffectLimitMap => curCookConfigData.FoodEffectLimitMap;

    public Dictionary<int, AchieveStage> AchieveStageMap
    {
        get
        {
            return curCookConfigData.AchieveStageMap;
        }
    }

    public Dictionary<int, CookTouch> CookTouchMap {
        get
        {
            return curCookConfigData.CookTouchMap;
        }
    }

    /// <summary>
    /// With CookConfigData behind it, each call returns a new list, so callers may change it
    /// freely.
    /// </summary>
    public List<CookBook> GetLsByFoodType(CK_FoodType foodType) {
        return curCookConfigData.GetLsByFoodType(foodType);
    }
    public List<CookMaterial> GetAllCookMats() {
        return curCookConfigData.GetAllCookMats();
    }
    
    public string GetFoodEffectStr(CookBook menu, CookDelicious _cookDelicious) {
        return curCookConfigData.GetFoodEffectStr(menu, _cookDelicious);
    }

    /// <summary>
    /// Returns whatever the source returns. With CookConfigData that includes null when too few
    /// minutes have passed.
    /// </summary>
    public List<CookDelicious> GetOutlineFoods(float minutes)
    {
        return curCookConfigData.GetOutlineFoods(minutes);
    }

    public List<CookBook> GetLsByFoodLevel(CK_BookLevel level)
    {
        return curCookConfigData.GetLsByFoodLevel(level);
    }
}
