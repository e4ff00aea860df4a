/*
 * Wraps one chef config row and its skill effect, and applies that effect to cooking: material
 * cost, cooking time, the quality of the finished food and the effect description text. An
 * instance is built from a chef type or a CookChef, as NCookStove.ReceiveFood does with the
 * stove's chef. It reads config and run data from singletons and keeps no state beyond Chef and
 * Effect.
 */
using System;

public class NChefCreate
{
    public CookChef Chef;
    public CK_ChefEffect Effect;

    public NChefCreate(CK_ChefType chefType)
    {
        // The chef type must exist in the config map.
        var chefObj = Singleton<CookConfigDataManager>.Instance.CookChefDataMap[chefType];
        Chef = chefObj;
        Effect = chefObj.SkillType;
    }

    public NChefCreate(CookChef chef)
    {
        Chef = chef;
        if (chef == null)
        {
            // With Effect None, the effect branches in GetFoodMaterialsNum, GetMenuTime and
            // GetFinishFood are skipped, so those methods never read the null Chef.
            Effect = CK_ChefEffect.None;
        }
        else
        {
            Effect = chef.SkillType;
        }
    }

    public bool AlreadeyHave
    {
        get { return false; }
    }

    public int InStoveIndex
    {
        get { return 1; }
    }

    public static bool UnclockChef(CK_ChefType type)
    {
        return false;
    }

    public static string GetEffectStr(CK_ChefType type)
    {
        var chef = Singleton<CookConfigDataManager>.Instance.CookChefDataMap[type];
        string CreateChefMgr = null;
        
        return CreateChefMgr;
    }

    /// <summary>
    /// Fills the effect template: "N" becomes the food type description and "X" the percentage.
    /// With the template "N -X%", type descriptions "A" and "B", Num1 10 and Num2 15, the result is
    /// "A -10%\nB -15%". With no second type, it ends in a bare newline.
    /// </summary>
    public string GetEffectStr()
    {
        string str = EnumTool.GetDesc(Effect);
        string str2 = string.Empty;
        if (str.Contains("N"))
        {
            str = str.Replace("N", EnumTool.GetDesc(Chef.SkillType1));
            if (Chef.SkillType2 != CK_FoodType.None)
            {
                str2 = EnumTool.GetDesc(Effect).Replace("N", EnumTool.GetDesc(Chef.SkillType2));
            }
        }
        if (str.Contains("X%"))
        {
            str = str.Replace("X", Chef.Num1.ToString());
            if (Chef.SkillType2 != CK_FoodType.None)
            {
                str2 = str2.Replace("X", Chef.Num2.ToString());
            }
        }
        str = str + '\n' + str2;
        return str;
    }

    public int[] GetFoodMaterialsNum(CookBook menu)
    {
        // The four slots match the recipe's N1 to N4 amounts and M1 to M4 materials.
        int[] results = new int[4];
        if (Effect == CK_ChefEffect.ReduceConsume && menu.FoodType == Chef.SkillType1)
        {
            // The saving is truncated before it is subtracted, so it rounds down: N1 7 with Num1
            // 20 gives 7 - (int)1.4 = 6.
            results[0] = menu.N1 - (int)(menu.N1 * (Chef.Num1 / 100f));
            results[1] = menu.N2 - (int)(menu.N2 * (Chef.Num1 / 100f));
            results[2] = menu.N3 - (int)(menu.N3 * (Chef.Num1 / 100f));
            results[3] = menu.N4 - (int)(menu.N4 * (Chef.Num1 / 100f));
        }
        else if (Effect == CK_ChefEffect.ReduceConsume && menu.FoodType == Chef.SkillType2)
        {
            // Reached only when SkillType1 did not match, so the first skill type takes
            // precedence.
            results[0] = menu.N1 - (int)(menu.N1 * (Chef.Num2 / 100f));
            results[1] = menu.N2 - (int)(menu.N2 * (Chef.Num2 / 100f));
            results[2] = menu.N3 - (int)(menu.N3 * (Chef.Num2 / 100f));
            results[3] = menu.N4 - (int)(menu.N4 * (Chef.Num2 / 100f));
        }
        else
        {
            results[0] = menu.N1;
            results[1] = menu.N2;
            results[2] = menu.N3;
            results[3] = menu.N4;
        }

        return results;
    }

    public bool IsMaterialEnough(CK_MenuType type)
    {
        var runMgr = Singleton<CookRunDataManager>.Instance;
        var bookRow = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[type];

        var foodNum = GetFoodMaterialsNum(bookRow);

        // Each of the four materials on hand must cover its reduced amount.
        if (runMgr.GetMaterialNum(bookRow.M1) < foodNum[0] ||
            runMgr.GetMaterialNum(bookRow.M2) < foodNum[1] ||
            runMgr.GetMaterialNum(bookRow.M3) < foodNum[2] ||
            runMgr.GetMaterialNum(bookRow.M4) < foodNum[3])
            return false;

        return true;
    }

