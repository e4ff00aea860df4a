/*
 * Read-only cooking configuration tables, each keyed by an int or by an enum such as CK_MenuType,
 * CK_Material or CK_ChefType, plus achievement tables. The lookup methods filter cookbooks by food
 * type or level, list all materials, select foods by a minutes value and build an effect string
 * for a menu.
 */
using System.Collections.Generic;

public interface ICookConfigData
{
	Dictionary<CK_MenuType, CookBook> CookBookDataMap
	{
		get;
	}

	Dictionary<int, CookTouch> CookTouchMap
	{
		get;
	}

	Dictionary<CK_Material, CookMaterial> CookMatDataMap
	{
		get;
	}

	Dictionary<int, CookLevel> CookLvDataMap
	{
		get;
	}

	Dictionary<int, CookAuto> CookAutoDataMap
	{
		get;
	}

	Dictionary<int, CookPan> CookPanDataMap
	{
		get;
	}

	Dictionary<int, AchieveStage> AchieveStageMap
	{
		get;
	}

	/// <summary>
	/// Maps each menu type to a list, so one menu can have several CookDelicious entries.
	/// </summary>
	Dictionary<CK_MenuType, List<CookDelicious>> CookDeliciousDataMap
	{
		get;
	}

	Dictionary<CK_FoodType, CookFoodType> CookFoodTypeDataMap
	{
		get;
	}

	Dictionary<CK_BookLevel, CookExpedite> CookExpediteDataMap
	{
		get;
	}

	Dictionary<CK_ChefType, CookChef> CookChefDataMap
	{
		get;
	}

	/// <summary>
	/// Has the same int-to-CookPan type as CookPanDataMap, so the compiler will not catch one used
	/// in place of the other.
	/// </summary>
	Dictionary<int, CookPan> CookPanMap
	{
		get;
	}

	Dictionary<int, CookShopItem> CookShopItemMap
	{
		get;
	}

	Dictionary<CK_Effect, FoodEffectLimit> FoodEffectLimitMap
	{
		get;
	}

	List<CookBook> GetLsByFoodType(CK_FoodType foodType);

	List<CookBook> GetLsByFoodLevel(CK_BookLevel level);

	List<CookMaterial> GetAllCookMats();

	/// <summary>
	/// Takes minutes as a float, so fractional values such as 1.5 can be passed.
	/// </summary>
	List<CookDelicious> GetOutlineFoods(float minutes);

	string GetFoodEffectStr(CookBook menu, CookDelicious _cookDelicious);

	Dictionary<int, CookTips> CookTipsMap
	{
		get;
	}

	/// <summary>
	/// Achievements are indexed three ways: by stage number, by AchieveType and by id. The first
	/// two hold lists, so one key can yield several achievements.
	/// </summary>
	Dictionary<int, List<Achievement>> AchieveDataMapByStage
	{
		get;
	}

	Dictionary<AchieveType, List<Achievement>> AchieveDataMap
	{
		get;
	}

	Dictionary<int, Achievement> AchieveDataMapByID
	{
		get;
	}
}
