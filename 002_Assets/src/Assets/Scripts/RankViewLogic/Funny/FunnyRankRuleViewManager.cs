/// <summary>
/// Rule view for fun rankings that reuses LanterShopRuleView unchanged.
/// </summary>
public class FunnyRankRuleViewManager : LanterShopRuleView
{
}
