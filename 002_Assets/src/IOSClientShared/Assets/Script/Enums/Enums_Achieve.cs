
/// <summary>
/// Numbers the achievement kinds, each with an explicit value from 1 to 146 and an EnumDesc text
/// that keeps X, and in one case Y, as a placeholder. Values are grouped by theme: levels and
/// quizzes, food and ingredients, ranking races, props, knock-outs and collecting, outfits, road
/// triggers, PK, and currencies. From 131 onward, the values count events within a single run. A
/// few texts, such as those for 17, 52 to 56, 100, 115 and 116, name a fixed goal and have no X.
/// </summary>
public enum AchieveType
{
    #region 新的成就类型
    //主线
    //通关多少个关卡
    [EnumDesc("通关第X关")]
    Achieve_Cross_Level = 1,

    //通关所有星星
      [EnumDesc("通关总星达到X颗")]
      Achieve_All_Level_Star = 2,

    //答题答对了多少道题
      [EnumDesc("答题答对X道题目")]
      Achieve_Anser_Correct = 3,

    //答题答错了多少道题
      [EnumDesc("答题答错X道题目")]
      Achieve_Anser_Error = 4,

    //牛奶是4个
      [EnumDesc("拥有牛奶食材达到X")]
      Achieve_Material_Milk = 5,

    //制作出10道五彩肉丸
      [EnumDesc("制作X次五彩肉丸")]
      Achieve_Create_MeatBall = 6,

    //制作出10道番茄炒蛋
      [EnumDesc("制作X次番茄炒蛋")]
      Achieve_Create_EggTomatoes = 7,

    //制作出10道夏日水果船
      [EnumDesc("制作X次夏日水果船")]
      Achieve_Create_Fruiter = 8,

    //厨艺等级达到5级
      [EnumDesc("厨艺等级达到X级")]
      Achieve_Cook_Level = 9,

    //一次答对5道题目
      [EnumDesc("一次答对X道题目")]
      Achieve_Once_Correct = 10,

    //单局大奖赛分数达到10000
      [EnumDesc("单局大奖赛分数达到X")]
      Achieve_Rank_Socre_Single = 11,

    //大奖赛累计奔跑距离达到桌前离
      [EnumDesc("大奖赛累计奔跑米数达到X")]
      Achieve_Rank_Distance = 12,

    //大奖赛排名累计上升20名
      [EnumDesc("大奖赛排名累计上升X名")]
      Achieve_Rank_Up_TotalNumber = 13,

    //成为传统大奖赛排行榜前5
      [EnumDesc("成为传统大奖赛排行榜前X名")]
      Achieve_Rank_Number = 14,


    //成为趣味大奖赛排行榜前5
      [EnumDesc("成为趣味大奖赛排行榜前X名")]
      Achieve_FunnyRank_Number = 15,

    //大奖赛累计下降20名
      [EnumDesc("大奖赛累计下降X名")]
      Achieve_Rank_Down_TotalNumber = 16,

    //通过初级厨艺赛1/8决赛
      [EnumDesc("通过初级厨艺赛1/8决赛")]
      Achieve_Pk_Step = 17,

    //累计购买食材10次
      [EnumDesc("累计购买食材X次")]
      Achieve_Buy_FoodMaterial = 18,

    //累计出售食材20次
      [EnumDesc("累计出售食材X次")]
      Achieve_Sell_FoodMaterial = 19,
    //拥有5个10级角色
      [EnumDesc("拥有X个10级角色")]
      Achieve_Role_Level_Num = 20,
    //制作成功10次
      [EnumDesc("累计制作美食成功X次")]
      Achieve_Create_SuccessFood = 21,
    //制作出美味的美食10次
      [EnumDesc("累计制作出美味的美食X次")]
      Achieve_Create_Food_Perfect = 22,
    //制作出好吃的美食10次
      [EnumDesc("累计制作出好吃的美食X次")]
      Achieve_Create_Food_Good = 23,
    //制作出失败的美食10次
      [EnumDesc("累计制作出失败的美食X次")]
      Achieve_Create_Food_Faild = 24,
    //制作出美食100次
      [EnumDesc("累计制作出美食X次")]
      Achieve_Create_Food_TotalNumber = 25,
    //角色食用美食10次
      [EnumDesc("累计给角色食用美食X次")]
      Achieve_Role_Eat_Food = 26,
    //出售美食10次
      [EnumDesc("累计出售美食X次")]
      Achieve_Sell_Food = 27,
    //美食商店兑换10次
      [EnumDesc("在美食商店兑换X次")]
      Achieve_FoodShop_Exchange = 28,
    //拥有1000个美食币
      [EnumDesc("拥有X个美食币")]
      Achieve_FoodCoin_Number = 29,
    //拥有3个满级角色
      [EnumDesc("拥有X个满级角色")]
      Achieve_Role_FullLevel = 30,

