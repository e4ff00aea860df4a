//UI打图集dicMultiRawImage 的key
public enum ATLAS_TYPE
{
    // 空
    NONE,
    /// <summary>
    /// Members have no explicit values, so they count up from NONE = 0: MAIN_ATLAS is 1 and
    /// AT_PK_ATLAS ends at 35. Inserting a member anywhere shifts every later value.
    /// </summary>
    [EnumDesc("MainPanelAtlas")] MAIN_ATLAS, //主界面图集
    [EnumDesc("ItemAboutPanelAtlas")] ITEM_ATLAS,//道具界面图集
    [EnumDesc("TutorialAtlas")] TUTORIAL_ATLAS,//新手引导图集
    /// <summary>
    /// Names and values do not line up here: ADD4_ATLAS is 4, ADD3_ATLAS is 5, ADD2_ATLAS is 8 and
    /// ADD1_ATLAS is 10.
    /// </summary>
    [EnumDesc("AddAtlas4")] ADD4_ATLAS,
    [EnumDesc("AddAtlas3")] ADD3_ATLAS,
    [EnumDesc("OtherPanel")] OTHER_ATLAS,
    [EnumDesc("CharacterPanelAtlas")] CHARACTER_ATLAS,
    [EnumDesc("AddAtlas2")] ADD2_ATLAS,
    [EnumDesc("ADAtlas")] AD_ATLAS,
    [EnumDesc("AddAtlas1")] ADD1_ATLAS,
    [EnumDesc("Extra")] EXTRA_ATLAS,
    [EnumDesc("TrueAwardAtlas")] TRUEAWARD_ATLAS,
    [EnumDesc("TrueAwardAtlas2")] TRUEAWARD2_ATLAS,
    [EnumDesc("ActivityAtlas")] ACTIVITY_ATLAS,
    [EnumDesc("AddAtlas5")] ADD5_ATLAS,
    [EnumDesc("AddAtlas6")] ADD6_ATLAS,
    [EnumDesc("AddAtlas7")] ADD7_ATLAS,
    [EnumDesc("BGAtlas1")] BG1_ATLAS,
    [EnumDesc("BGAtlas2")] BG2_ATLAS,
    [EnumDesc("IronManGiftAtlas")] IRONMANGIFT_ATLAS,
    [EnumDesc("LevelMap1")] LEVEL1_ATLAS,
    [EnumDesc("LevelMap2")] LEVEL2_ATLAS,
    [EnumDesc("MudAtlas")] MUD_ATLAS,
    [EnumDesc("MudOnlyAtlas")] MUDONLY_ATLAS,
    [EnumDesc("TrueAwardAtlas3")] TRUEAWARD3_ATLAS,

    //------分割线

    //------大图（分割）
    [EnumDesc("At_CookMaterial")] AT_COOKMATERIAL_ATLAS,
    [EnumDesc("At_CharacterPanel")]AT_CHARACTERPANEL_ATLAS,
    [EnumDesc("Common")]AT_COMMON_ATLAS,

    [EnumDesc("FoodAtlas")]FOOD_ATLAS,
    [EnumDesc("CookChefAtlas")] COOKCHEF_ATLAS,
    /// <summary>
    /// BGKITCHEN_ATLAS (31) and BGMAIN_ATLAS (32) carry the same description text, BigBG2, and
    /// differ only in value.
    /// </summary>
    [EnumDesc("BigBG2")]BGKITCHEN_ATLAS,
    [EnumDesc("BigBG2")]BGMAIN_ATLAS,

    //游戏名字
    [EnumDesc("At_Game")]At_GAME_ATLAS,
    [EnumDesc("At_CookKitchen")]At_COOKKITCHEN_ATLAS,
    [EnumDesc("At_Pk")]AT_PK_ATLAS,
}
