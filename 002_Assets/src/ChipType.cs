/// <summary>
/// Every kind of item or reward shares one int range, split into blocks by hundreds and thousands:
/// currencies from 1, VIP tiers from 10, props from 100 and 200, dishes from 301, ingredients from
/// 601, fragments from 2000, tickets from 3000, one item at 4000, outfits from 5000, and goods and
/// cards from 10000. Most blocks open with an explicit value, and the members after it count up by
/// one, so a value's range tells its block. Each member carries an EnumDesc string.
/// </summary>
public enum ChipType
{
	/// <summary>
	/// None takes 0 implicitly and Coin is pinned at 1, so the two never share a value; Gem follows
	/// as 2.
	/// </summary>
	[EnumDesc("无")]
	None,
	[EnumDesc("金币")]
	Coin = 1,  
	[EnumDesc("宝石")]
	Gem, 

	/// <summary>
	/// The VIP tiers are 10, 11 and 12. Values 3 to 9 are left unnamed, so casting those ints gives
	/// a value that matches no member.
	/// </summary>
	[EnumDesc("黄金VIP")]
	VIP_1 = 10, 
	[EnumDesc("白金VIP")]
	VIP_2,   
	[EnumDesc("钻石VIP")]
	VIP_3,

    /// <summary>
    /// The props run 100 to 106 without a break, so IPJump is 106. The next block is pinned at 200,
    /// so members added here shift only the members in this run.
    /// </summary>
    [EnumDesc("极限冲刺")]
    IBDash = 100,//鼓励版道具-极限冲刺

    [EnumDesc("爱心鼓励")]
    IBMoreHP, //鼓励版道具-爱心鼓励

    [EnumDesc("梦想起航")]
    IBPlane,//鼓励版道具-梦想起航

    [EnumDesc("火箭推进器")]
    IPDash,//进阶版道具-火箭推进器

    [EnumDesc("恢复糖浆")]
    IPHealHP,//进阶版道具-恢复糖浆

    [EnumDesc("防御护盾")]
    IPShield,//进阶版道具-防御护盾

    [EnumDesc("跳高鞋")]
    IPJump,//进阶版道具-跳高鞋

    [EnumDesc("额外血量")]
    IBExHP=200,//特殊版道具-额外的血量

    [EnumDesc("分数加强")]
    IBExScore,//特殊版道具-吸收分数加强

    [EnumDesc("金币加强")]
    IBExCoin,//特殊版道具-吸收金币加强
	#region
	/// <summary>
	/// The 36 dishes run from 301 (MeatBall) to 336 (LemonSteak). Inserting a dish in the middle
	/// shifts every later dish up by one.
	/// </summary>
	[EnumDesc("五彩肉丸")]
	MeatBall=301,
	[EnumDesc("回锅肉")]
	TwiceCookedPork,
	[EnumDesc("松鼠桂鱼")]
	SourSweaatFish,
	[EnumDesc("糖醋排骨")]
	SweetSpareRibs,
	[EnumDesc("北京烤鸭")]
	BeijingDuck,
	[EnumDesc("超级烤火鸡")]
	RoastTurkey,
	[EnumDesc("番茄炒蛋")]
	EggTomatoes,
	[EnumDesc("春游便当")]
	SpringLunch,
	[EnumDesc("蔬菜沙拉")]
	VegetableSalad,
	[EnumDesc("小熊在花园")]
	BearGarden,
	[EnumDesc("缤纷蔬果串")]
	FruitSeries,
	[EnumDesc("夏日水果船")]
	Fruiter,
	[EnumDesc("南瓜牛奶羹")]
	PumpkinMilk,
	[EnumDesc("银耳莲子羹")]
	TremellaLotus,
	[EnumDesc("奶油蘑菇汤")]
	MushroomSoup,
	[EnumDesc("蛤蜊鸡蛋羹")]
	ClamEggSoup,
	[EnumDesc("玉米排骨汤")]
	CornSpareribsSoup,
	[EnumDesc("西式龙虾汤")]
	LobsterBisque,
	[EnumDesc("酒酿小圆子")]
	WineSweetRice,
	[EnumDesc("鸡蛋虾仁面")]
	EggShrimpNoodles,
	[EnumDesc("水晶冠顶饺")]
	CrownDumplings,
	[EnumDesc("黄金烧卖")]
	GoldDumplings,
	[EnumDesc("蟹粉汤包")]
	CrabMeatDumplings,
	[EnumDesc("海鲜焗意面")]
	SeafoodSpaghetti,
	[EnumDesc("草莓甜甜圈")]
	Doughnut,
	[EnumDesc("雪媚娘")]
	SnowNiang,
	[EnumDesc("芒果布丁")]
	MangoPudding,
	[EnumDesc("彩虹蛋糕")]
	RainbowCake,
	[EnumDesc("提拉米苏")]
	Tiramisu,
	[EnumDesc("松露蛋糕")]
	ChocolateTruffle,
	[EnumDesc("樱花寿司")]
	Sushi,
	[EnumDesc("奥尔良烤翅")]
	RoastedWing,
	[EnumDesc("香辣鸡腿堡")]
	ZingerBurger,
	[EnumDesc("深海鳕鱼条")]
	CodBar,
	[EnumDesc("夏威夷披萨")]
	Pizza,
	[EnumDesc("柠香小牛排")]
	LemonSteak,
	#endregion