    //购买牛肉食材
      [EnumDesc("购买牛肉食材X个")]
      Achieve_Buy_Beef = 31,
    //购买蔬菜食材
      [EnumDesc("购买蔬菜食材X个")]
      Achieve_Buy_Veget = 32,
    //购买肉类食材
      [EnumDesc("购买肉类食材X个")]
      Achieve_Buy_Meat = 33,
    //购买鸡蛋食材
      [EnumDesc("购买鸡蛋食材X个")]
      Achieve_Buy_Egg = 34,
    //购买牛奶食材
      [EnumDesc("购买牛奶食材X个")]
      Achieve_Buy_Milk = 35,
    //购买鸡肉食材
      [EnumDesc("购买鸡肉食材X个")]
      Achieve_Buy_Chicken = 36,
    //购买水果食材
      [EnumDesc("购买水果食材X个")]
      Achieve_Buy_Fruit = 37,
    //购买鱼食材
      [EnumDesc("购买鱼食材X个")]
      Achieve_Buy_Fish = 38,
    //购买龙虾食材
      [EnumDesc("购买龙虾食材X个")]
      Achieve_Buy_Lobster = 39,
    //购买火鸡食材
      [EnumDesc("购买火鸡食材X个")]
      Achieve_Buy_Turkey = 40,

    //出售牛肉食材
      [EnumDesc("累计出售牛肉食材X个")]
      Achieve_Sell_Beef = 41,
    //出售蔬菜食材
      [EnumDesc("累计出售蔬菜食材X个")]
      Achieve_Sell_Veget = 42,
    //出售肉类食材
      [EnumDesc("累计出售肉类食材X个")]
      Achieve_Sell_Meat = 43,
    //出售鸡蛋食材
      [EnumDesc("累计出售鸡蛋食材X个")]
      Achieve_Sell_Egg = 44,
    //出售牛奶食材
      [EnumDesc("累计出售牛奶食材X个")]
      Achieve_Sell_Milk = 45,
    //出售鸡肉食材
      [EnumDesc("累计出售鸡肉食材X个")]
      Achieve_Sell_Chicken = 46,
    //出售水果食材
      [EnumDesc("累计出售水果食材X个")]
      Achieve_Sell_Fruit = 47,
    //出售鱼食材
      [EnumDesc("累计出售鱼食材X个")]
      Achieve_Sell_Fish = 48,
    //出售龙虾食材
      [EnumDesc("累计出售龙虾食材X个")]
      Achieve_Sell_Lobster = 49,
    //出售火鸡食材
      [EnumDesc("累计出售火鸡食材X个")]
      Achieve_Sell_Turkey = 50,
    //拥有5个角色
      [EnumDesc("拥有X个角色")]
      Achieve_Unlock_Role_Number = 51,
    //解锁角色父亲
      [EnumDesc("解锁角色图图爸爸")]
      Achieve_Unlock_Role_Father = 52,
    //解锁角色母亲
      [EnumDesc("解锁角色图图妈妈")]
      Achieve_Unlock_Role_Mum = 53,
    //解锁角色壮壮
      [EnumDesc("解锁角色壮壮")]
      Achieve_Unlock_Role_ZhuangZhuang = 54,
    //解锁角色刷子
      [EnumDesc("解锁角色刷子")]
      Achieve_Unlock_Role_ShuaZi = 55,
    //解锁角色小美
      [EnumDesc("解锁角色小美")]
      Achieve_Unlock_Role_XiaoMei = 56,

