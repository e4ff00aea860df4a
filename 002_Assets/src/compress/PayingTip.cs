/*
 * Paying notice whose close hides it and cancels the pending purchase, with no button sound.
 */
using UnityEngine;

public class PayingTip : RedeemGiftFailedTip
{

    public override void Invoke_CloseRedeemFailedPanel()
    {
        gameObject.SetActive(false);
        PGIAPManager.sharedInstance.CancelBuy();
    }
}
