/*
 * Static membership tests and helpers for reward item kinds. Each category is either a fixed list
 * checked with Contains or an inclusive range of the raw enum value. The count helpers add up a
 * collected-items map over a single list. The lists are public static List instances, so any
 * change made to them elsewhere changes the results of the tests that read them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StudyItemTool
{
    /// <summary>
    /// Number items; IsNumer, GetCollectedNumerNum and RndOneNumer all read this list.
    /// </summary>
    public static IList<StudyItemType> NumLst = new List<StudyItemType>()
                                                    {
                                                        StudyItemType.ONE,
                                                        StudyItemType.TWO,
                                                        StudyItemType.THREE,
                                                        StudyItemType.FOUR,
                                                        StudyItemType.FIVE,
                                                        StudyItemType.SIX,
                                                        StudyItemType.SEVEN,
                                                        StudyItemType.EIGHT,
                                                        StudyItemType.NINE,
                                                        StudyItemType.TEN};


    /// <summary>
    /// Order matters here: RndOneFruit only draws from the first Count - 3 entries.
    /// </summary>
    public static IList<StudyItemType> MaterialLst = new List<StudyItemType>()
                                                        {
                                                            StudyItemType.Veget,
                                                            StudyItemType.Meat,
                                                            StudyItemType.Egg,
                                                            StudyItemType.Milk,
                                                            StudyItemType.Chicken,
                                                            StudyItemType.Fruit,
                                                            StudyItemType.Fish,
                                                            StudyItemType.Lobster,
                                                            StudyItemType.Turkey,
                                                            StudyItemType.Beef};
    public static IList<StudyItemType> ChipLst = new List<StudyItemType>()
                                                    {
                                                        StudyItemType.MotherChip,
                                                        StudyItemType.FatherChip,                                                    
                                                        StudyItemType.XiaoMingChip, 
                                                        StudyItemType.SugarChip,
                                                        StudyItemType.MeiXianChip,
                                                    };
    /// <summary>
    /// Backs IsTicket; holds the Cu, Ag and Au study items.
    /// </summary>
    public static IList<StudyItemType> TicketLst = new List<StudyItemType>()
                                                       {
                                                           StudyItemType.Cu,
                                                           StudyItemType.Ag,
                                                           StudyItemType.Au
                                                       };
    /// <summary>
    /// ItemLst, ClothLst, LevelItemLst and VIPLst hold ChipType values, unlike the StudyItemType
    /// lists above, so they test a different enum.
    /// </summary>
    public static IList<ChipType> ItemLst = new List<ChipType>()
                                                {
                                                    ChipType.IBDash,
                                                    ChipType.IBMoreHP,
                                                    ChipType.IBPlane,
                                                    ChipType.IPDash,
                                                    ChipType.IPHealHP,
                                                    ChipType.IPShield,
                                                    ChipType.IPJump
                                                };

    public static IList<ChipType> ClothLst = new List<ChipType>()
                                                {
                                                    ChipType.SonCloth_A ,
                                                    ChipType.MotherCloth_A ,
                                                    ChipType.XiaoMingCloth_A ,
                                                    ChipType.SuagrCloth_A,
                                                    ChipType.BHFatherCloth_A,
                                                    ChipType.MeiXianCloth_A,
                                                    ChipType.SonCloth_B ,
                                                    ChipType.MotherCloth_B ,
                                                    ChipType.XiaoMingCloth_B ,
                                                    ChipType.SuagrCloth_B,
                                                    ChipType.BHFatherCloth_B,
                                                    ChipType.MeiXianCloth_B,
                                                    ChipType.SonCloth_S ,
                                                    ChipType.MotherCloth_S ,
                                                    ChipType.XiaoMingCloth_S ,
                                                    ChipType.SuagrCloth_S,
                                                    ChipType.BHFatherCloth_S,
                                                    ChipType.MeiXianCloth_S
                                                };

    public static IList<ChipType> LevelItemLst = new List<ChipType>()
                                                     {
                                                         ChipType.IBExCoin,
                                                         ChipType.IBExHP,
                                                         ChipType.IBExScore
                                                     };

    public static IList<ChipType> VIPLst = new List<ChipType>(){
        ChipType.VIP_1,
        ChipType.VIP_2,
        ChipType.VIP_3
    };

    /// <summary>
    /// Adds the counts of every entry whose key is in MaterialLst and skips all other keys. An
    /// empty map gives 0; {Veget:2, Meat:3, ONE:5} gives 5.
    /// </summary>
    public static int GetCollectedFruitNum(IDictionary<StudyItemType, Int> _map)
    {
        int total = 0;
        foreach (KeyValuePair<StudyItemType, Int> kv in _map)
        {


            if (MaterialLst.Contains(kv.Key)){
                total+= kv.Value;
            }

        }

        return total;
    }

    /// <summary>
    /// Same sum over NumLst keys; {ONE:5, TWO:1, Veget:2} gives 6.
    /// </summary>
    public static int GetCollectedNumerNum(IDictionary<StudyItemType, Int> _map)
    {
        int total = 0;
        foreach (KeyValuePair<StudyItemType, Int> kv in _map)
        {


            if (NumLst.Contains(kv.Key))
            {
                total += kv.Value;
            }

        }

        return total;
    }

    public static StudyItemType RndOneFruit()
    {
        // Random.Range with int arguments excludes the upper bound. With the 10 materials it draws
        // indexes 0 to 6 (Veget through Fish), and Lobster, Turkey and Beef are never picked.
        return MaterialLst[UnityEngine.Random.Range(0, MaterialLst.Count - 3)];
    }
    public static StudyItemType RndOneNumer()
    {
        // The exclusive upper bound NumLst.Count means any of the 10 number items can be drawn.
        return NumLst[UnityEngine.Random.Range(0, NumLst.Count)];
    }
    public static bool IsNumer(StudyItemType _siType)
    {
        return NumLst.Contains(_siType);
    }
    public static bool IsFruit(StudyItemType _siType)
    {
        return MaterialLst.Contains(_siType);
    }

    public static bool IsChip(StudyItemType _siType){
        return ChipLst.Contains(_siType);
    }

    public static bool IsTicket(StudyItemType _siType){
        return TicketLst.Contains(_siType);
    }


    public static bool IsItem(ChipType _siType){
        return ItemLst.Contains(_siType);
    }


    /// <summary>
    /// 获取食物菜肴
    /// </summary>
    public static bool IsFoodMenu(ChipType _chipType)
    {      
        int cType = (int)_chipType;

        // Inclusive range test on the raw enum value: 301 and 336 match, 300 and 337 do not.
        return cType >= 301 && cType <= 336;

    }

    /// <summary>
    /// 获取食物合成材料
    /// </summary>
    public static bool IsFoodMat(ChipType _chipType)
    {       
        int cType = (int)_chipType;
        // Inclusive range from 601 to 610 on the raw value, so exactly ten values match.
        return cType >= 601 && cType <= 610;
    }

    public static bool IsCloth(ChipType _siType)
    {
        return ClothLst.Contains(_siType);
    }

    public static bool IsLevelItem(ChipType _siType){
        return LevelItemLst.Contains(_siType);
    }

    /// <summary>
    /// 判断是否是鸡蛋拼图或者金蛋
    /// </summary>
    public static bool IsJDROrCR(ChipType _chipType)
    {
        // Tests the enum member's name, not its value. A value with no named member turns into a
        // number string in ToString and never matches.
        return _chipType.ToString().StartsWith("CR_") || _chipType.ToString().StartsWith("JDR_");
    }

    public static bool IsEntity(ChipType _chipType)
    {
        // Any value of 10000 or above counts, with no upper limit.
        return (int)_chipType >= 10000;
    }


	/// <summary>
	/// 判断是否是食物材料 -- 水果
	/// </summary>
	public static bool IsFruitFoodMaterial(StudyItemType Type)
	{
		// Casts a StudyItemType rather than a ChipType and matches the inclusive range 301 to 310.
		int cType = (int)Type;
		return cType >= 301 && cType <= 310;
	}

    public static bool IsVIP(ChipType _chipType)
    {
        return VIPLst.Contains(_chipType);
    }

}
