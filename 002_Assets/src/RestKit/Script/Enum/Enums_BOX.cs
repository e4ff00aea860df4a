using UnityEngine;

/// <summary>
/// BOX_INDEX_1 is 0, so index n has value n-1.
/// </summary>
public enum BOX_INDEX_TYPE
{
	BOX_INDEX_1,
	BOX_INDEX_2,
	BOX_INDEX_3,
	BOX_INDEX_4,
}

public enum BOX_STATE_TYPE
{
	LOCK,	//锁定
	TIMING,	//计时等待
	UNLOCK	//可以打开
}

public enum BOX_TYPE
{
    [EnumDesc("木头宝箱")]
	WOOD,	//木头宝箱
    [EnumDesc("白银宝箱")]
    SILVER,	//白银宝箱
    [EnumDesc("黄金宝箱")]
    GOLD,	//黄金宝箱
    [EnumDesc("钻石宝箱")]
    JEWEL,	//钻石宝箱
    [EnumDesc("免费宝箱")]
    FREE,	//免费宝箱
    [EnumDesc("星星宝箱")]
    STAR,	//星星宝箱
    [EnumDesc("奖励宝箱")]
    REWARD,	//0元特价宝箱   --服务器VIP等级奖励
}
