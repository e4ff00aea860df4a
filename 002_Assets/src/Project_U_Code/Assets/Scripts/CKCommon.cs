/*
 * Tracks food bonuses for each role, a pending single-use food buff, cooking records and role
 * display models, saving state as delimited strings through LocalInfoLogic. NFoodEffect keeps four
 * running totals per role, each capped by a configured limit. After a dish is eaten, it hands the
 * dish to NRoleFoodEffMgr, which caches one NFoodEffect per role and holds the single-use buff
 * until each of its single-use slots is consumed. NFoodInfo round-trips a cooking record through a
 * pipe-separated string and reads timing and materials from CookRunDataManager. CKCommon adds
 * extension helpers and a static cache of role models, showing one cached model at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds one role's four bonus totals, loaded from and saved to the key "RoleFoodEffect" plus the
/// role id as "attack|score|coin|level".
/// </summary>
public class NFoodEffect
{
    public int RoleId;
    public NFoodEffect(int roleId)
    {
        RoleId = roleId;
        // With nothing saved, the default "0|0|0|0" starts every total at zero. The field order
        // here must match the SetString in EatFood. A saved value with fewer than four parts, or a
        // part that is not an integer, makes this constructor throw.
        string[] str = LocalInfoLogic.m_pIns.GetString("RoleFoodEffect" + RoleId, "0|0|0|0").Split('|');
        AttackAdd = int.Parse(str[0]);
        ScoreAdd = int.Parse(str[1]);
        CoinAdd = int.Parse(str[2]);
        ScoreLevel = int.Parse(str[3]);
    }
    public int AttackAdd { get; protected set; }
    public int ScoreAdd { get; protected set; }
    public int CoinAdd { get; protected set; }
    public int ScoreLevel { get; protected set; }

    public KeyValuePair<bool,bool> EatFood(CookDelicious food)
    {
        // The achievement monitor is told about the dish before any cap is applied, so it sees
        // every dish eaten.
        Singleton<AchieveCollectManager>.Instance.MonitorEatFood(RoleId, food);
        // A missing limit entry gives a limit of 0. eatFood then clamps any non-negative total to
        // 0 and reports it as capped: with limit 0 and N1 = 5, AttackAdd goes 0 → 5, and 5 >= 0
        // sets it back to 0 and returns true.
        FoodEffectLimit f1 = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(food.Type1);
        int limit1 = f1 == null ? 0 : f1.EffectLimit;
        bool res = eatFood(food.Type1, food.N1, limit1);
        FoodEffectLimit f2 = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(food.Type2);
        int limit2 = f2 == null ? 0 : f2.EffectLimit;
        bool res2 = eatFood(food.Type2, food.N2, limit2);
        // The totals are saved once, after both slots. A dish with the same type in both slots
        // adds both amounts before that save.
        LocalInfoLogic.m_pIns.SetString("RoleFoodEffect" + RoleId, AttackAdd + "|" + ScoreAdd + "|" + CoinAdd + "|" + ScoreLevel);
        // NRoleFoodEffMgr keeps the dish only when it is single-use; other dishes leave the
        // current buff untouched.
        Singleton<NRoleFoodEffMgr>.Instance.UpdateCurrentEffect(food);
        // The key is whether slot 1 hit its cap and the value is whether slot 2 did.
        return new KeyValuePair<bool, bool>(res,res2);
    }
    /// <summary>
    /// 返回是否达到上限
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_eff"></param>
    /// <param name="_limit"></param>
    /// <returns></returns>
    protected bool eatFood(CK_Effect _type,int _eff,int _limit)
    {
        // Adds _eff to the matching total, then clamps it. Example: AttackAdd 8, _eff 5, _limit 10
        // gives 13 >= 10, so the result is true and AttackAdd becomes 10. Reaching the limit
        // exactly also returns true. None and unlisted types change nothing and return false.
        bool res = false;
        switch (_type)
        {
            case CK_Effect.None:
                break;
            case CK_Effect.AddAtk:
                AttackAdd += _eff;
                res = AttackAdd >= _limit;
                AttackAdd = res ? _limit : AttackAdd;
                break;
            case CK_Effect.AddScore:
                ScoreAdd += _eff;
                res = ScoreAdd >= _limit;
                ScoreAdd = res ? _limit : ScoreAdd;
                break;
            case CK_Effect.AddCoin:
                CoinAdd += _eff;
                res = CoinAdd >= _limit;
                CoinAdd = res ? _limit : CoinAdd;
                break;
            case CK_Effect.AddScoreLv:
                ScoreLevel += _eff;
                res = ScoreLevel >= _limit;
                ScoreLevel = res ? _limit : ScoreLevel;
                break;
            default:
                break;
        }
        return res;
    }
    public KeyValuePair<bool, bool> IsLimit(CookDelicious _food)
    {
        // This only reads the totals. Slot 2 is checked only when slot 1 is below its cap, so a
        // dish capped in both slots reports (true, false).
        bool res = isLimit(_food.Type1);
        if (!res)
        {
            res = isLimit(_food.Type2);
            return new KeyValuePair<bool, bool>(false, res);
        }
        return new KeyValuePair<bool, bool>(res, false);
    }
    protected bool isLimit(CK_Effect _effType)
    {
        // This uses the same lookup rule as EatFood: with no limit entry the limit is 0, so any
        // non-negative total counts as capped.
        FoodEffectLimit f1 = Singleton<CookConfigDataManager>.Instance.FoodEffectLimitMap.GetValueByKey(_effType);
        int limit1 = f1 == null ? 0 : f1.EffectLimit;
        bool res = false;
        if (_effType == CK_Effect.None)
        {
        }
        else if (_effType == CK_Effect.AddAtk)
        {
            res = AttackAdd >= limit1;
        }
        else if (_effType == CK_Effect.AddScore)
        {
            res = ScoreAdd >= limit1;
        }
        else if (_effType == CK_Effect.AddCoin)
        {
            res = CoinAdd >= limit1;
        }
        else if (_effType == CK_Effect.AddScoreLv)
        {
            res = ScoreLevel >= limit1;
        }
        return res;
    }
}
/// <summary>
/// 持久保存食物Buff
/// 以及从选择炊具界面，传入ccDisPlay时使用的食物Buff
/// 这几个价值的BUFF 与 分段关卡使用又一样
/// 并且玩家资金能够获得的Buff也是这里的Buff
/// 
/// 这是一个总管理者，管理着全部玩家的 吃食物得增益效果
/// </summary>
public class NRoleFoodEffMgr
{
    /// <summary>
    /// Created on first use in GetEffectByRoleID.
    /// </summary>
    private Dictionary<int, NFoodEffect> dic_RoleEff;//意思是角色编号---角色吃食物的效果
    /// <summary>
    /// The single-use dish still in effect. CheckOffLineFoodEffect restores it, UpdateCurrentEffect
    /// sets it, and UseSingleEffect or ClearFoodEffect clears it.
    /// </summary>
    public CookDelicious CurFoodEffect ;
  
    /// <summary>
    /// 添加玩家效果如果没有添加
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public NFoodEffect GetEffectByRoleID(int roleId)
    {
        // Each role's NFoodEffect is built once and reused, so the in-memory totals stay the same
        // objects that EatFood saves from.
        if(dic_RoleEff==null)
        {
            dic_RoleEff = new Dictionary<int, NFoodEffect>();
        }
        if(!dic_RoleEff.ContainsKey(roleId))
        {
            dic_RoleEff.Add(roleId,new NFoodEffect(roleId));
        }
        return dic_RoleEff[roleId];
    }


    public void CheckOffLineFoodEffect()
    {
        // Reads the comma string written by UpdateCurrentEffect. useFinish is not rebuilt on this
        // path, so UseSingleEffect returns early for a dish restored this way.
        string CurFoodEffStr = LocalInfoLogic.m_pIns.GetString("SingleAddtionEff", string.Empty);
        if (!string.IsNullOrEmpty(CurFoodEffStr))//不为空
        {
            CookDelicious tempCurFoodEffect = new CookDelicious();
            CurFoodEffect = tempCurFoodEffect.Init(CurFoodEffStr);
        }
    }

  
    public void UpdateCurrentEffect(CookDelicious food)
    {
        if(food.IsSingleUse())
        {
            CurFoodEffect = food;
            // Resets slot tracking for the new dish before its values are saved.
            initFoodInfo(food);
            //保存
            string[] sNumStrList = food.ToString().Split('\t');
            string output = string.Empty;
            for (int i = 0; i < sNumStrList.Length; i++)
            {
                sNumStrList[i] = sNumStrList[i].Trim();
                output += sNumStrList[i] + ",";
            }
            output = output.Remove(output.Length - 1);
            LocalInfoLogic.m_pIns.SetString("SingleAddtionEff", output);
        }
    }
    /// <summary>
    /// 返回单条效果
    /// </summary>
    /// <returns></returns>
    public ZRow<CK_Effect, int> GetCurrentEffectAndNumber(CK_Effect type)
    {
        // Slot 1 is checked first, so when both slots share the type only N1 is returned. A type
        // in neither slot gives (None, 0).
        if (CurFoodEffect == null)
        {
            return new ZRow<CK_Effect, int>(CK_Effect.None,0);
        }
        if (CurFoodEffect.Type1 == type)
        {
            return new ZRow<CK_Effect, int>(type,CurFoodEffect.N1);
        }
        else if(CurFoodEffect.Type2 ==type)
        {
            return new ZRow<CK_Effect, int>(type, CurFoodEffect.N2);
        }
        return new ZRow<CK_Effect, int>(CK_Effect.None, 0);
    }
    /// <summary>
    /// K is the dish, and V and V2 mark whether slot 1 and slot 2 are done.
    /// </summary>
    ZRow<CookDelicious,bool,bool> useFinish;
    private void initFoodInfo(CookDelicious food)
    {
        useFinish = new ZRow<CookDelicious, bool, bool>(food,false,false);

        // Slots whose effect is not single-use are marked done at once, so only the single-use
        // slots must be consumed before the buff is dropped.
        if(!food.Type1.IsSingleUse())
        {
            useFinish.V = true;
        }
        if (!food.Type2.IsSingleUse())
        {
            useFinish.V2 = true;
        }
    }
    public void UseSingleEffect(CK_Effect type)
    {
        if (useFinish == null)
        {
            return;
        }
        // Both slots are tested separately, so one call completes both slots when they share the
        // type.
        if(useFinish.K.Type1 == type)
        {
            useFinish.V = true;
        }
        if (useFinish.K.Type2 == type)//不是else if
        {
            useFinish.V2 = true;
        }
        // Once both slots are done, the buff is dropped and the saved string cleared, so
        // CheckOffLineFoodEffect finds nothing to restore.
        if (useFinish.V &&useFinish.V2)
        {
            CurFoodEffect = null;
            LocalInfoLogic.m_pIns.SetString("SingleAddtionEff", string.Empty);
        }
    }
    /// <summary>
    /// A snapshot set by ClearFoodEffect, so GetCurEffectInfo can still read the last buff after
    /// the live one is gone.
    /// </summary>
    public CookDelicious CurFoodEffectCopy { get; protected set; }
    /// <summary>
    /// Works like GetCurrentEffectAndNumber but reads the snapshot instead of the live buff.
    /// </summary>
    public ZRow<CK_Effect, int> GetCurEffectInfo(CK_Effect type)
    {
        if (CurFoodEffectCopy == null)
        {
            return new ZRow<CK_Effect, int>(CK_Effect.None, 0);
        }
        if (CurFoodEffectCopy.Type1 == type)
        {
            return new ZRow<CK_Effect, int>(type, CurFoodEffectCopy.N1);
        }
        else if (CurFoodEffectCopy.Type2 == type)
        {
            return new ZRow<CK_Effect, int>(type, CurFoodEffectCopy.N2);
        }
        return new ZRow<CK_Effect, int>(CK_Effect.None, 0);
    }
    public void ClearFoodEffect()
    {
        // The copy must be taken before CurFoodEffect is nulled; in the other order the snapshot
        // would always be null.
        CurFoodEffectCopy = CurFoodEffect;
        CurFoodEffect = null;
        useFinish = null;
        LocalInfoLogic.m_pIns.SetString("SingleAddtionEff", string.Empty);
    }
}

/// <summary>
/// 与烹饪相关的一些类
/// </summary>
public class NFoodInfo
{
    public int Stove;
    public DateTime CreateTime;
    public CK_ChefType ChefType;
    public CookBook Menu;
    /// <summary>
    /// Parses the ToString layout split on '|': [0] time, [1] menu, [2] stove, [3] chef. Enum.Parse
    /// accepts the numeric values that ToString writes.
    /// </summary>
    public NFoodInfo(string[] _strArray)
    {
       
        CreateTime = DateTime.Parse(_strArray[0]);
        // The indexer throws if the menu type is missing from CookBookDataMap.
        Menu = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[(CK_MenuType)Enum.Parse(typeof(CK_MenuType), _strArray[1])];
        Stove = int.Parse(_strArray[2]);
        ChefType = (CK_ChefType)Enum.Parse(typeof(CK_ChefType), _strArray[3]);
    }
    public NFoodInfo(int _kichenware ,CK_MenuType _menuType ,CK_ChefType _chef,DateTime _createTime)
    {
       
        Stove = _kichenware;
        Menu = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[_menuType];
        ChefType = _chef;
        CreateTime = _createTime;
    }
    /// <summary>
    /// Stove is left at 0 here. A None menu gets a blank CookBook instead of the config lookup.
    /// </summary>
    public NFoodInfo(CK_MenuType _menuType, CK_ChefType _chef, DateTime _createTime)
    {
        if (_menuType == CK_MenuType.None)
        {
            Menu = new CookBook();
            Menu.Menu = CK_MenuType.None;
        }
        else
            Menu = Singleton<CookConfigDataManager>.Instance.CookBookDataMap[_menuType];
        ChefType = _chef;
        CreateTime = _createTime;
    }
    public NFoodInfo(int _kichenware,  CookBook _menu, CK_ChefType _chef, DateTime _createTime)
    {
        
        Stove = _kichenware;
        Menu = _menu;
        ChefType = _chef;
        CreateTime = _createTime;
    }
    public DateTime GetFinishTime()
    {
        NChefCreate chefCraeate = new NChefCreate(ChefType);
        // The start time comes from CookRunDataManager for this stove, not from CreateTime.
        // GetMenuTime is added as minutes.
        ZRow<int, DateTime> createTimeInfo = Singleton<CookRunDataManager>.Instance.GetCreateFoodTime(Stove);
        if (createTimeInfo == null)
        {
            // With no record for the stove, the result is only the cook duration after
            // DateTime.MinValue, which is far earlier than any real current time.
            return DateTime.MinValue.AddMinutes(chefCraeate.GetMenuTime(Menu));
        }
        return createTimeInfo.V.AddMinutes(chefCraeate.GetMenuTime(Menu));
    }
    /// <summary>
    /// 使用食物材料,该方法必须成功返回true的时候调用
    /// </summary>
    public void UseFoodMaterials()
    {
        // Subtracts the chef-adjusted amount of each of the menu's four materials. num must hold
        // at least four entries, and no stock check happens here.
        NChefCreate chefCraeate = new NChefCreate(ChefType);
        int[] num = chefCraeate.GetFoodMaterialsNum(Menu);
        Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(Menu.M1, -num[0]);
        Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(Menu.M2, -num[1]);
        Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(Menu.M3, -num[2]);
        Singleton<CookRunDataManager>.Instance.UpdateMaterialNum(Menu.M4, -num[3]);
    }

    public float GetUseTime()
    {
        NChefCreate chefCraeate = new NChefCreate(ChefType);
        return chefCraeate.GetMenuTime(Menu);
    }
    public override string ToString()
    {
        // Enums are written as ints; the string[] constructor parses this layout back.
        return CreateTime.ToString("yyyy-MM-dd HH:mm:ss") + '|' + (int)Menu.Menu + '|' + Stove + '|' + (int)ChefType;
    }
    public string AutoCookToString()
    {
        // Has no Stove field, so it yields three parts, and the string[] constructor, which reads
        // index 3, cannot parse it.
        return CreateTime.ToString("yyyy-MM-dd HH:mm:ss") + '|' + (int)Menu.Menu + '|'  + (int)ChefType;
    }
}
/// <summary>
/// Static extension helpers, plus a static cache of role models and their animation controllers
/// that lives for the whole process.
/// </summary>
public static class CKCommon
{
    public const int AUTO_COOK_MAX_COUNT = 2;
    #region 常用方法
    /// <summary>
    /// 扩展是否拥有该相同贝壳类型的菜
    /// </summary>
    /// <param name="book"></param>
    /// <returns></returns>
    public static bool HasMenu(this CookBook book)
    {
        return Singleton<CookRunDataManager>.Instance.HasMenu(book.Menu);
    }
    /// <summary>
    /// 扩展是否已经做好同类型的菜
    /// </summary>
    /// <param name="book"></param>
    /// <returns></returns>
    public static bool HasMenuCooked(this CookBook book)
    {
        return Singleton<CookRunDataManager>.Instance.HasMenuCooked(book.Menu);
    }
    
    /// <summary>
    /// 获取对应的Icon图片Atlas名字
    /// 
    /// 使用文字处理获取对应的图片资源Id
    /// </summary>
    /// <returns></returns>

    public static string GetMenuIconName(this CookBook book)
    {
        // The icon name is the enum member's name itself.
        return book.Menu.ToString();
    }
    public static string ExchangeSaveInfo(this CookDelicious deli)
    {
        // Joins eight fields with commas, writing enums by name.
        return  deli.Menu.ToString() + "," + deli.Quality + "," + deli.Type1 + "," + deli.N1 + "," + deli.Type2 + "," + deli.N2 + "," + deli.DN + "," +deli.Price;
    }
    /// <summary>
    /// 通过数据映射获取食物材料的图片资源ID
    /// 
    /// 使用文字处理获取对应的图片资源Id
    /// </summary>
    /// <param name="mat"></param>
    /// <returns></returns>
    public static string GetFoodMatIconName(this CookMaterial mat)
    {
        return mat.Name.ToString();
    }
    public static string GetFoodMatIconName(this CK_Material mat)
    {
        return mat.ToString();
    }
    public static CK_MenuType ChipTypeExchangeToMenu(this ChipType chip)
    {
        // Maps by remainder: a chip value of 305 gives menu value 5.
        return  (CK_MenuType)((int)chip % 300);
    }
    public static string GetEffectDes(this CookDelicious cook)
    {
        int n1 = 0;
        int n2 = 0;
        if (cook.Type1 != CK_Effect.None)
        {
            n1 = cook.N1;
        }
        if (cook.Type2 != CK_Effect.None)
        {
            n2 = cook.N2;
        }
        // Each "X" in the effect's description is replaced by its amount. When only slot 2 is set,
        // the result starts with "\n", and when both are None it is empty.
        string d1 = cook.Type1 == CK_Effect.None ? string.Empty : EnumTool.GetDesc(cook.Type1).Replace("X", n1.ToString());
        string d2 = cook.Type2 == CK_Effect.None ? string.Empty : EnumTool.GetDesc(cook.Type2).Replace("X", n2.ToString());
        return d2 != string.Empty ? d1 + "\n" + d2 : d1;
    }
    public static CK_Material ChipTypeExchangeToMat(this ChipType chip)
    {
        // Maps by remainder: a chip value of 612 gives material value 12.
        return (CK_Material)((int)chip % 600);
    }
    /// <summary>
    /// 扩展方法，把UISprite填充到指定的面积
    /// 如果原始比例大于1，即长图，则长对齐，让高*比例
    /// 如果原始比例小于1，即高长，则高对齐，让长*比例
    /// </summary>
    /// <param name="sp"></param>
    /// <param name="frameSize"></param>
    /// <param name="percent"></param>
    public static void Snap(this UISprite sp, Vector2 frameSize,float percent = 0.9f)
    {
        // Without atlas sprite data the sprite is left as it is.
        UISpriteData info = sp.GetAtlasSprite();
        if(info == null)
        {
            return;
        }
        sp.type = UIBasicSprite.Type.Simple;
        // Example with frame 100x100 and percent 0.9: a 200x100 sprite (ratio 2) gets width 90 and
        // height 45, and a 50x100 sprite (ratio 0.5) gets height 90 and width 45.
        float spRatio = (float)info.width / (float)info.height;
        int reWidth = Mathf.RoundToInt(frameSize.x * percent);
        int reHeight = Mathf.RoundToInt(frameSize.y * percent);
        // Free aspect stops the widget from changing the other side while width and height are set
        // one after the other.
        sp.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        if (spRatio >= 1f)
        {
            sp.width = reWidth;
            sp.height = Mathf.RoundToInt(sp.width / spRatio);
        }
        else
        {
            sp.height = reHeight;
            sp.width = Mathf.RoundToInt(sp.height * spRatio);
        }
    }
    public static bool IsUnlock(this Cloth _cloth)
    {
        return Singleton<SuitManager>.Instance.SuitIsUnlock(_cloth.ClothType);
    }

    

    public static string GetShopGiftDes(this CookShopItem item)
    {
        string c1 = string.Format("{0}x{1}", EnumTool.GetDesc(item.GiftContent1), item.ContentNum1);
        // Gifts whose content is 0 are left out. Entries are joined with no separator, and a null
        // c2 adds nothing when c3 is present.
        string c2 = item.GiftContent2 == 0 ? null : string.Format("{0}x{1}", EnumTool.GetDesc(item.GiftContent2), item.ContentNum2);
        string c3 = item.GiftContent3 == 0 ? null : string.Format("{0}x{1}", EnumTool.GetDesc(item.GiftContent3), item.ContentNum3);
        return c3 == null ? c2 == null ? c1 : c1 + c2 : c1 + c2 + c3;
    }
    public static bool ChefIsUnlock(this CookChef chef)
    {
        // Returns true for every hero state other than HERO_STATE.UNLOCK. The indexer throws if
        // the chef's id has no loaded hero.
        return GameRunningData.m_pIns.LoadedHeroInfoMap[(int)chef.ChefType].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK;
    }
    public static string strEff_Brown = "[984015]";
    /// <summary>
    /// Both maps are filled together in ShowModelWithType. Models are kept and reused, and nothing
    /// in this file removes them.
    /// </summary>
    private static Dictionary<int, GameObject> dic_RoleMap = new Dictionary<int, GameObject>();
    private static Dictionary<int, DynamicAnimControl4Hero> dic_RoleAnimMap = new Dictionary<int, DynamicAnimControl4Hero>();
    /// <summary>
    /// Layout presets by index: position and scale for the kitchen, the chef and the food addition.
    /// CheerAnimName falls back to "Idle".
    /// </summary>
    public static Dictionary<int, KitchenModleInfo> dic_KitModlesInfo = new Dictionary<int, KitchenModleInfo>() 
     {
      { 1, new KitchenModleInfo(new Vector3(0, -65),400,new Vector3(0,65),300,new Vector3(0, -80),460)},
      { 2, new KitchenModleInfo(new Vector3(12, -204),280,new Vector3(0,65),170,new Vector3(0, -80),200)},
      { 3, new KitchenModleInfo(new Vector3(0, -177),300,new Vector3(0,65),190,new Vector3(0, -80),240)},
      { 4, new KitchenModleInfo(new Vector3(0, -94),380,new Vector3(0,65),260,new Vector3(0, -80),380)},
      { 5, new KitchenModleInfo(new Vector3(0, -65),400,new Vector3(0,65),300,new Vector3(0, -80),440)},
      { 6, new KitchenModleInfo(new Vector3(0, -55),400,new Vector3(0,65),300,new Vector3(0, -90),480)}
     };
    /// <summary>
    /// 隐藏角色物体，如果没有创建则创建物体，传回物体的脚本组件
    /// </summary>
    /// <param name="_roleType"></param>
    /// <returns></returns>
    public static GameObject ShowModelWithType(int _roleType,int _layer=0)
    {
        // Every cached model is hidden first, so at most one cached role is active after this
        // call.
        HideAllRole();
        if (dic_RoleMap.ContainsKey(_roleType))
        {
            // A layer of 0 means the model keeps its current layer.
            if (_layer != 0)
            {
                if (dic_RoleMap[_roleType].layer != _layer)
                    ChangeObjLayer(dic_RoleMap[_roleType], _layer);
            }
            // Each reuse resets the body texture to suit index 1.
            var tex = Singleton<OptimizeMeshRenderManager>.Instance.LoadTex(Singleton<SuitResourceManager>.Instance.GetTexName
                (
                   _roleType
                  , 1
                ));//找到对应的默认皮肤
            dic_RoleMap[_roleType].GetComponent<HeroSuitManager>().HeroBody.ChangeTex(tex);
            dic_RoleMap[_roleType].SetActive(true);
            return dic_RoleMap[_roleType];
        }
       
        // A role's first request loads and instantiates its prefab. Resources.Load returns null if
        // the path does not exist.
        GameObject temp = Resources.Load<GameObject>("Prefabs/Hero/ROLE" + _roleType);
        GameObject newRole = GameObject.Instantiate(temp) as GameObject;
        
        // The ContainsKey check above means these Adds run once per role id.
        dic_RoleAnimMap.Add(_roleType, newRole.GetComponent<DynamicAnimControl4Hero>());//实例化动画控制器
        dic_RoleMap.Add(_roleType, newRole);
        if (_layer != 0)
        {
            ChangeObjLayer(dic_RoleMap[_roleType], _layer);
        }

        HeroSuitManager suitManager = newRole.GetComponent<HeroSuitManager>();
        // A new instance gets this shader and a white color, but not the texture swap done on the
        // reuse path.
        suitManager.HeroBody.Renderer().material.shader = Shader.Find("Sprite/Cutout");
        suitManager.HeroBody.Renderer().material.color = Color.white;
        return newRole;
    }
    public static void ChangeModleAnim(int _roleType,string _animName)
    {
        // Throws if this role has never been shown through ShowModelWithType.
        dic_RoleAnimMap[_roleType].CrossFade(_animName);
    }
    public static void ChangeAnimSpeed(int _roleType,string _animName,float _speed = 1)
    {
        dic_RoleAnimMap[_roleType].PlaySpeed(_animName,_speed);
    }
    public static void ChangeObjLayer(GameObject _obj,int _layer)
    {
        // Passing true includes inactive children, so hidden parts also move to the new layer.
        Transform[] trans = _obj.GetComponentsInChildren<Transform>(true);
        for (int i =0;i<trans.Length;i++)
        {
            trans[i].gameObject.layer = _layer;
        }
    }

    public static void HideAllRole()
    {
        foreach (KeyValuePair<int,GameObject> model in dic_RoleMap)
        {
            model.Value.SetActive(false);
        }
    }
   
    #endregion
}
public class KitchenModleInfo
{
   public Vector3 KitPos;
   public float KitScale;
   public Vector3 ChefPos;
   public float ChefScale;
   public string CheerAnimName;
   public Vector3 FoodAddtionPos;
   public float FoodAddtionScale;
   GameObject Modle;
   /// <summary>
   /// Plain data for one preset. cheerName defaults to "Idle" when not given, as in every entry of
   /// dic_KitModlesInfo.
   /// </summary>
   public KitchenModleInfo(Vector3 _kitPos,float _kitScale ,Vector3 _chefPos,float _chefScale , Vector3 _foodAdd,float _foodAddScale,string cheerName ="Idle")
   {
       KitPos = _kitPos;
       KitScale = _kitScale;
       ChefPos = _chefPos;
       ChefScale = _chefScale;
       FoodAddtionPos = _foodAdd;
       FoodAddtionScale = _foodAddScale;

       CheerAnimName = cheerName;
   }

}
