/// <summary>
/// 界面编号
/// </summary>
public enum PANEL_NAME
{
    /// <summary>
    /// No member sets a number, so each value is its position: INIT_PANEL is 0, MAIN_PANEL 1 and
    /// PAUSE_PANEL 2. Inserting or removing a member shifts every later value, which changes any
    /// stored or compared number. Each member also carries an EnumDesc string, and that string does
    /// not always follow the member's own name.
    /// </summary>
    [EnumDesc("InitPanel")]
    INIT_PANEL,          //初始界面
    [EnumDesc("MainPanel")]
    MAIN_PANEL,          //主界面
    [EnumDesc("PausePanel")]
    PAUSE_PANEL,         //暂停界面
    [EnumDesc("OptionsPanel")]
    OPTIONS_PANEL,       //设置界面
    [EnumDesc("DailyLogPanel")]
    DAILYLOG_PANEL,      //登陆界面
    [EnumDesc("FinishPanel")]
    FINISH_PANEL,        //结算界面
    [EnumDesc("CharacterPanel")]
    CHARACTER_PANEL,     //角色界面
    [EnumDesc("PowerupsPanel")]
    POWERUPS_PANEL,      //道具界面
    [EnumDesc("UpgradePanel")]
    UPGRADE_PANEL,      //升级界面
    [EnumDesc("ItemBeginPanel")]
    ITEMBEGIN_PANEL,      //道具开始界面
    [EnumDesc("LotteryPanel")]
    LOTTERY_PANEL,         //幸运抽取界面
    [EnumDesc("QuestionPanel")]
    QUESTION_PANEL,   //答题界面
    [EnumDesc("QinZiPanel")]
    QINZI_PANEL,   //亲子活动界面
    [EnumDesc("QinZiResultPanel")]
    QINZIRESULT_PANEL,   //亲子活动结果界面
    [EnumDesc("RankPanel")]
    RANK_PANEL,                 //排行榜
    [EnumDesc("PKEntrancePanel")]
    PKENTERANCEPANEL,       //PK入口界面
    [EnumDesc("PKTreeViewPanel")]
    PKTREEVIEWPANEL,       //PK瞎子树界面
    [EnumDesc("PKContrastPanel")]
    PKCONTRASTPANEL,      //PK对比界面      
    [EnumDesc("PKChampionPanel")]
    PKCHAMPIONPANEL,     //PK封神台界面
    [EnumDesc("PKLoseOrGiveUpPanel")]
    PKLOSEORGIVEUPPANEL,    //PK失败放弃界面
    [EnumDesc("MailPanel")]
    MAIL_PANEL,                 //邮件界面
    [EnumDesc("MailDetailPanel")]
    MAILDETAIL_PANEL,       //邮件详情界面
    [EnumDesc("LanternShopPanel")]
    LANTERNSHOPPANEL,      //灯神店界面
    [EnumDesc("RegistPanel")]
    REGIST_PANEL,       //注册界面
    [EnumDesc("IconSelectPanel")]
    ICONSELECT_PANEL,    //注册时候的头像选择
    /// <summary>
    /// RANKLST_PANEL is 25, and its string is "CurRankPanel", not a form of the member name.
    /// RANKDETAIL_PANEL and RANKUP_PANEL follow the same pattern.
    /// </summary>
    [EnumDesc("CurRankPanel")]
    RANKLST_PANEL,       //当前等级排行榜
    [EnumDesc("CurRankDetailPanel")]
    RANKDETAIL_PANEL,       //玩家详情界面
    [EnumDesc("CurRankUpPanel")]
    RANKUP_PANEL,       //玩家排行榜提升界面
    [EnumDesc("PKLotteryPanel")]
    PKLOTTERY_PANEL,    //PK抽奖
    [EnumDesc("PKDetailPanel")]
    PKDETAIL_PANEL,     //PK详情
    [EnumDesc("VIPInfoPannel")]
    VIPSYSTEM_PANEL,     //vip系统界面
    [EnumDesc("CurRankRulePanel")]
    CURRANKRULE_PANEL,     //当前等级排行榜规则
    [EnumDesc("CurFunnyRankRulePanel")]
    CURFUNNYRANKRULE_PANEL,     //趣味等级排行榜规则
     [EnumDesc("ActivityCenterPanel")]
    ACTIVITYCENTER_PANEL,     //活动中心界面