    //累计打开10个木头宝箱
      [EnumDesc("累计打开X个木头宝箱")]
      Achieve_Open_Box_Wood = 57,
    //累计打开10个白银宝箱
      [EnumDesc("累计打开X个白银宝箱")]
      Achieve_Open_Box_Silver = 58,
    //累计打开10个黄金宝箱
      [EnumDesc("累计打开X个黄金宝箱")]
      Achieve_Open_Box_Gold = 59,
    //累计打开10个钻石宝箱
      [EnumDesc("累计打开X个钻石宝箱")]
      Achieve_Open_Box_Jewel = 60,

    //累计购买10个黄金宝箱
      [EnumDesc("累计购买X个黄金宝箱")]
      Achieve_Buy_Box_Gold = 61,

    //累计购买10个钻石宝箱
      [EnumDesc("累计购买X个钻石宝箱")]
      Achieve_Buy_Box_Jewel = 62,

    //购买道具
      [EnumDesc("累计购买X个极限冲刺道具")]
      Achieve_Buy_Prop_IBDash = 63,

      /// <summary>
      /// Purchase counts for props run from 63 to 71 in a fixed prop order. The usage counts at 72
      /// to 80 repeat that order, so each use value is its buy value plus 9; for example, IBMoreHP
      /// is 64 to buy and 73 to use.
      /// </summary>
      [EnumDesc("累计购买X个爱心鼓励道具")]
      Achieve_Buy_Prop_IBMoreHP = 64,

      [EnumDesc("累计购买X个梦想起航道具")]
      Achieve_Buy_Prop_IBPlane = 65,

      [EnumDesc("累计购买X个额外血量道具")]
      Achieve_Buy_Prop_IBExHP = 66,

      [EnumDesc("累计购买X个金币加强道具")]
      Achieve_Buy_Prop_IBExCoin = 67,

      [EnumDesc("累计购买X个分数加强道具")]
      Achieve_Buy_Prop_IBExScore = 68,

      /// <summary>
      /// IPDash, IPHealHP and IPJump close the purchase group at 69 to 71. The upgrade group at 82
      /// to 90 names these props Dash, Health and Jump instead.
      /// </summary>
      [EnumDesc("累计购买X个火箭推进器道具")]
      Achieve_Buy_Prop_IPDash = 69,

      [EnumDesc("累计购买X个恢复糖浆道具")]
      Achieve_Buy_Prop_IPHealHP = 70,

      /// <summary>
      /// 71 is the last purchase value, and 72 already begins the usage group, so a new purchasable
      /// prop cannot take the next number in sequence.
      /// </summary>
      [EnumDesc("累计购买X个跳高鞋道具")]
      Achieve_Buy_Prop_IPJump = 71,

    //使用道具
      [EnumDesc("累计使用X个极限冲刺道具")]
      Achieve_Use_Prop_IBDash = 72,

      /// <summary>
      /// Usage count that mirrors 64; the plus-9 offset holds through IPJump, which is 71 to buy
      /// and 80 to use.
      /// </summary>
      [EnumDesc("累计使用X个爱心鼓励道具")]
      Achieve_Use_Prop_IBMoreHP = 73,

      [EnumDesc("累计使用X个梦想起航道具")]
      Achieve_Use_Prop_IBPlane = 74,

      [EnumDesc("累计使用X个额外血量道具")]
      Achieve_Use_Prop_IBExHP = 75,

      [EnumDesc("累计使用X个金币加强道具")]
      Achieve_Use_Prop_IBExCoin = 76,

      [EnumDesc("累计使用X个分数加强道具")]
      Achieve_Use_Prop_IBExScore = 77,

      /// <summary>
      /// Usage of IPDash (78) also has a single-run counterpart, Achieve_Use_Prop_Dash_Single at
      /// 137; likewise 79 pairs with 138 and 80 with 139.
      /// </summary>
      [EnumDesc("累计使用X个火箭推进器道具")]
      Achieve_Use_Prop_IPDash = 78,

