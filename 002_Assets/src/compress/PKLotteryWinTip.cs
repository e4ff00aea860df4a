/*
 * Shows a lottery prize. A multi-award becomes a single gift box; otherwise the award string gives
 * the chip type and count for the icon, name and amount. Invoke_GotoMail forwards to the
 * PKLotteryView given by InitCurLotteryView, which must be set first.
 */
using UnityEngine;

public class PKLotteryWinTip : MonoBehaviour 
{
    #region 成员变量
    [SerializeField]
    private UISprite awardSpr;
    [SerializeField]
    private UISprite foodMenuBG;
    [SerializeField]
    private UILabel awardNameTxt;
    [SerializeField]
    private UILabel awardCountTxt;

    private PKLotteryView lotteryView;
    #endregion

    #region 函数
    public void InitShow(WheelAward _wheelAward)
    {
        gameObject.SetActive(true);

        // foodMenuBG is optional; it is hidden on every show and turned back on only for food-menu
        // chips.
        if (null != foodMenuBG)
        {
            foodMenuBG.gameObject.SetActive(false);
        }

        if (_wheelAward.IsMultiAward)
        {
            MailAwardIconTools.m_pIns.ShowBoxIcon(ref awardSpr, ATTACHICON_TYPE.PK_AWARD);
            awardNameTxt.SetText("礼盒");
            awardCountTxt.SetText("x1");
        }
        else
        {
            // AwardContent is read as "type:count", so "3:5" gives (ChipType)3 and "x5"; a
            // non-numeric type makes int.Parse throw, and a missing count makes strs[1] throw.
            string[] strs = _wheelAward.AwardContent.Split(':');
            ChipType chipType = (ChipType)int.Parse(strs[0]);
            MailAwardIconTools.m_pIns.SetSprite(ref awardSpr, chipType, ATTACHICON_TYPE.PK_AWARD);
            awardNameTxt.SetText(EnumTool.GetDesc(chipType));
            awardCountTxt.SetText("x" + strs[1]);
            if (chipType.IsFoodMenu() && (null != foodMenuBG))
            {
                foodMenuBG.gameObject.SetActive(true);
            }
        }
    }

    public void Invoke_ClosePop()
    {
        gameObject.SetActive(false);
    }
    public void Invoke_GotoMail()
    {
        lotteryView.Invoke_GotoMail();
    }

    public void InitCurLotteryView(PKLotteryView _lotteryView)
    {
        lotteryView = _lotteryView;
    }

    #endregion
}
