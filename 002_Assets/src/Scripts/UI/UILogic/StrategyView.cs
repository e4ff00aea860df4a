/*
 * Switches among the A, B, C and MM strategy panels and sets the shared button label from a gift
 * state. When EnableMM is on, only the MM panel shows and the label is always 领取.
 */
using UnityEngine;

/// <summary>
/// 攻略界面（攻略疯狂挣金币等）
/// </summary>
public class StrategyView : MonoBehaviour
{
    /// <summary>
    /// 攻略A界面
    /// </summary>
    [SerializeField]
    protected GameObject strategyA;

    /// <summary>
    /// 攻略B界面
    /// </summary>
    [SerializeField]
    protected GameObject strategyB;
    
    /// <summary>
    /// 攻略C界面
    /// </summary>
    [SerializeField]
    protected GameObject strategyC;

    /// <summary>
    /// 攻略MM界面
    /// </summary>
    [SerializeField]
    protected GameObject strategyMM;

    /// <summary>
    /// 文案：购买之后显示领取，先BBX值更新
    /// </summary>
    [SerializeField]
    protected UILabel strategyBCBtnTxt;

    /// <summary>
    /// 手指动画
    /// </summary>
    [SerializeField]
    protected Animation fingerAnim;

    /// <summary>
    /// 初始化界面
    /// </summary>
    /// <param name="_strategyState"></param>
    /// <param name="_fingerGuid"></param>
    /// <param name="_autoPop"></param>
    public virtual void InitView(GIFT_STATE_TYPE _strategyState, bool _fingerGuid, bool _autoPop)
    {

        // MM mode overrides both the state and the finger guide, hiding every other panel.
        if (Singleton<GameRunningInfo>.Instance.EnableMM)
        {
            strategyMM.SetActive(true);
            strategyA.SetActive(false);
            strategyB.SetActive(false);
            strategyC.SetActive(false);
            fingerAnim.gameObject.SetActive(false);
        }
        else
        {
            fingerAnim.gameObject.SetActive(_fingerGuid);
            strategyMM.SetActive(false);

            if (_autoPop)
            {
                // For automatic pops, state X hides the whole view; the A, B and C panels keep
                // whatever state they had before.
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
                // When opened by the player, state X is shown using the A panel.
                strategyA.SetActive(_strategyState == GIFT_STATE_TYPE.A || _strategyState == GIFT_STATE_TYPE.X);
                strategyB.SetActive(_strategyState == GIFT_STATE_TYPE.B);
                strategyC.SetActive(_strategyState == GIFT_STATE_TYPE.C);
            }
        }

        strategyBCBtnTxt.SetText(Singleton<GameRunningInfo>.Instance.EnableMM ? "领取" : getBtnTxt(_strategyState));
    }

    /// <summary>
    /// A, and any state other than B or C, gives an empty label.
    /// </summary>
    protected virtual string getBtnTxt(GIFT_STATE_TYPE _strategyState)
    {
        if (_strategyState == GIFT_STATE_TYPE.A)
        {
            return string.Empty;
        }
        else if (_strategyState == GIFT_STATE_TYPE.B)
        {
            return "确定";
        }
        else if (_strategyState == GIFT_STATE_TYPE.C)
        {
            return "领取";
        }
        return string.Empty;
    }
}
