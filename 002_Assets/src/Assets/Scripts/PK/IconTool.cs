// 图标精灵名：角色头像、新角色、冠军、目标、货币与道具图标
public static class IconTool
{
	public static string GetRoleIconName(int _role, string _suffix = "")
	{
		// Names are plain concatenation: role 3 with suffix "_s" gives "Role3_s".
		return "Role" + _role + _suffix;
	}

	public static string GetRoleIconName(PKNPCType _role, string _suffix = "")
	{
		return GetRoleIconName((int)_role, _suffix);
	}

	public static string GetRoleHeadName(int _role, string _suffix = "")
	{
		return "Head" + _role + _suffix;
	}

	public static string GetNewRoleIconName(int _role, string _suffix = "")
	{
		return "NewRole" + _role + _suffix;
	}

	// 第一个赛区用基础名，其余赛区在基础名后加编号
	public static string GetChampionIconName(int _modelId, string _baseName)
	{
		// Model 3 with base "Cup" gives "Cup3"; 0 or a negative id gives the base name.
		return _modelId <= 1 ? _baseName : _baseName + _modelId;
	}

	public static string GetGoalIconName(int _themeId, string _suffix = "")
	{
		return "Goal" + _themeId + _suffix;
	}

	// 食材目标（501 起依次对应 CK_Material 的蔬菜…牛肉）用食材图标
	public static string GetGoalIconName(LEVEL_GOAL_TYPE _type)
	{
		// COLLECT_VEGET maps to Veget and each later goal value to the next material by the same
		// offset, so both enums must keep matching order.
		return ((CK_Material)((int)_type - (int)LEVEL_GOAL_TYPE.COLLECT_VEGET + (int)CK_Material.Veget)).GetFoodMatIconName();
	}

	// PK 界面的货币图标（比分界面按 "Icon_Candy" 定宽）
	public static string GetIconName(CURRENCY_TYPE _type)
	{
		// Every type other than GEM gets the gold icon.
		return _type == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold";
	}

	public static string GetIconName(StudyItemType _type)
	{
		// The enum member's name is used unchanged as the sprite name.
		return _type.ToString();
	}
}
