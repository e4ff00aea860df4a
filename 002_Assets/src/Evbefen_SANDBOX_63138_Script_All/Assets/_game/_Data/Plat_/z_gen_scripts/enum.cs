/// <summary>
/// Declares the integer-coded enumerations that game code shares for road pieces, scenes, roles,
/// items, skills, tutorials, weapons and store states, plus animation and tween enums and a family
/// of callback delegates. Nearly every member has an explicit value, so its number stays the same
/// even if members are reordered, and int casts depend on those numbers. Several pairs of enums use
/// matching numbers so that a value can be cast from one to the other. Nothing here holds state or
/// runs logic.
/// </summary>
public enum RoadOramentalType{
	/// <summary>
	/// The values cover 1 through 103 with no gaps but are declared out of numeric order, and each
	/// name ends in its own number. No member has the value 0, so a default-initialised field of
	/// this type matches no name.
	/// </summary>
	yeshulin_31 = 31,
	xiaomuwu_32 = 32,
	matoufanchuan_33 = 33,
	lantangyi_34 = 34,
	hongtangyi_35 = 35,
	BH_C_Yeshu_36 = 36,
	BH_C_SunLoungersi_R_37 = 37,
	BH_C_SunLoungersi_B_38 = 38,
	BH_C_Ship_39 = 39,
	Water_56 = 56,
	FruitCarStill_66 = 66,
	SandCastle_67 = 67,
	Hongsan_89 = 89,
	Lansan_90 = 90,
	JumpingCastle_10 = 10,
	LuDeng_12 = 12,
	Nest_13 = 13,
	Gate_14 = 14,
	PirateBoat_15 = 15,
	PirateBoat2_16 = 16,
	Carrouse_17 = 17,
	ShuZhuang_28 = 28,
	TreeFunky_29 = 29,
	TreeGreen_30 = 30,
	MushroomR_40 = 40,
	MushroomB_41 = 41,
	Tire_42 = 42,
	Grass_43 = 43,
	Bench_new_44 = 44,
	Stone_45 = 45,
	Zhuangshi_Fukongdao_1_58 = 58,
	Zhuangshi_Fukongdao_2_59 = 59,
	Zhuangshi_hehua_1_60 = 60,
	Zhuangshi_xiaohe_1_61 = 61,
	Zhuangshi_Yunduo_1_62 = 62,
	Shanlan_63 = 63,
	TeaCup_64 = 64,
	WoodBridge_65 = 65,
	Grass2_68 = 68,
	flower_7 = 7,
	RoadCliff_85 = 85,
	tengman_86 = 86,
	tengman2_87 = 87,
	Train1_91 = 91,
	Train2_92 = 92,
	Totems_p4_O_100 = 100,
	Totems_p5_O_101 = 101,
	Cake_O_102 = 102,
	BreadShip_Animation_103 = 103,
	BgFlowers_c1_Hev_18 = 18,
	BgFlowers_c2_Hev_19 = 19,
	BgFlowers_c3_Hev_20 = 20,
	BgFlowers_p1_Hev_21 = 21,
	BgFlowers_p2_Hev_22 = 22,
	BgFlowers_p3_Hev_71 = 71,
	Island_Hev_72 = 72,
	Pudding_Hev_73 = 73,
	PumpkinShip_Animation_74 = 74,
	Throne_bak_Hev_75 = 75,
	Throne_Hev_76 = 76,
	Tree_Hev_77 = 77,
	Byobu_O_78 = 78,
	Lollipop_Long_O_79 = 79,
	Lollipop_Mid_O_80 = 80,
	Sugartiger_O_81 = 81,
	Table_O_82 = 82,
	Totems_p1_O_83 = 83,
	Totems_p2_O_84 = 84,
	Totems_p3_O_99 = 99,
	fish1_1 = 1,
	fish2_2 = 2,
	fish3_3 = 3,
	fish4_4 = 4,
	fish5_5 = 5,
	fish6_6 = 6,
	Cofee_11 = 11,
	Shop_23 = 23,
	Shop2_24 = 24,
	Zuhe1_25 = 25,
	Zuhe2_26 = 26,
	Zuhe3_27 = 27,
	Snowman_R_46 = 46,
	Snowman_W_47 = 47,
	Snowman_B_48 = 48,
	Gift_Box_B_49 = 49,
	Gift_Box_B2_50 = 50,
	Gift_Box_W_51 = 51,
	Gift_Box_Y_52 = 52,
	Gift_Box_R_53 = 53,
	Christmastree_54 = 54,
	SnowLamp_55 = 55,
	Zhuangshi_deng_1_57 = 57,
	Noel_Board_69 = 69,
	Snowball_big_70 = 70,
	RoadCliffSnow_88 = 88,
	Hoom_8 = 8,
	Chenbao_93 = 93,
	Ponsettia_94 = 94,
	Colorball_95 = 95,
	SantaClaus_96 = 96,
	Tree_G_97 = 97,
	Tree_D_98 = 98,
	IceCreamTower_9 = 9,
}

