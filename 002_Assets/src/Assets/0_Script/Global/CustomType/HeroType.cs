/*
 * Defines the six hero ids as integer constants and converts between them, their field names, and
 * the chip and cloth types tied to each hero. Both name lookups use reflection over the class's
 * public fields. The id-to-name direction builds cacheMap on its first call and reuses it after
 * that, while the name-to-id direction reads the field each time.
 */
using System.Collections.Generic;
namespace GameLogicNew.RoleLogicNew
{
    public class HeroType
    {
        public static readonly int TuTu = 1;
        public static readonly int TTFather = 2;
        public static readonly int TTMother = 3;
        public static readonly int ZhuangZhuang = 4;
        public static readonly int ShuaZi = 5;
        public static readonly int XiaoMei = 6;
        private static IDictionary<int, string> cacheMap;


        public static int GetTypeByName(string _typeName)
        {
            System.Type type = typeof(HeroType);
            // GetField returns null for a name that is not a public field, so GetValue then throws
            // a NullReferenceException instead of returning an id.
            System.Reflection.FieldInfo _type = type.GetField(_typeName);
            return (int)_type.GetValue(new HeroType());
        }
        public static string GetNameByType(int _type)
        {
            // After the first call, every lookup is served from cacheMap, with string.Empty passed
            // as the fallback for an id with no field.
            if (cacheMap != null) return cacheMap.GetValueByKey(_type, string.Empty);

            System.Type type = typeof(HeroType);
            // GetFields returns only the public fields, so cacheMap itself is skipped. The six ids
            // are distinct, so Add never meets a duplicate key.
            System.Reflection.FieldInfo[] _typeLst = type.GetFields();
            HeroType hero = new HeroType();

            cacheMap = new Dictionary<int, string>();
            for (int i = 0, max = _typeLst.Length; i < max; ++i)
            {
                cacheMap.Add((int)_typeLst[i].GetValue(hero), _typeLst[i].Name);
            }

            return cacheMap.GetValueByKey(_type, string.Empty);
        }


        public static int GetRoleTypeByChipType(ChipType _chipType)
        {
            // Only four chip types are named here. Every other chip type yields ShuaZi, and TuTu
            // is never returned.
            if (_chipType == ChipType.FatherChip) return TTFather;
            else if (_chipType == ChipType.MotherChip) return TTMother;
            else if (_chipType == ChipType.MeiXianChip) return XiaoMei;
            else if (_chipType == ChipType.SugarChip) return ZhuangZhuang;
            else return ShuaZi;
        }


        public static int GetRoleTypeByClothType(ChipType _chipType)
        {
            // Each hero owns the A, B and S grades of one cloth. For example, MotherCloth_B yields
            // TTMother, and a non-cloth type throws with the type in the message.
            if (_chipType == ChipType.SonCloth_A || _chipType == ChipType.SonCloth_B || _chipType == ChipType.SonCloth_S) return TuTu;
            else if (_chipType == ChipType.BHFatherCloth_A || _chipType == ChipType.BHFatherCloth_B || _chipType == ChipType.BHFatherCloth_S) return TTFather;
            else if (_chipType == ChipType.MotherCloth_A || _chipType == ChipType.MotherCloth_B || _chipType == ChipType.MotherCloth_S) return TTMother;
            else if (_chipType == ChipType.MeiXianCloth_A || _chipType == ChipType.MeiXianCloth_B || _chipType == ChipType.MeiXianCloth_S) return XiaoMei;
            else if (_chipType == ChipType.SuagrCloth_A || _chipType == ChipType.SuagrCloth_B || _chipType == ChipType.SuagrCloth_S) return ZhuangZhuang;
            else if (_chipType == ChipType.XiaoMingCloth_A || _chipType == ChipType.XiaoMingCloth_B || _chipType == ChipType.XiaoMingCloth_S) return ShuaZi;
            else throw new System.Exception("ClothType Error:\t\t" + _chipType);
        }
    }
}
