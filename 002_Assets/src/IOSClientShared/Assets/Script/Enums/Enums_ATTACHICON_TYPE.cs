using UnityEngine;

/// <summary>
/// MAIN is 0, so an unset value means the central icon.
/// </summary>
public enum ATTACHICON_TYPE
{
    MAIN,   //中心图标
    ATTACH, //顶部提示
    ALONE,  //常驻图标
    PK_SLOT,    //PK可抽道具
    PK_AWARD,   //PK奖励道具
    RANK_ALONE, //大奖赛常驻图标
    RANK_DETAIL,    //大奖赛尖刺物详情
}
