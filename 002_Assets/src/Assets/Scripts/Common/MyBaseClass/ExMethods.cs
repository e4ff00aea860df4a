/*
 * Extension methods that classify `ChipType` and `StudyItemType` values by forwarding each call to
 * `StudyItemTool`, so callers can write `type.IsVIP()` instead of calling the tool directly. Some
 * `ChipType` overloads cast the value to `StudyItemType` before forwarding, which keeps the
 * numeric value. `ExchangeType` is the only method that computes its result here instead of
 * forwarding.
 */
using UnityEngine;

public static class ExMethods {
	
	public static bool IsRoleChip( this StudyItemType _type )
	{
		return StudyItemTool.IsChip( _type );
	}
    public static bool IsRoleChip(this ChipType _type)
    {
        // The cast keeps the underlying number, so the check runs on the `StudyItemType` that has
        // the same numeric value as this `ChipType`.
        return StudyItemTool.IsChip( ( StudyItemType )_type );
    }
    public static bool IsTicket(this ChipType _type )
    {
        return StudyItemTool.IsTicket((StudyItemType)_type);
    }
    public static bool IsItem(this ChipType _type )
    {
        return StudyItemTool.IsItem( _type );
    }
    public static bool IsFoodMat(this ChipType _type )
    {
        return StudyItemTool.IsFoodMat( _type );
    }
    public static bool IsFoodMenu(this ChipType _type )
    {
        return StudyItemTool.IsFoodMenu( _type );
    }
    public static bool IsCloth(this ChipType _type)
    {
        return StudyItemTool.IsCloth( _type );
    }
    public static bool IsLevelItem(this ChipType _type)
    {
        return StudyItemTool.IsLevelItem( _type );
    }
    public static bool IsFruit(this StudyItemType _type)
    {
        return StudyItemTool.IsFruit( _type );
    }
    public static bool IsVIP(this ChipType _type)
    {
        return StudyItemTool.IsVIP(_type);
    }
    public static CK_Material ExchangeType(this StudyItemType _type)
    {
        // Keeps the last two decimal digits of the numeric value: a `StudyItemType` worth 1203
        // becomes `CK_Material` 3, and 1300 becomes 0. A negative value gives a negative remainder
        // in C#.
        return (CK_Material)((int)_type % 100);
    }



    public static bool IsFoodMaterial(this StudyItemType _type)
    {
        return StudyItemTool.IsFruitFoodMaterial(_type);
    }

   

    public static bool IsNumer(this StudyItemType _type)
    {
        return StudyItemTool.IsNumer(_type);
    }

    /// <summary>
    /// 姐裙&&CR
    /// </summary>
    /// <param name="_chipType"></param>
    /// <returns></returns>
    public static bool IsJDROrCR(this ChipType _chipType)
    {
        return StudyItemTool.IsJDROrCR(_chipType);
    }

    public static bool IsEntity(this ChipType _chipType)
    {
        return StudyItemTool.IsEntity(_chipType);
    }

}
