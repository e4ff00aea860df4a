// 趣味大奖赛中没有计数描述的主题区间(PK冠军、击败NPC、触发机关/动作类)：结算界面不显示"主题x数量"
public static class FunnyRankTheme
{
    /// <summary>
    /// Both bounds are enum members, so the range follows FUNNY_RANK_THEME's declared numeric
    /// order.
    /// </summary>
    public const FUNNY_RANK_THEME SpecialFundnyStart = FUNNY_RANK_THEME.PK_CHAMPION;
    public const FUNNY_RANK_THEME SpecialFundnyEnd = FUNNY_RANK_THEME.TRIGGER_ACT_RSLIDER;
}
