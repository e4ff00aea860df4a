/// <summary>
/// Empty subclass that inherits all of its behavior from LanterShopRuleView.
/// </summary>
public class PKDetailViewManager : LanterShopRuleView {
    
}
