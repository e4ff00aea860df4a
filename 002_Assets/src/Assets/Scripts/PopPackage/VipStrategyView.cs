/*
 * Picks which VIP offer variant and button text to show, based on the gift state, VIP level, MM
 * flag and tutorial state. getStrategyTxt supplies the label for InitView.
 */
using UnityEngine;

public class VipStrategyView : StrategyView
{
    public void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop,
                         VipRunningData _vipInfo, bool _isTutorialEnable)
    {
        // The guide finger shows only when requested, below max level, and outside the tutorial.
        this.fingerAnim.gameObject.SetActive(_fingerGuid && !_vipInfo.IsMaxVipLevel && !_isTutorialEnable);
        if (Singleton<GameRunningInfo>.Instance.EnableMM)
        {
            this.strategyMM.SetActive(true);
            this.strategyA.SetActive(false);
            this.strategyB.SetActive(false);
            this.strategyC.SetActive(false);
        }
        else
        {
            this.strategyMM.SetActive(false);
            // On an automatic pop, state X hides the whole view; when opened by hand, X is shown
            // as variant A.
            if (_autoPop)
            {
                if (_strategyState == GIFT_STATE_TYPE.X)
                {
                    this.gameObject.SetActive(false);
                }
                else 
                {
                    this.strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A && !_vipInfo.IsMaxVipLevel);
                    this.strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B && !_vipInfo.IsMaxVipLevel);
                    this.strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C && !_vipInfo.IsMaxVipLevel);
                }
            }
            else
            {
                this.strategyA.SetActive((_strategyState == GIFT_STATE_TYPE.A || _strategyState == GIFT_STATE_TYPE.X) &&
                        !_vipInfo.IsMaxVipLevel);
                this.strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B && !_vipInfo.IsMaxVipLevel);
                this.strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C && !_vipInfo.IsMaxVipLevel);
            }
        }
        ExMethod.SetText(this.strategyBCBtnTxt, this.getStrategyTxt(_strategyState, _vipInfo.CurVipLevel));
        // At max level the MM variant is hidden even in MM mode, overriding the branches above.
        if (_vipInfo.IsMaxVipLevel)
        {
            this.strategyMM.SetActive(false);
        }
    }

    private string getStrategyTxt(GIFT_STATE_TYPE _strategyState, int _vipLevel)
    {
        // Levels 0 to 2 get a per-state label, and MM mode always gets "buy". Any other level,
        // including 3 and negative values, gets the top-level label.
        if (_vipLevel <= 2 && _vipLevel >= 0)
        {
            if (Singleton<GameRunningInfo>.Instance.EnableMM)
            {
                return "购买";
            }
            else
            {
                if (_strategyState == GIFT_STATE_TYPE.A)
                {
                    return "购买";
                }
                else if (_strategyState == GIFT_STATE_TYPE.B)
                {
                    return "确定";
                }
                else if (_strategyState == GIFT_STATE_TYPE.C)
                {
                    return "领取";
                }
                else
                {
                    return "购买";
                }
            }
        }
        else
        {
            return "顶级";
        }
    }

    public void HideGuidFinger()
    {
        this.fingerAnim.gameObject.SetActive(false);
    }
}