    public float GetMenuTime(CookBook book)
    {
        // The pan level's Timer percent is cut from the base time first, and ReduceTime then cuts
        // a percent of what remains. Time 10, Timer 20 and Num1 50 give 10 - 2 - 4 = 4.
        var farstNum = book.Time * (Singleton<CookConfigDataManager>.Instance.CookPanDataMap[Singleton<CookRunDataManager>.Instance.CurKitchenwareLevel].Timer / 100f);
        var secondNum = 0f;
        if (Effect == CK_ChefEffect.ReduceTime)
        {
            if (book.FoodType == Chef.SkillType1)
            {
                secondNum = (book.Time - farstNum) * (Chef.Num1 / 100f);
            }
            else if (book.FoodType == Chef.SkillType2)
            {
                secondNum = (book.Time - farstNum) * (Chef.Num2 / 100f);
            }
        }
        return book.Time - farstNum - secondNum;
    }

    public CookDelicious GetFinishFood(CookBook menu, bool range = false, bool _auto = false)
    {
        // The chance array holds perfect, good, normal and fail percentages, taken from the
        // current cook level for the menu's rank.
        CookLevel level = Singleton<CookConfigDataManager>.Instance.CookLvDataMap[Singleton<CookRunDataManager>.Instance.CookLevel];
        int[] chanceArray = null;
        int index = 0;

        switch (menu.Rank)
        {
            case CK_BookLevel.A:
                chanceArray = new int[] { level.RankA_Perfect, level.RankA_Good, level.RankA_Normal, level.RankA_Faild };
                break;
            case CK_BookLevel.B:
                chanceArray = new int[] { level.RankB_Perfect, level.RankB_Good, level.RankB_Normal, level.RankB_Faild };
                break;
            case CK_BookLevel.C:
                chanceArray = new int[] { level.RankC_Perfect, level.RankC_Good, level.RankC_Normal, level.RankC_Faild };
                break;
            default:
                return null;
        }

        if (Effect == CK_ChefEffect.AddPer && (menu.FoodType == Chef.SkillType1 || menu.FoodType == Chef.SkillType2))
        {
            // AddPer always adds Num1, even when only SkillType2 matches the food.
            chanceArray[0] += Chef.Num1;
        }
        else if (Effect == CK_ChefEffect.NotFail)
        {
            if (Chef.SkillType1 == CK_FoodType.All || Chef.SkillType2 == CK_FoodType.All || menu.FoodType == Chef.SkillType1 || menu.FoodType == Chef.SkillType2)
            {
                chanceArray[3] = 0;
            }
        }
        else if (_auto && Effect == CK_ChefEffect.AddPer)
        {
            if (Chef.SkillType1 == CK_FoodType.Auto)
                chanceArray[0] += Chef.Num1;
        }

        if (chanceArray == null)
        {
            return null;
        }

        if (!range)
        {
            // Without range the result is fixed: the highest index with a non-zero chance is used,
            // so {60,30,10,0} gives 2, and index 0 is used when indices 1 to 3 are all zero.
            for (int i = chanceArray.Length - 1; i > 0; i--)
            {
                if (chanceArray[i] != 0)
                {
                    index = i;
                    break;
                }
            }
        }
        else
        {
            for (int i = 1; i < chanceArray.Length; i++)
            {
                if (chanceArray[i] > chanceArray[index]) index = i;
            }

            // Random.Range with ints gives 0 to 99, checked against running totals with <=. With
            // {50,30,15,5}, a roll of 70 gives 70 - 50 = 20, which is at most 30, so index 1.
            var temp = UnityEngine.Random.Range(0, 100);
            if (temp <= chanceArray[0])
            {
                index = 0;
            }
            else if (temp - chanceArray[0] <= chanceArray[1])
            {
                index = 1;
            }
            else if (temp - chanceArray[0] - chanceArray[1] <= chanceArray[2])
            {
                index = 2;
            }
            else
            {
                index = 3;

                if (Effect == CK_ChefEffect.NotFail)
                {
                    if (Chef.SkillType1 == CK_FoodType.All || Chef.SkillType2 == CK_FoodType.All || menu.FoodType == Chef.SkillType1 || menu.FoodType == Chef.SkillType2)
                    {
                        // NotFail turns a failed roll into the normal result.
                        index = 2;
                    }
                }
            }
        }
        // The index is cast directly, so the chance array's order is the order of quality values.
        CK_FoodQuality quality = (CK_FoodQuality)index;

        // The first randomised creation is forced to Perfect once, and the flag is then cleared.
        if (range && Singleton<CookLocalData>.Instance.FirstCreateFood)
        {
            quality = CK_FoodQuality.Perfect;
            Singleton<CookLocalData>.Instance.FirstCreateFood = false;
        }

        var deliciousList = Singleton<CookConfigDataManager>.Instance.CookDeliciousDataMap[menu.Menu];
        //根据quality 获取food
        CookDelicious nFood = null;
        // Takes the first row with the chosen quality; the result is null if the menu has none.
        for (int i = 0; i < deliciousList.Count; i++)
        {
            if (deliciousList[i].Quality == quality)
            {
                nFood = deliciousList[i];
                break;
            }
        }
        return nFood;
    }
}
