/// <summary>
/// Effect kinds whose descriptions use X for an amount: values 1 to 4 are permanent boosts, 5 to 14
/// apply to the next run only, and None is 0.
/// </summary>
public enum CK_Effect
{
    [EnumDesc("无")]None = 0,
    [EnumDesc("永久增加X点攻击力")]AddAtk = 1,
    [EnumDesc("永久增加X%分数加成")]AddScore = 2,
    [EnumDesc("永久增加X%金币加成")]AddCoin = 3,
    [EnumDesc("永久增加X级分数等级")]AddScoreLv = 4,
    [EnumDesc("下一局跑酷结算时分数增加X%")]ExScore = 5,
    [EnumDesc("下一局跑酷结算时金币增加X%")]ExCoin = 6,
    [EnumDesc("下一局跑酷结算时宝石加X%")]ExGem = 7,
    [EnumDesc("下一局跑酷结算时小萝卜数量增加X%")]ExCollection = 8,
    [EnumDesc("下一局跑酷开局时自带金币磁铁X秒")]ExMagnet = 9,
    [EnumDesc("下一局跑酷开局时自带跳高鞋X秒")]ExJump = 10,
    [EnumDesc("下一局跑酷角色攻击力增加X%")]ExAtk = 11,
    [EnumDesc("下一局跑酷时击飞动物分数增加X%")]ExMonster = 12,
    [EnumDesc("下一局跑酷时吃到星星分数增加X%")]ExStar = 13,
    [EnumDesc("下一局跑酷开局时自带护罩X秒")]ExShield = 14,

    /// <summary>
    /// Implicitly numbered 15 and 16, right after ExShield, and both have empty descriptions.
    /// </summary>
    [EnumDesc("")]ExPointsScore,
    [EnumDesc("")]ExPointsCoin
}