	/// <summary>
	/// These ten match CK_Material's members 1 to 10 name for name, so each value is the
	/// CK_Material value plus 600. For example, Fish is 7 there and 607 here. Reordering either
	/// enum breaks that offset.
	/// </summary>
	[EnumDesc("蔬菜")]
	Veget = 601,
	[EnumDesc("肉类")]
	Meat,
	[EnumDesc("鸡蛋")]
	Egg,
	[EnumDesc("牛奶")]
	Milk,
	[EnumDesc("鸡腿")]
	Chicken,
	[EnumDesc("水果")]
	Fruit,
	[EnumDesc("鱼")]
	Fish,
	[EnumDesc("大龙虾")]
	Lobster,
	[EnumDesc("火鸡")]
	Turkey,
	[EnumDesc("顶级牛肉")]
	Beef,

	[EnumDesc("图图妈妈碎片")]
	MotherChip = 2000, 
	[EnumDesc("图图爸爸碎片")]
	FatherChip, 
	[EnumDesc("刷子碎片")]
	XiaoMingChip, 
	[EnumDesc("壮壮碎片")]
	SugarChip, 
	[EnumDesc("小美碎片")]
	MeiXianChip,
	[EnumDesc("熊猫嘟嘟碎片")]
	PanadaChip,   

	/// <summary>
	/// An entry added after Cu would take 3001 and share it with Ag, which C# allows without any
	/// warning.
	/// </summary>
	[EnumDesc("铜奖券")]
	Cu = 3000,
	[EnumDesc("银奖券")]
	Ag = 3001,
	[EnumDesc("金奖券")]
	Au = 3002, 

	[EnumDesc("小萝卜")]
	Lantern = 4000, 

	/// <summary>
	/// The outfits come in three sets of eight, with the characters in the same order: _B is 5000
	/// to 5007, _A is 5008 to 5015 and _S starts at 5016. Each character sits at the same offset in
	/// every set; for example, PandaCloth_B is 5004, PandaCloth_A is 5012 and PandaCloth_S is 5020.
	/// </summary>
	[EnumDesc("博士装")]
	SonCloth_B = 5000, 
	[EnumDesc("仙女装")]
	MotherCloth_B, 
	[EnumDesc("小黄人装")]
	XiaoMingCloth_B, 
	[EnumDesc("猪猪装")]
	SuagrCloth_B, 
	[EnumDesc("熊猫嘟嘟的美羊装")]
	PandaCloth_B, 
	[EnumDesc("财神装")]
	BHFatherCloth_B, 
	[EnumDesc("海棠装")]
	MeiXianCloth_B, 
	[EnumDesc("铁面侠的蜘蛛侠装")]
	IronFaceManCloth_B,

	[EnumDesc("大圣装")]
	SonCloth_A, 
	[EnumDesc("魔仙装")]
	MotherCloth_A, 
	[EnumDesc("巫师装")]
	XiaoMingCloth_A, 
	[EnumDesc("名侦探装")]
	SuagrCloth_A, 
	[EnumDesc("熊猫嘟嘟的皮卡丘装")]
	PandaCloth_A, 
	[EnumDesc("超人装")]
	BHFatherCloth_A, 
	[EnumDesc("公主装")]
	MeiXianCloth_A, 
	[EnumDesc("铁面侠的雷神装")]
	IronFaceManCloth_A,