      [EnumDesc("累计使用X个恢复糖浆道具")]
      Achieve_Use_Prop_IPHealHP = 79,

      /// <summary>
      /// 80 closes the usage group. The next member, 81, is the only description with two
      /// placeholders: X for how many props and Y for how many levels.
      /// </summary>
      [EnumDesc("累计使用X个跳高鞋道具")]
      Achieve_Use_Prop_IPJump = 80,

    //任意道具
      [EnumDesc("将任意X种道具升级Y级")]
      Achieve_Upgrade_Prop = 81,

    //升级道具
      [EnumDesc("将磁铁道具升级到X级")]
      Achieve_Upgrade_Prop_ICPMagnet = 82,

      /// <summary>
      /// Upgrade targets for single props run from 82 to 90, each described as reaching level X;
      /// unlike 81, each names one prop.
      /// </summary>
      [EnumDesc("将火箭推进器道具升级到X级")]
      Achieve_Upgrade_Prop_Dash = 83,

      [EnumDesc("将跳高鞋道具升级到X级")]
      Achieve_Upgrade_Prop_Jump = 84,

      [EnumDesc("将纸飞机道具升级到X级")]
      Achieve_Upgrade_Prop_Plane = 85,

      [EnumDesc("将恢复糖浆道具升级到X级")]
      Achieve_Upgrade_Prop_Health = 86,

      [EnumDesc("将四叶草道具升级到X级")]
      Achieve_Upgrade_Prop_Lottery = 87,

      [EnumDesc("将防护盾道具升级到X级")]
      Achieve_Upgrade_Prop_Protection = 88,

      /// <summary>
      /// IBDash and IBPlane reappear here at 89 and 90, so these two props have buy, use and
      /// upgrade entries. IBMoreHP, IBExHP, IBExCoin and IBExScore have buy and use entries only.
      /// </summary>
      [EnumDesc("将极限冲刺道具升级到X级")]
      Achieve_Upgrade_Prop_IBDash = 89,

      [EnumDesc("将梦想起航道具升级到X级")]
      Achieve_Upgrade_Prop_IBPlane = 90,

    //任意击飞事件达到100次
      [EnumDesc("累计击飞X只小动物")]
      Achieve_kill_Monster = 91,

    //击飞小鸡10多次
      [EnumDesc("累计击飞X只小鸡")]
      Achieve_kill_Hen = 92,

    //击飞小兔子10多次
      [EnumDesc("累计击飞X只小兔子")]
      Achieve_kill_Rabbit = 93,

    //收集金币
      [EnumDesc("累计收集X个金币")]
      Achieve_Collect_Coin = 94,

    //收集黄星星
      [EnumDesc("累计收集X个黄星星")]
      Achieve_Collect_YellowStar = 95,

    //收集牛奶
      [EnumDesc("累计收集牛奶食材X个")]
      Achieve_Collect_Milk = 96,

    //收集彩星星
      [EnumDesc("累计收集X个彩色星星")]
      Achieve_Collect_ColorfulStar = 97,

    //收集大量数字
      [EnumDesc("累计收集数字X个")]
      Achieve_Collect_Number = 98,

    //解锁非默认服装
      [EnumDesc("总计拥有X件角色非默认服装")]
      Achieve_Unlock_Cloth_Number = 99,
      /// <summary>
      /// This description has no X, so 100 is about owning one specific outfit, while 99 and 101
      /// count outfits.
      /// </summary>
      [EnumDesc("拥有图图的大圣装")]
      Achieve_Unlock_TuTu_MonkeyCloth = 100,
      /// <summary>
      /// Counts the outfits of one character, TuTu, whereas 99 counts non-default outfits across
      /// all characters.
      /// </summary>
      [EnumDesc("解锁图图X件服装")]
      Achieve_Unlock_TuTu_Cloth = 101,

    //踩机关
      [EnumDesc("累计踩到X个加速带")]
      Achieve_Trigger_Accelerate = 102,

