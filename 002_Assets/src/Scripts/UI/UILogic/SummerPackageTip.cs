/*
 * Shows the summer package popup in a pre-purchase layout. After PayManager reports a purchase
 * through successPurchasePop, the popup reopens in the post-purchase layout with the item row
 * moved lower. The remaining-count label is written from outside through UpdatePackageNumber.
 */
using UnityEngine;

/// <summary>
/// 夏日限时经济礼包
/// </summary>
public class SummerPackageTip : PanelAnimBase
{
    [SerializeField]
    private UILabel lastNumber;

    //The Trigger of First Buy Logic
    //First buy will active prePurchaseObj
    //Other will active proPurchaseObj
    [SerializeField]
    private GameObject prePurchaseObj;
    [SerializeField]
    private GameObject proPurchaseObj;

    [SerializeField]
    private GameObject items;

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="_state"></param>
    public void Show(bool _state)
    {
        // Show(false) only deactivates the popup; the layout and sounds are applied only when
        // opening.
        gameObject.SetActive(_state);
        if (_state)
        {
            prePurchaseObj.SetActive(true);
            proPurchaseObj.SetActive(false);
            // Items sit at y -18 in the pre-purchase layout and at -64 after a purchase.
            items.transform.localPosition = new Vector3(0, -18, 0);
            SoundController.m_pIns.PlaySoundByName("LevelUp");

            //刷新倒计时
            CharacterPanelLogic.m_pIns.SummerTL.SetPackageNumCountDown();
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.SummerGift);

            Singleton<CollectManager>.Instance.IAPShow(TD_GIFT_TYPE.SUMMER);
        }
    }

    /// <summary>
    /// 购买夏日限时经济礼包
    /// </summary>
    public void Invoke_BuySummerPackage()
    {
        this.gameObject.SetActive(false);
        // The popup is hidden before the purchase starts; successPurchasePop brings it back only
        // if PayManager calls it.
        PayManager.m_pIns.Invoke_BuySummerPackage(successPurchasePop);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 下次再来
    /// </summary>
    public void Invoke_NextTimes()
    {
        this.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 购买成功
    /// </summary>
    private void successPurchasePop()
    {
        gameObject.SetActive(true);
        prePurchaseObj.SetActive(false);
        proPurchaseObj.SetActive(true);
        items.transform.localPosition = new Vector3(0, -64, 0);
    }

    /// <summary>
    /// 更新礼包购买次数
    /// </summary>
    /// <param name="_numStr"></param>
    public void UpdatePackageNumber(string _numStr)
    {
        lastNumber.SetText(_numStr);
    }


    public void Invoke_CloseSummerPackage()
    {
        this.gameObject.SetActive(false);
    }
}