	/// <summary>
	/// 5016 is exactly the value implicit numbering gives after IronFaceManCloth_A, so an outfit
	/// added to the _A set would share 5016 with SonCloth_S. IronFaceManCloth_SS makes this set
	/// nine long and ends at 5024.
	/// </summary>
	[EnumDesc("大头儿子的宇航服")]
	SonCloth_S = 5016, 
	[EnumDesc("图图妈妈的魔法礼服装")]
	MotherCloth_S, 
	[EnumDesc("王牌小丑装")]
	XiaoMingCloth_S, 
	[EnumDesc("电玩小子装")]
	SuagrCloth_S, 
	[EnumDesc("熊猫嘟嘟的机器猫装")]
	PandaCloth_S, 
	[EnumDesc("图图爸爸的刑天战神装")]
	BHFatherCloth_S, 
	[EnumDesc("美仙老师的初音装")]
	MeiXianCloth_S, 
	[EnumDesc("铁面侠的奥特曼装")]
	IronFaceManCloth_S, 
	[EnumDesc("铁面侠的齐天大圣装")]
	IronFaceManCloth_SS,

	/// <summary>
	/// From 10000 on, no value is pinned, so each value depends only on position. JDR_5000 is
	/// 10033, CR_5000 is 10041, JDR_30 is 10072, and the last member, XiaoGuaiDoll, is 10108.
	/// Inserting or removing a member here renumbers every member after it.
	/// </summary>
	[EnumDesc("PS4")]
	PS4 = 10000, 
	[EnumDesc("iPhone6s")]
	iPhone6s, 
	[EnumDesc("XBoxOne")]
	XBoxOne, 
	[EnumDesc("大白玩偶")]
	Baymax, 
	[EnumDesc("大头儿子一家玩偶")]
	Family, 
	[EnumDesc("儿童滑板车")]
	Scooter, 
	[EnumDesc("飞航时代玩具枪")]
	PlayGun, 
	[EnumDesc("萌书包")]
	CuteBag, 
	[EnumDesc("魔法少女神秘礼物")]
	MagicGift, 
	[EnumDesc("战斗陀螺")]
	Auditoys, 
	[EnumDesc("大头儿子图书")]
	Book, 
	[EnumDesc("赛尔号飞船")]
	Deformationtoys, 
	[EnumDesc("迪士尼文具套装")]
	Disney, 
	[EnumDesc("生肖玩偶一套")]
	Doraemon, 
	[EnumDesc("大头儿子DVD")]
	DVD, 
	[EnumDesc("电动冲锋枪")]
	Gun,
	[EnumDesc("手工DIY小屋")]
	Hut,
	[EnumDesc("轮滑")]
	IceSkate, 
	[EnumDesc("变形金刚文具盒")]
	PencilBox, 
	[EnumDesc("卡通抱枕")]
	Pillow, 
	[EnumDesc("儿童文具装")]
	SchoolSuit, 
	[EnumDesc("滑板")]
	Skate, 
	[EnumDesc("学习助手")]
	Wenjutaozhuang, 
	[EnumDesc("大头儿子积木")]
	Jimu, 
	[EnumDesc("大头儿子拼图")]
	Pintu, 
	[EnumDesc("汽车积木玩具")]
	Qichejimu, 
	[EnumDesc("明星定制抱枕")]
	Baozheng, 
	[EnumDesc("TF时尚手表")]
	TF, 
	[EnumDesc("儿童智能手表")]
	Shoubiao, 
	[EnumDesc("变形遥控赛车")]
	Saiche, 
	[EnumDesc("遥控机器人")]
	Jiqiren, 
	[EnumDesc("遥控飞机")]
	Feiji, 
	[EnumDesc("桌面收纳盒")]
	Hezi,
	
	[EnumDesc("5000元京东卡")]
	JDR_5000, //情绪值特殊上限1
	[EnumDesc("3000元京东卡")]
	JDR_3000, //情绪值特殊上限2
	[EnumDesc("2000元京东卡")]
	JDR_2000, //情绪值特殊上限3
	[EnumDesc("1000元京东卡")]
	JDR_1000, //情绪值特殊上限4
	[EnumDesc("500元京东卡")]
	JDR_500,  //情绪值特殊上限5
	[EnumDesc("200元京东卡")]
	JDR_200,  //情绪值特殊上限6
	[EnumDesc("100元京东卡")]
	JDR_100,   //情绪值特殊上限7
	[EnumDesc("50元京东卡")]
	JDR_50,    //情绪值特殊上限8
	
	[EnumDesc("5000元话费卡")]
	CR_5000,
	[EnumDesc("3000元话费卡")]
	CR_3000,
	[EnumDesc("2000元话费卡")]
	CR_2000,
	[EnumDesc("1000元话费卡")]
	CR_1000,
	[EnumDesc("500元话费卡")]
	CR_500,
	[EnumDesc("200元话费卡")]
	CR_200,
	[EnumDesc("100元话费卡")]
	CR_100,
	[EnumDesc("50元话费卡")]
	CR_50,
	[EnumDesc("20元话费卡")]
	CR_20,