public enum RoadScene{
	SCENE_FOREST = 1,
	SCENE_SEA = 2,
	SCENE_SNOW = 3,
	SCENE_PLANE = 4,
	SCENE_PK = 5,
	SCENE_LEVEL = 6,
}

public enum RoadShapeType{
	ROAD_NONE = 0,
	ROAD_WALL = 1,
	ROAD_HIGH = 2,
	ROAD_LOW = 3,
	ROAD_SNOW = 4,
	/// <summary>
	/// Each transition code has two digits, the source shape first and the target second, using the
	/// single-shape numbers (WALL 1, HIGH 2, LOW 3, SNOW 4). For example, ROAD_LOW_TO_SNOW is 3
	/// followed by 4, giving 34. Same-shape pairs such as 11 have no member.
	/// </summary>
	ROAD_WALL_TO_HIGH = 12,
	ROAD_WALL_TO_LOW = 13,
	ROAD_WALL_TO_SNOW = 14,
	ROAD_LOW_TO_WALL = 31,
	ROAD_LOW_TO_HIGH = 32,
	ROAD_LOW_TO_SNOW = 34,
	ROAD_HIGH_TO_WALL = 21,
	ROAD_HIGH_TO_LOW = 23,
	ROAD_HIGH_TO_SNOW = 24,
	ROAD_SNOW_TO_WALL = 41,
	ROAD_SNOW_TO_HIGH = 42,
	ROAD_SNOW_TO_LOW = 43,
	/// <summary>
	/// PLANE and PORTAL sit outside the two-digit transition scheme and keep single-digit codes, so
	/// they cannot collide with a transition.
	/// </summary>
	ROAD_PLANE = 8,
	ROAD_PORTAL = 9,
}

public enum RoadSideMonsterType{
	DRAGON = 0,
	WEREWOLF = 1,
	HEN = 2,
	RABBIT = 3,
	SeaHorse = 4,
	Starfish = 5,
	JellyFish = 6,
	LadyBird = 7,
	/// <summary>
	/// The value 8 has no member, so the random entries start at 9.
	/// </summary>
	RandomMonster1 = 9,
	RandomMonster2 = 10,
}

public enum RoadType{
	ROAD_NONE = 0,
	ROAD_LEFT = 1,
	ROAD_RIGHT = 2,
	ROAD_BOTH_TURN = 3,
}

public enum Role{
	Son1 = 1,
	Son2 = 2,
	Father = 3,
	Mother = 4,
	Host = 5,
	Xiaoming = 6,
	Meixian = 7,
	Tiemianxia = 8,
	Dudu = 9,
	Wolf = 10,
	Snake = 11,
	Bale = 12,
	Guangtou = 13,
}

public enum RoleMoveType{
	None = 0,
	Foward = 1,
	FollowPoint = 2,
}

public enum RoleType{
	Role1 = 1,
	Role2 = 2,
	Role3 = 3,
	Role4 = 4,
	Role5 = 5,
	Role6 = 6,
	/// <summary>
	/// Each NPC value is the matching role number plus ten (Npc3 is 13). The values 7 to 10 have no
	/// member.
	/// </summary>
	Npc1 = 11,
	Npc2 = 12,
	Npc3 = 13,
	Npc4 = 14,
	Npc5 = 15,
	Npc6 = 16,
}

