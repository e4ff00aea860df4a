/*
 * Network-failure variant whose Show ignores _content, keeping the label's existing text.
 */
using UnityEngine;

public class RedeemGiftNetFailedTip : RedeemGiftFailedTip
{
    public override void Show(bool _state, string _content = null)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            redeemFailedTween.ResetToBeginning();
            redeemFailedTween.PlayForward();
        }
     }

}
