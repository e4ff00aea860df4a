/*
 * Player-side cooking state: coin and gem counters, material counts, menu flags, cook level and
 * experience, stove cooking jobs and kitchenware level. InitConfigInfo receives the
 * ICookConfigData tables.
 */
using System;
using System.Collections.Generic;

public interface ICookLocalData
{
	void InitConfigInfo(ICookConfigData _cookConfigData);

	bool FirstLoginGame
	{
		get;
	}

	bool FirstShowGetLevel5
	{
		get;
		set;
	}

	int GetCoinNumber
	{
		get;
		set;
	}

	int GetGemNumber
	{
		get;
		set;
	}

	int FullCoinNumber
	{
		get;
		set;
	}

	int FullGemNumber
	{
		get;
		set;
	}

	Dictionary<CK_Material, int> MatMap
	{
		get;
	}

	int UpdateMaterialNum(CK_Material type, int num);

	int GetMaterialNum(CK_Material type);

	Dictionary<CK_MenuType, bool> FoodMenuMap
	{
		get;
	}

	/// <summary>
	/// HasMenu/SetMenu and HasMenuCooked/SetMenuCooked are two separate query-and-set pairs for
	/// each menu type.
	/// </summary>
	bool HasMenu(CK_MenuType type);

	bool HasMenuCooked(CK_MenuType type);

	void SetMenu(CK_MenuType type);

	void SetMenuCooked(CK_MenuType type);

	/// <summary>
	/// CookLevel has no setter, unlike CookExp.
	/// </summary>
	int CookLevel
	{
		get;
	}

	int CookExp
	{
		get;
		set;
	}

	/// <summary>
	/// Returns a bool and also takes an Action callback.
	/// </summary>
	bool StartCreateFood(NFoodInfo foodInfo, CookDelicious _food, Action _callback);

	void StartAutoCreateFood(NCookStove stove);

	/// <summary>
	/// This overload names the menu to cook on the stove; the other overload takes only the stove.
	/// </summary>
	void StartAutoCreateFood(CK_MenuType menu, NCookStove stove);

	void CompleteImmediately(NFoodInfo type);

	/// <summary>
	/// Returns a ZRow that pairs an int with a DateTime, for a stove type given as an int.
	/// </summary>
	ZRow<int, DateTime> GetCreateFoodTime(int stoveType);

	NFoodInfo GetCreateFoodInfo(NCookStove _stove);

	int CurKitchenwareLevel
	{
		get;
	}

	NCookStove CurCookStove
	{
		get;
		set;
	}

	CK_ChefType StoveChefType
	{
		get;
		set;
	}

	/// <summary>
	/// The level step defaults to 1; UpgradeKware2MaxLevel and IsKwareMaxLv cover the top level.
	/// </summary>
	void UpgradeKwareLevel(int _level = 1);

	void UpgradeKware2MaxLevel();

	string GetNextKWareLevel();

	bool IsKwareMaxLv
	{
		get;
	}

	float GetNextLevelDesTime();

	ChipType GetChipType();

	int GetPrice();

	int PolishMatrialNeed(CookBook type, CookChef chef, bool polish = false);

	void CookTimeAddOneSecond(int second);
}
