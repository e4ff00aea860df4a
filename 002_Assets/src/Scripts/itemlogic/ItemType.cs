/*
 * Defines the integer ids of all items as public static fields, grouped as running pickups 0–11,
 * box rewards 100–102 and privileges 1000–1003. It maps between a field's name and its value by
 * reflection, which turns the XML IT attribute into a type id. The same file holds the per-level
 * data rows ItemInfoBase and ItemInfoAdvance and the ItemWord record of name and description.
 */
using System;
using System.Reflection;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// ICPMagnet has no initializer, so it holds the default value 0.
    /// </summary>
    public class ItemType
    {

        #region 正常模式道具
        /// <summary>
        /// 正常道具_Common_道具_吸金币
        /// </summary>
        public readonly static int ICPMagnet;

        /// <summary>
        /// 正常道具_Common_道具_冲刺
        /// </summary>
        public readonly static int ICPDash = 1;

        /// <summary>
        /// 正常道具_Common_道具_跳跃
        /// </summary>
        public readonly static int ICPJump = 2;

        /// <summary>
        /// 正常道具_Common_道具_金币
        /// </summary>
        public readonly static int ICPCoin = 3;

        /// <summary>
        /// 正常道具_Common_道具_魔法球
        /// </summary>
        public readonly static int ICPGem = 4;

        /// <summary>
        /// 正常道具_Common_道具_宝箱
        /// </summary>
        public readonly static int ICPBoxFever = 5;

        /// <summary>
        /// 正常道具_Common_道具_纸飞机
        /// </summary>
        public readonly static int ICPPlane = 6;

        /// <summary>
        /// 正常道具_Common_道具_回血
        /// </summary>
        public readonly static int ICPHealHP = 7;

        /// <summary>
        /// 正常道具_Common_道具_抽奖
        /// </summary>
        public readonly static int ICPLottery = 8;


        /// <summary>
        /// 正常道具_Common_道具_护盾
        /// </summary>
        public readonly static int ICPShield = 9;

        /// <summary>
        /// 正常道具_Common_道具_泰坦药水
        /// </summary>
        public readonly static int ICPTitanDrug = 10;

        /// <summary>
        /// 正常道具_Common_道具_闪电
        /// </summary>
        public readonly static int ICPLightning = 11;

 


        #endregion 

        #region 宝箱模式道具
        /// <summary>
        /// Boss宝箱_Box_道具_冲刺
        /// </summary>
        public readonly static int IBDash = 100;

        /// <summary>
        /// Boss宝箱_Box_道具_超blood
        /// </summary>
        public readonly static int IBMoreHP = 101;

        /// <summary>
        /// Boss宝箱_Box_道具_纸飞机
        /// </summary>
        public readonly static int IBPlane = 102;

        #endregion

        #region 特权中的道具
        /// <summary>
        /// Privilege_道具_冲刺BUFF时长
        /// </summary>
        public readonly static int IPDash = 1000;

        /// <summary>
        /// Privilege_道具_增加血量BUFF MoreBlood HP
        /// </summary>
        public readonly static int IPHealHP = 1001;

        /// <summary>
        /// Privilege_道具_护盾BUFF时长
        /// </summary>
        public readonly static int IPShield = 1002;

        /// <summary>
        /// Privilege_道具_跳跃高度BUFF时长
        /// </summary>
        public readonly static int IPJump = 1003;
		#endregion
      
        /// <summary>
        /// Looks up a public field by its exact name. GetField returns null for an unknown name, so
        /// the last line then throws. GetValue ignores the instance for a static field. For
        /// example, "IBPlane" returns 102.
        /// </summary>
        public static int GetTypeByName(string _typeName)
        {
            Type t = typeof(ItemType);
            FieldInfo fi = t.GetField(_typeName);
            return (int)fi.GetValue(new ItemType());

        }

        /// <summary>
        /// Scans every public field linearly and returns the name of the first whose value equals
        /// _type, or an empty string when none matches; for example, 1002 gives "IPShield". The int
        /// cast relies on every public field of ItemType being an int.
        /// </summary>
        public static string GetNameByType(int _type)
        {
            Type t = typeof(ItemType);
            FieldInfo[] fis = t.GetFields();
            ItemType _itemType = new ItemType();
            FieldInfo fi = null;
            for (int i = 0; i < fis.Length;i++ )
            {
                fi = fis[i];
                if (((int)fi.GetValue(_itemType)) == _type )
                {
                    return fi.Name;
                }
            }
            return string.Empty;

        }
  
        
    }

    /// <summary>
    /// One level of an item: its level number, the currency cost to upgrade, and its effect value.
    /// The setters are private, so a row is read-only after construction.
    /// </summary>
    public class ItemInfoBase
    {
        public ItemInfoBase(int _level, CurrencyTypeValuePair[] _upgradeCurrency, float _effectValue)
        {
            Level = _level;
            UpgradeCurrency = _upgradeCurrency;
            EffectValue = _effectValue;
        }
        public int Level { get; private set; }

        public CurrencyTypeValuePair[] UpgradeCurrency { get; private set; }

        public float EffectValue { get; private set; }
    }

    /// <summary>
    /// Adds the normal cooldown, the rank-shop cooldown CD4Rank and the purchase price, each set
    /// once in the constructor.
    /// </summary>
    public class ItemInfoAdvance : ItemInfoBase
    {
        public ItemInfoAdvance(int _level, CurrencyTypeValuePair[] _upgradeCurrency, float _effectValue, 
            float _cd, float _cd4Rank, CurrencyTypeValuePair[] _purchasePrice)
            : base(_level, _upgradeCurrency, _effectValue)
        {
            CD = _cd;
            CD4Rank = _cd4Rank;
            PurchasePrice = _purchasePrice;
        }
        public float CD { get; private set; }
        /// <summary>
        ///巅峰之战商店中的cd时间
        /// </summary>
        public float CD4Rank { get; private set; }

        public CurrencyTypeValuePair[] PurchasePrice { get; private set; }

    }

    public class ItemWord
    {
        public int CurItemType;
        public string Name;
        public string Desc;
        public ItemWord(int _itemType, string _name = "", string _desc = "")
        {
            CurItemType = _itemType;
            Name = _name;
            Desc = _desc;
        }

        /// <summary>
        /// Resolves the type from its field name by reflection, so an unknown name throws as it
        /// does in GetTypeByName.
        /// </summary>
        public ItemWord(string _itemTypeName, string _name = "", string _desc = "")
        {
            CurItemType = ItemType.GetTypeByName(_itemTypeName);
            Name = _name;
            Desc = _desc;
        }
    }
}
