/*
 * Reuses the redeem-failed tip, but its close action closes the all-hero purchase success popup
 * through the inherited popPackageLogic.
 */
using UnityEngine;


public class AllHeroPackageSuccessTip : RedeemGiftFailedTip
{
    public override void Invoke_CloseRedeemFailedPanel()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }
}
