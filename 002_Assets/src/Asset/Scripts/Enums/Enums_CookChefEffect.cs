/// <summary>
/// Chef effects with None as 0; descriptions use N for a food type and X for a percentage.
/// </summary>
public enum CK_ChefEffect
{
    [EnumDesc("无")]None = 0,
    [EnumDesc("制作N类型美食不会失败")]NotFail = 1,                 //制作N类型美食不会失败
    [EnumDesc("制作N类型美食出现美味品质的概率增加X%")]AddPer = 2,        //制作N类型美食出现美味品质的概率增加X%
    [EnumDesc("制作N类型美食时间减少X%")]ReduceTime = 3,                // 制作N类型美食时间减少X%
    [EnumDesc("制作N类型美食需要的食材数量减少X%")]ReduceConsume = 4,      //制作N类型美食需要的食材数量减少X%
}
