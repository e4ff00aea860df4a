/*
 * Sets up the base strategy view, then labels the extra button with the base text for the gift
 * state.
 */
using UnityEngine;
using DG.Tweening;

public class GiftStrategyView : StrategyView
{
    [SerializeField]
    protected UILabel strategyCBtnTxt;
    public override void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop)
    {
        base.InitView(_strategyState, _fingerGuid, _autoPop);
        strategyCBtnTxt.SetText(getBtnTxt(_strategyState));
    }
}
