/*
 * Adds nothing to LanterShopRuleView; it inherits all of that view's behaviour under its own type
 * name.
 */
using UnityEngine;

public class RankRuleViewManager : LanterShopRuleView
{
}
