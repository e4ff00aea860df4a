/*
 * Suit-screen variant of StrategyView that also sets an always-buy button label and keeps its
 * second finger animation hidden.
 */
using UnityEngine;

public class SuitStrategyView : StrategyView 
{
    [SerializeField]
    protected UILabel strategyEnoughBtnTxt;

    [SerializeField]
    protected Animation fingerEnoughAnim;

    public override void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop)
    {
        // Unlike the base class, the finger guide follows _fingerGuid even in MM mode.
        fingerAnim.gameObject.SetActive(_fingerGuid);
        if (Singleton<GameRunningInfo>.Instance.EnableMM)
        {
            strategyMM.SetActive(true);
            strategyA.SetActive(false);
            strategyB.SetActive(false);
            strategyC.SetActive(false);
        }
        else
        {
            strategyMM.SetActive(false);

            if (_autoPop)
            {
                // Automatic pops with state X hide the whole view, as in the base class.
                if (_strategyState == GIFT_STATE_TYPE.X)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A);
                    strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B);
                    strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C);
                }
            }
            else
            {
                strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A || _strategyState == GIFT_STATE_TYPE.X);
                strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B);
                strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C);
            }
        }

        string tStrategyTxt = getStrategyTxt(_strategyState);
        strategyBCBtnTxt.SetText(tStrategyTxt);
        strategyEnoughBtnTxt.SetText("立即购买");
        fingerEnoughAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// MM mode, state A, and any state other than B or C all give 立即购买; B gives 确  定 and C gives
    /// 立即领取.
    /// </summary>
    protected virtual string getStrategyTxt(GIFT_STATE_TYPE _strategyState)
    {
        if (Singleton<GameRunningInfo>.Instance.EnableMM)
        {
            return "立即购买";
        }

        if (_strategyState == GIFT_STATE_TYPE.A)
        {
            return "立即购买";
        }
        else if (_strategyState == GIFT_STATE_TYPE.B)
        {
            return "确  定";
        }
        else if (_strategyState == GIFT_STATE_TYPE.C)
        {
            return "立即领取";
        }
        return "立即购买";
    }
}