      /// <summary>
      /// The cumulative trigger counts at 102 to 104 each have a single-run version, numbered 135,
      /// 136 and 134 in that order.
      /// </summary>
      [EnumDesc("累计踩到X个减速带")]
      Achieve_Trigger_Decelerate = 103,

      [EnumDesc("累计触发弹跳机关X次")]
      Achieve_Trigger_Bounce = 104,

    //PK
    //初级厨艺赛冠军
      [EnumDesc("成为初级厨艺赛冠军X次")]
      Achieve_Pk_Primary_First = 105,

    //中级厨师冠军
      [EnumDesc("成为中级厨师赛冠军X次")]
      Achieve_Pk_Middle_First = 106,

    //高级大厨冠军
      [EnumDesc("成为高级大厨赛冠军X次")]
      Achieve_Pk_Advance_First = 107,

    //顶级厨神冠军
      [EnumDesc("成为顶级厨神赛冠军X次")]
      Achieve_Pk_Top_First = 108,

    //成为冠军
      [EnumDesc("成为冠军X次")]
      Achieve_Pk_Become_First = 109,

    //血量打死对手10次
      [EnumDesc("PK中让对手血量降为0X次")]
      Achieve_PK_Enemy_Death = 110,

    //血量打死自己10次
      [EnumDesc("PK中被对手打倒X次")]
      Achieve_PK_Player_Death = 111,

    //使用黑魔法技能10次
      [EnumDesc("PK中使用闪电攻击对手X次")]
      Achieve_Pk_Trriger_Lighting = 112,

      /// <summary>
      /// Counterpart of 112: 112 counts lightning the player casts on the opponent, and 113 counts
      /// lightning the opponent casts on the player. 110 and 111 split PK knock-downs the same way.
      /// </summary>
      [EnumDesc("PK中被对手用闪电攻击X次")]
      Achieve_Pk_Trriger_BeLighting = 113,

    //PK中踩到泥巴的数量
      [EnumDesc("PK中累计踩到X次泥巴")]
      Achieve_Pk_Trriger_Mud = 114,

    //挑战失败后挑战次数
      [EnumDesc("输掉任意PK比赛后再比1次")]
      Achieve_Pk_Again = 115,

    //将1只角色加成达到上限
      [EnumDesc("将1个角色通过食用美食将攻击力加成达到上限")]
      Achieve_Addition_Limit_AddAtk = 116,
    //将厨具升级到10级
      [EnumDesc("将厨具升级到X级")]
      Achieve_Kichenware_Level = 117,

    //累计消耗宝石1000个
      [EnumDesc("累计消耗宝石X个")]
      Achieve_Expend_Gem = 118,

    //累计打倒宝箱怪10次
      [EnumDesc("累计打倒宝箱怪X次")]
      Achieve_kill_BoxMonster = 119,

    //累计击败boss10次
      [EnumDesc("累计击败BossX次")]
      Achieve_Kill_Boss = 120,

    //累计消耗金币1000
      [EnumDesc("累计消耗金币X个")]
      Achieve_Expend_Coin = 121,

    //累计消耗美食币1000
      [EnumDesc("累计消耗美食币X个")]
      Achieve_Expend_FoodCoin = 122,

    //累计获得宝石1000
      [EnumDesc("累计获得宝石X个")]
      Achieve_Obtain_Gem = 123,

    //累计获得金币1000
      [EnumDesc("累计获得金币X个")]
      Achieve_Obtain_Coin = 124,

    //累计获得美食币1000
      [EnumDesc("累计获得美食币X个")]
      Achieve_Obtain_FoodCoin = 125,

    //累计碰撞10多个障碍物
      [EnumDesc("累计撞毁X个障碍物")]
      Achieve_Crash_Obstacle = 126,

    //累计坐纸飞机
      [EnumDesc("累计乘坐X次纸飞机")]
      Achieve_Sit_PaperPlane = 127,

    //累计穿过彩虹路段10次
      [EnumDesc("累计穿过彩虹路段X次")]
      Achieve_Through_Rainbow = 128,

