/*
 * Lottery failure popup with two variants that share one message label, network failure and daily
 * limit reached, each showing its own title object.
 */
using UnityEngine;

public class PKLotteryFailTip : MonoBehaviour {

    #region 成员变量
    [SerializeField]
    private GameObject netTitle;
    [SerializeField]
    private GameObject timesTitle;

    [SerializeField]
    private UILabel noPriceTxt;
    #endregion

    #region 函数

    /// <summary>
    /// Each variant overwrites the shared label and title state, so the last one called decides
    /// what shows.
    /// </summary>
    public virtual void LotteryFailNet()
    {
        gameObject.SetActive(true);

        netTitle.SetActive(true);
        timesTitle.SetActive(false);

        noPriceTxt.SetText("咦，网络好像有问题？快去更换信号通畅的网络吧！");
    }

    public virtual void LotteryFailNum()
    {
        gameObject.SetActive(true);

        netTitle.SetActive(false);
        timesTitle.SetActive(true);

        noPriceTxt.SetText("今天的抽奖次数已达到上限，请明天再来吧！");
    }

    public void Invoke_ClosePop()
    {
        gameObject.SetActive(false);
    }

    #endregion

}