	[EnumDesc("3D纸质拼图")]
	Puzzle3D, 
	[EnumDesc("卡通投篮球池")]
	BasketballPool, 
	[EnumDesc("盒子剧场")]
	Box, 
	[EnumDesc("进口十二星座糖")]
	Candy, 
	[EnumDesc("可坐悍马童车")]
	Car, 
	[EnumDesc("24色水溶性彩铅笔")]
	ColorOfLead, 
	[EnumDesc("微景观陶瓷杯")]
	Cup, 
	[EnumDesc("大头儿子玩偶")]
	Datou, 
	[EnumDesc("儿童钓鱼套装")]
	GoFishing, 
	[EnumDesc("强袭自由高达")]
	Gouda, 
	[EnumDesc("石膏彩绘套装")]
	Gypsum, 
	[EnumDesc("零食大礼包")]
	Lingshi, 
	[EnumDesc("棉花糖玩偶")]
	Mianhuatang, 
	[EnumDesc("DIY彩泥玩具")]
	Niantu, 
	[EnumDesc("夏威夷果一大盒")]
	Nut, 
	[EnumDesc("儿童电子琴")]
	Qin, 
	[EnumDesc("拼装轨道玩具")]
	Racing, 
	[EnumDesc("雪花片拼插积木")]
	Snow, 
	[EnumDesc("爆裂飞车套装")]
	SpeedCar, 
	[EnumDesc("迪斯尼学习套装")]
	Study, 
	[EnumDesc("托马斯火车套装")]
	Train, 
	[EnumDesc("打地鼠玩具")]
	WhacAMole,


	/// <summary>
	/// These smaller amounts come after the goods rather than next to the first card run, so card
	/// values are not ordered by amount: JDR_30 is 10072 while JDR_50 is 10040.
	/// </summary>
	[EnumDesc("30元京东卡")]
	JDR_30, 
	[EnumDesc("20元京东卡")]
	JDR_20, 
	[EnumDesc("10元京东卡")]
	JDR_10,

	[EnumDesc("30元话费卡")]
	CR_30, 
	[EnumDesc("10元话费卡")]
	CR_10,


	/// <summary>
	/// This third card run takes 10077 to 10087. CR_400 and CR_300 follow as 10088 and 10089, and
	/// CR_80 to CR_40 take 10090 to 10092.
	/// </summary>
	[EnumDesc("4500元京东卡")]
	JDR_4500, 
	[EnumDesc("4000元京东卡")]
	JDR_4000, 
	[EnumDesc("3500元京东卡")]
	JDR_3500, 
	[EnumDesc("2500元京东卡")]
	JDR_2500, 
	[EnumDesc("1500元京东卡")]
	JDR_1500, 
	[EnumDesc("900元京东卡")]
	JDR_900, 
	[EnumDesc("800元京东卡")]
	JDR_800, 
	[EnumDesc("700元京东卡")]
	JDR_700, 
	[EnumDesc("600元京东卡")]
	JDR_600, 
	[EnumDesc("400元京东卡")]
	JDR_400, 
	[EnumDesc("300元京东卡")]
	JDR_300, 

	[EnumDesc("400元话费卡")]
	CR_400, 
	[EnumDesc("300元话费卡")]
	CR_300, 

	[EnumDesc("80元话费卡")]
	CR_80, 
	[EnumDesc("60元话费卡")]
	CR_60, 
	[EnumDesc("40元话费卡")]
	CR_40, 
	
	[EnumDesc("星空棒棒糖")]
	SkyCandy, 
	[EnumDesc("图图视频学习机")]
	VedioStudy, 
	[EnumDesc("儿童宝马摩托")]
	BMWMoto, 
	[EnumDesc("零食100袋组合")]
	Food100, 
	[EnumDesc("七彩马卡龙蛋糕")]
	Makalong, 
	[EnumDesc("混合果仁盒装")]
	Nuts, 
	[EnumDesc("图图点读笔")]
	TuTuPan, 
	[EnumDesc("小美点读笔")]
	XiaoMeiPan, 
	[EnumDesc("图图故事机")]
	TuTuStory, 
	[EnumDesc("小美故事机")]
	XiaoMeiStory, 
	[EnumDesc("图图电影票")]
	FilmTicket, 
	[EnumDesc("图图保护线套装")]
	ProtectLine, 
	[EnumDesc("图图拍拍手环")]
	TuTuBand, 
	[EnumDesc("图图立体贴纸")]
	TuTuPaper, 
	[EnumDesc("图图玩偶")]
	TuTuDoll, 
	[EnumDesc("小怪抱枕")]
	XiaoGuaiDoll,
}