public enum SHOWCASE_ITEM{
	/// <summary>
	/// Unlike most enums here, this one starts at 0, so default(SHOWCASE_ITEM) is ONE_DUDU.
	/// </summary>
	ONE_DUDU = 0,
	TWO_DAD = 1,
	THREE_MOM = 2,
	FOUR_IRONMAN = 3,
	FIVE_MEIXIAN = 4,
	SIX_CANDY = 5,
	SEVEN_KENAN = 6,
	EIGHT_SPACE = 7,
	NINE_DUDU = 8,
	TEN_DAD = 9,
}

public enum SLOT_STATE{
	STAY = 1,
	FAST = 2,
	SLOW = 3,
}

/// <summary>
/// The values are powers of two, so they can be combined with bitwise OR. For example, STAR_1 |
/// STAR_3 is 5, and HasFlag(STAR_3) is true for it. No member is 0, so "no stars" is the unnamed
/// value 0.
/// </summary>
[System.Flags]
public enum STAR_TYPE{
	STAR_1 = 1,
	STAR_2 = 2,
	STAR_3 = 4,
}

public enum SceneItemType{
	Magnet = 0,
	Dash = 1,
	Jump = 2,
	Treasure = 3,
	Gem = 4,
	Nothing = 5,
	Planee = 6,
	HealHP = 7,
	Lottery = 8,
	Shield = 9,
	Titan = 10,
	Lightning = 11,
}

public enum SceneObj_Base_Type{
	OBJ_BIRD = 1,
	OBJ_TORCH = 2,
	OBJ_STONE1 = 3,
	OBJ_STONE2 = 4,
	OBJ_TREE = 5,
	OBJ_CRYSTAL = 6,
	OBJ_CARROUSEL = 7,
	OBJ_PIRATEBOAT = 8,
}

public enum SceneObj_ID{
	BUILDING_1 = 1,
	BUILDING_2 = 2,
	TREE_LARGE_1 = 3,
	TREE_LARGE_2 = 4,
	TREE_LARGE_3 = 5,
	STONE_SMALL_1 = 6,
	STONE_MIDDLE_1 = 7,
	STONE_LARGE_1 = 8,
	STONE_LARGE_2 = 9,
	TORCH_SMALL_1 = 10,
	TORCH_MIDDLE_1 = 11,
	BIRD_1 = 12,
	CRYSTAL_1 = 13,
}

public enum SceneType{
	Normal = 1,
	OutSpace = 2,
	Sea = 3,
}

public enum ScenesType{
	Normal = 1,
	Trans = 2,
	Sea = 3,
	Beach = 4,
	Forest = 5,
	Snow = 6,
}

public enum SectionShapeType{
	/// <summary>
	/// These three values equal ROAD_WALL, ROAD_HIGH and ROAD_LOW in RoadShapeType, so a cast keeps
	/// the shape. For example, LOW (3) becomes ROAD_LOW (3).
	/// </summary>
	WALL = 1,
	HIGH = 2,
	LOW = 3,
}

public enum SectionType{
	/// <summary>
	/// The values are not in declaration order, and only SECTION_NONE is 0, so it is the default
	/// value for the type.
	/// </summary>
	SECTION_NONE = 0,
	SECTION_PLANE = 100,
	SECTION_LOW_COMPLETE = 14,
	SECTION_NORMAL_COMPLETE = 1,
	SECTION_SNOW_COMPLETE = 20,
	SECTION_TRANS_1 = 31,
	SECTION_HIGH_COMPLETE = 8,
}

public enum SkillBehaviorType{
	None = 0,
	SkillBehaviorNormal = 1,
	SkillBehaviorGenerade = 2,
	SkillBehaviorSummon = 3,
	SkillBehaviorShapeChange = 4,
	SkillBehaviorBullet = 5,
	SkillBehaviorTurn = 6,
	SkillBehaviorJump = 7,
}

public enum SkillTurnChineseType{
	/// <summary>
	/// The values 0 to 3 line up one-to-one with SkillTurnType, so casting between the two enums
	/// keeps the matching lane choice.
	/// </summary>
	换到左道 = 0,
	换到中道 = 1,
	换到右道 = 2,
	随机换道 = 3,
}

public enum SkillTurnType{
	Left = 0,
	Milddle = 1,
	Right = 2,
	Randomm = 3,
}

