/*
 * Pay-failure tip that reuses RedeemGiftFailedTip's behavior unchanged.
 */
using UnityEngine;

public class FailurePayTip : RedeemGiftFailedTip {
}