      /// <summary>
      /// Values from 129 onward have no theme comment above them; numbering stays explicit and
      /// contiguous up to 146.
      /// </summary>
      [EnumDesc("累计解锁X个餐谱")]
      Achieve_Unlock_CookMenu = 129,
      /// <summary>
      /// The only value counted in crowns, tied to the fun ranking race that 15 also covers.
      /// </summary>
      [EnumDesc("趣味大奖赛获得X个皇冠")]
      Achieve_FunnyRank_Crown = 130,
      /// <summary>
      /// Each value from here onward counts within one run; 131, 132 and 133 are the single-run
      /// forms of the cumulative 94, 95 and 97.
      /// </summary>
      [EnumDesc("单局收集金币X个")]
      Achieve_Collect_Coin_Single = 131,
      [EnumDesc("单局收集黄色星星X个")]
      Achieve_Collect_YellowStar_Single = 132,
      [EnumDesc("单局收集彩色星星X个")]
      Achieve_Collect_ColorfulStar_Single = 133,
      [EnumDesc("单局触发弹跳机关X次")]
      Achieve_Trigger_Bounce_Single = 134,
      [EnumDesc("单局触发加速带X次")]
      Achieve_Trigger_Accelerate_Single = 135,
      [EnumDesc("单局触发减速带X次")]
      Achieve_Trigger_Decelerate_Single = 136,
      [EnumDesc("单局使用X次火箭推进器道具")]
      Achieve_Use_Prop_Dash_Single = 137,
      [EnumDesc("单局使用X次恢复糖浆道具")]
      Achieve_Use_Prop_Health_Single = 138,
      [EnumDesc("单局使用X次跳高鞋道具")]
      Achieve_Use_Prop_Jump_Single = 139,
      /// <summary>
      /// 140 counts any ingredient picked up in one run, whereas the cumulative collecting value 96
      /// counts milk only.
      /// </summary>
      [EnumDesc("单局拾取X个食材")]
      Achieve_Collect_FoodMat_Single = 140,
      /// <summary>
      /// Single-run form of the cumulative obstacle count at 126.
      /// </summary>
      [EnumDesc("单局撞毁X个障碍物")]
      Achieve_Crash_Obstacle_Single = 141,
      /// <summary>
      /// 142 and 143 split swipes by direction; none of the other values counts swipes.
      /// </summary>
      [EnumDesc("单局中手指向左滑动X次")]
      Achieve_Finger_Left_Control_Single = 142,
      [EnumDesc("单局中手指向右滑动X次")]
      Achieve_Finger_Right_Control_Single = 143,
      /// <summary>
      /// 144 and 145 are the single-run forms of 92 and 93, while 146 adds ladybirds, which have no
      /// cumulative value.
      /// </summary>
      [EnumDesc("单局击飞X只小鸡")]
       Achieve_kill_Hen_Single = 144,
      [EnumDesc("单局击飞X只兔子")]
      Achieve_kill_Rabbit_Single = 145,
      /// <summary>
      /// 146 is the highest value, so a new member needs an unused number. C# accepts a repeated
      /// enum value without error, and the two names would then compare equal.
      /// </summary>
      [EnumDesc("单局击飞X只瓢虫")]
      Achieve_kill_Fly_Single = 146,
    #endregion
}

/// <summary>
/// Coarse achievement categories numbered 1 to 9. Neither this enum nor AchieveType has a member
/// with value 0, so a default or unset value of either type has no name.
/// </summary>
public enum AchieveTargetType
{
    [EnumDesc("关卡")] Achieve_Target_Level = 1,
    [EnumDesc("大奖赛")] Achieve_Target_Rank = 2,
    [EnumDesc("答题")] Achieve_Target_Answer = 3,
    [EnumDesc("PK")] Achieve_Target_PK = 4,
    [EnumDesc("角色")] Achieve_Target_Role = 5,
    [EnumDesc("道具")] Achieve_Target_Prop = 6,
    [EnumDesc("宝箱")] Achieve_Target_Box = 7,
    [EnumDesc("跑酷")] Achieve_Target_Running = 8,
    [EnumDesc("美食")] Achieve_Target_Food = 9,
}