public enum SkillType{
	None = 0,
	EndlessAddLantern = 1,
	AddLantern = 2,
	Revive = 3,
	ScoreBuff = 4,
	ScoreBuff2 = 5,
	CoinBuff = 6,
	MoreTime4Item = 7,
	Anim2Fruit = 8,
	ExCoin = 9,
	SkillNew = 10,
	HealHP = 11,
	Shield = 12,
	ShieldAdd = 13,
	AddHpSecond = 14,
	BossKiller = 15,
	JumpAdd = 16,
	EndlessDash = 17,
	EndlessCoinBuff = 18,
	EndlessScoreBuff = 19,
	FreeDailyAnswer = 20,
	ExTicket = 21,
	ReviveHp = 22,
	FruitExScore = 23,
}

public enum StoreKitTransactionState{
	/// <summary>
	/// The numbering follows the order of StoreKit's transaction states, so an integer state
	/// reported by StoreKit can be cast straight to this enum.
	/// </summary>
	Purchasing = 0,
	Purchased = 1,
	Failed = 2,
	Restored = 3,
	Deferred = 4,
}

public enum StudyItemType{
	/// <summary>
	/// The values are grouped by range: numbers 1 to 10, then bands starting at 100, 200, 300,
	/// 1001, 2000, 3000, 4000 and 10000. Code that compares by range depends on these bands staying
	/// separate.
	/// </summary>
	None = 0,
	ONE = 1,
	TWO = 2,
	THREE = 3,
	FOUR = 4,
	FIVE = 5,
	SIX = 6,
	SEVEN = 7,
	EIGHT = 8,
	NINE = 9,
	TEN = 10,
	APPLE_GOLDEN = 100,
	APPLE_GREEN = 101,
	APPLE_RED = 102,
	BANARA = 110,
	PEAR = 120,
	CHERRY = 130,
	WATERMELON = 140,
	WATERMELON_HALF = 141,
	YellowStar = 200,
	RainbowStar = 201,
	Veget = 301,
	Meat = 302,
	Egg = 303,
	Milk = 304,
	Chicken = 305,
	Fruit = 306,
	Fish = 307,
	Lobster = 308,
	Turkey = 309,
	Beef = 310,
	PAN = 1001,
	MotherChip = 2000,
	FatherChip = 2001,
	XiaoMingChip = 2002,
	SugarChip = 2003,
	MeiXianChip = 2004,
	/// <summary>
	/// These three values are the TICKET_TYPE values plus 3000. For example, Ag 3001 minus 3000
	/// gives TICKET_TYPE.Ag (1).
	/// </summary>
	Cu = 3000,
	Ag = 3001,
	Au = 3002,
	LANTERN = 4000,
	Coin = 10000,
	Gem = 10001,
	DelicacyCoin = 10002,
}

public enum SummonAppearChineseType{
	/// <summary>
	/// The values 0 to 2 line up one-to-one with SummonAppearType.
	/// </summary>
	普通 = 0,
	位置变化 = 1,
	大小变化 = 2,
}

public enum SummonAppearType{
	None = 0,
	AppearPosType = 1,
	AppearScaleType = 2,
}

public enum SummonChineseType{
	/// <summary>
	/// The values 0 to 3 line up one-to-one with SummonType, so a cast maps each member to the
	/// member with the same position.
	/// </summary>
	障碍物 = 0,
	StudyItem = 1,
	Item = 2,
	金币 = 3,
}

public enum SummonType{
	SummonObstacle = 0,
	SummonStudyItem = 1,
	SummonItem = 2,
	SummonCoin = 3,
}

public enum TD_GIFT_TYPE{
	/// <summary>
	/// Each member carries a display string through EnumDescAttribute. The enum itself still stores
	/// only the number.
	/// </summary>
	[EnumDescAttribute("名侦探礼包")]
	KENAN = 0,
	[EnumDescAttribute("女神大礼包")]
	GODDNESS = 1,
	[EnumDescAttribute("男神大礼包")]
	GOD = 2,
	[EnumDescAttribute("爱心大礼包")]
	LOVE = 3,
	[EnumDescAttribute("盛夏特惠")]
	SUMMER = 4,
	[EnumDescAttribute("电玩小子礼包")]
	PLAYBOY = 5,
	[EnumDescAttribute("王牌小丑礼包")]
	CLOWN = 6,
	[EnumDescAttribute("刑天战神礼包")]
	MARS = 7,
	[EnumDescAttribute("魔法礼服礼包")]
	MAGIC = 8,
}