     /// <summary>
     /// The block for the new level mode runs from CHOICELEVEL_PANEL at 34 to LEVELFINISH_PANEL at
     /// 37. A member added here would renumber every panel after it.
     /// </summary>
     [EnumDesc("LevelChoicePanel")]
    CHOICELEVEL_PANEL,     //新关卡模式的选择界面

     [EnumDesc("LevelInfoPanel")]
    LEVELINFO_PANEL,     //新关卡模式的关卡详情面板

     [EnumDesc("LevelPausePanel")]
    LEVELPAUSE_PANEL,     //新关卡模式的暂停面板

     [EnumDesc("LevelFinishPanel")]
    LEVELFINISH_PANEL,     //新关卡模式的游戏结算面板

     [EnumDesc("OpenBoxPanel")]
    OPENBOX_PANEL,     //打开宝箱面板

     [EnumDesc("CurFunnyRankPanel")]
    FUNNYRANKLST_PANEL,       //当前趣味等级排行榜
    [EnumDesc("CurFunnyRankDetailPanel")]
    FUNNYRANKDETAIL_PANEL,       //玩家趣味等级详情界面
    [EnumDesc("CurFunnyRankUpPanel")]
    FUNNYRANKUP_PANEL,       //玩家趣味等级排行榜提升界面

    /// <summary>
    /// LANTERNSHOPRULE_PANEL is 42, and its string "EntityShopRulePanel" shares no word with the
    /// member name.
    /// </summary>
    [EnumDesc("EntityShopRulePanel")]
    LANTERNSHOPRULE_PANEL, //购买体力界面
    /// <summary>
    /// From PAN_KITCHEN, at 43, the EnumDesc strings start with a lowercase "pan" instead of ending
    /// in "Panel".
    /// </summary>
    [EnumDesc("panKitchen")]
    PAN_KITCHEN,       //食堂主界面
    [EnumDesc("panFittingRoom")]
    PANFITTINGROOM,  //食堂装饰界面
    [EnumDesc("panLoginSurprise")]
    PANLOGINSURPRISE,  //惊喜食堂宝箱
    [EnumDesc("panCookFinished")]
    PANCOOKFINISHED,  //烹饪完成界面
    [EnumDesc("panFoodShop")]
    PANFOODSHOP,  //食堂商店界面
    [EnumDesc("panFoodShopRule")]
    PANFOODSHOPRULE,  //食堂规则界面
    [EnumDesc("panAchieveRule")]
    PANACHIEVERULE,  //成就规则界面
    [EnumDesc("panCookLevel")]
    PANCOOKLEVEL,  //食堂等级界面
    [EnumDesc("panKichenRule")]
    PANKICHENRULE,  //食堂规则界面

    /// <summary>
    /// PANCREATEFOOD is 52, and it is the only member here with no descriptive comment.
    /// </summary>
    [EnumDesc("panCreateFood")]
    PANCREATEFOOD,

    [EnumDesc("panKitchenUpgrade")]
    PANKITCHENUPGRADE,  //食堂升级和经验领取界面

    [EnumDesc("panAchieveWindow")]
    PANACHIEVEWINDOW,  //成就窗口界

    /// <summary>
    /// PANACHIEVEUPGRADE is the last member, at 55, so the enum has 56 members. New panels appended
    /// after it keep every earlier number unchanged.
    /// </summary>
    [EnumDesc("panAchieveUpgradeTip")]
    PANACHIEVEUPGRADE,  //成就升级提示，领取星星和体验
}
