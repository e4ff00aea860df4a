/*
 * Defines the enums for payment, in-run props, PK matches, family activities, quizzes, prop
 * progress and data collection. Almost every member has a fixed number, and only PayType is
 * numbered by position from zero.
 */
using Object = System.Object;

public enum PAY_CHANNEL
{
    PC_GOOGLE=0,              //google pay
    PC_APPLE=1,               //Apple
    PC_THREENET=2,          //3net
}
public enum PayType
{
    /// <summary>
    /// Values follow position, so Test is 0 and ItemN is N, which makes Item21 equal to 21.
    /// Inserting a member shifts every later value.
    /// </summary>
    Test,
    Item1,
    Item2,
    Item3,
    Item4,
    Item5,
    Item6,
    Item7,
    Item8,
    Item9,
    Item10,
    Item11,
    Item12,
    Item13,
    Item14,
    Item15,
    Item16,
    Item17,
    Item18,
    Item19,
    Item20,
    Item21,
}

public enum PROP_TYPE
{
    DOUBLE_COIN=0,          //双倍金币
    DOUBLE_SOUL=1,          //双倍灵魂
    BOOST_AHEAD=2,            //助力前进
};


/// <summary>
/// Numbering starts at 1, so a default PKEND_TYPE, which is 0, matches no named end. PKStatus and
/// PKNPCType work the same way.
/// </summary>
public enum PKEND_TYPE
{
    PlayerDeath=1,
    NPCDeath=2,
    PlayerReachEnd=3,
    NPCReachEnd=4
}

public enum PKStatus
{
    Running=1,
    Dashing=2,
    BeAttack=3,
    Dead=4,
    Revive=5,
    RealDead=6,
}

public enum PKNPCType
{
    Role1=1,
    Role2=2,
    Role3=3,
    Role4=4,
    Role5=5,
    Role6=6,
    Role7=7,
    Role8=8
}

/// <summary>
/// 亲子活动游戏模式枚举 
/// </summary>
public enum QinZiGameTarget
{
    //最高分
    HIGHERSCORE=1,
    //最多金币数
    MORECOINS=2,
    //最多水果
    MOREFRUIT=3,
    //最多怪兽
    MOREMONSTER=4,
    //最多数字方块
    MORENUMBER=5
}

/// <summary>
/// 亲子活动界面状态
/// </summary>
public enum QinZiState
{
    REGULATION=1,
    GOAL=2,
    RESULT=3
}


/// <summary>
/// 答题状态
/// </summary>
public enum QuestionState
{
    REGULATION=1,
    ANSWER=2,
    FINISH=3
}

// 道具进度
public enum ProgressType
{
    /// <summary>
    /// None is 0, so a default ProgressType equals None.
    /// </summary>
    None = 0,
    BPaperPlane = 1,
    BDash = 2,
    PShield = 3,
    CPJump = 4,
    CPMagnet = 5,
    CPPaperPlane = 6,
    Dash=7,
    Titan=8,
    Lightning = 9,
}

public enum PG_COLLECT_ENV
{
    DEV = 0,
    PRD = 1,//线上
}

public enum PG_COLLECT_OPC
{
    OPC_REGIST_DEVICE = 10,
    OPC_LOGIN_DEVICE = 11,

    OPC_PLAYER_LOGIN = 100,
    OPC_REGIST_PLAYER = 150,

    OPC_IAP = 200,
    OPC_PCAS = 201,

    OPC_UPDATE_DATA = 300,
    OPC_UPDATE_PITEM = 301,

    OPC_UPLOAD_CACHE = 1000,
    OPC_SOURCE_OUTPUT_CONSUMPT = 1050,// 道具获取与消耗
    OPC_LEVEL_PROGRESS = 1100, // 游戏等级进度

    OPC_EVENT_STA_CHAPTER1 = 1600, // 疯狂姐的派对第一章统计

    OPC_POLT_CHOICE = 1700,  // 剧情选择统计汇总

    /// <summary>
    /// Every opcode has an explicit value, so listing 1202 after 1700 changes no number, and member
    /// order here carries no meaning.
    /// </summary>
    OPC_AD_EVENT = 1202,  //广告
}