public enum TICKET_TYPE{
	[EnumDescAttribute("铜转盘")]
	Cu = 0,
	[EnumDescAttribute("银转盘")]
	Ag = 1,
	[EnumDescAttribute("金转盘")]
	Au = 2,
}

public enum TIME_DRIVE_TYPE{
	/// <summary>
	/// Each value equals the multiple in its name, from 1 for NORMAL to 4 for QUAD_NORMAL.
	/// </summary>
	NORMAL = 1,
	DOUBLE_NORMAL = 2,
	TRIPLE_NORMAL = 3,
	QUAD_NORMAL = 4,
}

public enum TUTORIAL_MESSAGE{
	SHOW_TIP_UP = 0,
	SHOW_TIP_LEFT = 1,
	SHOW_TIP_RIGHT = 2,
	HERO_DIE = 3,
	DEATH_DIE = 4,
	ATK = 5,
	MAGNENT = 6,
}

public enum TUTORIAL_STAGE{
	/// <summary>
	/// NONE is -1, so default(TUTORIAL_STAGE) is 0, which is STORY and not NONE. The value 4 has no
	/// member, and FINISH is 6.
	/// </summary>
	NONE = -1,
	STORY = 0,
	LV_1 = 1,
	LV_2 = 2,
	LV_3 = 3,
	LV_5 = 5,
	FINISH = 6,
}

public enum TUTORIAL_STATE{
	DISACTIVE = 0,
	PREPARE = 1,
	DOING = 2,
	FAILD = 3,
	FINISH = 4,
}

public enum VipBuffType{
	DailyAward = 0,
	CoinAddition = 1,
	PkFree = 2,
	Relive = 3,
	PropExTime = 4,
}

public enum WeaponType{
	/// <summary>
	/// Weapons come in runs of four per character: the base weapon, then _B, _A and _S. A weapon's
	/// value is the character's run index times 4 plus its tier. For example, MumWeapon_A is 2 × 4
	/// + 2 = 10.
	/// </summary>
	BigHeadWeapon = 0,
	BigHeadWeapon_B = 1,
	BigHeadWeapon_A = 2,
	BigHeadWeapon_S = 3,
	DadWeapon = 4,
	DadWeapon_B = 5,
	DadWeapon_A = 6,
	DadWeapon_S = 7,
	MumWeapon = 8,
	MumWeapon_B = 9,
	MumWeapon_A = 10,
	MumWeapon_S = 11,
	CottonCandyWeapon = 12,
	CottonCandyWeapon_B = 13,
	CottonCandyWeapon_A = 14,
	CottonCandyWeapon_S = 15,
	XiaoMingWeapon = 16,
	XiaoMingWeapon_B = 17,
	XiaoMingWeapon_A = 18,
	XiaoMingWeapon_S = 19,
	MeiXianWeapon = 20,
	MeiXianWeapon_B = 21,
	MeiXianWeapon_A = 22,
	MeiXianWeapon_S = 23,
}

public enum WeatherType{
	EarlyMorning = 0,
	Morning = 1,
	Noon = 2,
	Afternoon = 3,
	Evening = 4,
	Night = 5,
	UnderSea = 6,
	TiangongNoon = 7,
	TiangongAfternoon = 8,
}

namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are -1 and +1, so the value can act as a sign, and Toggle is 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}

	public enum DisableCondition
	{
		/// <summary>
		/// The signs mirror Direction: -1 goes with reverse and +1 with forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2
	}

	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
		OnDoubleClick = 10,
		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13
	}
}

namespace Broadcast
{
	/// <summary>
	/// The delegates share the name Callback and differ only in how many type parameters they take,
	/// from none to three, so callers pick one by the number of arguments.
	/// </summary>
	public delegate void Callback();
	public delegate void Callback<T>(T arg1);
	public delegate void Callback<T, U>(T arg1, U arg2);
	public delegate void Callback<T, U, W>(T arg1, U arg2, W arg3);
}
