/*
 * Shows the purchase-success popup for gold or gems. Init must run first: it stores the
 * PopPackageLogic reference used for closing and hooks the end of the tween so this object is
 * refreshed through it. Each show hides every gold and gem picture, activates the one at _index,
 * and plays the scale tween.
 */
using UnityEngine;

public class SuccessPayTip : MonoBehaviour
{
    /// <summary>
    /// 引用PopPackageLogic
    /// </summary>
    private PopPackageLogic popPackageLogic;
    /// <summary>
    /// 购买成功动画
    /// </summary>
    [SerializeField]
    private TweenScale successBuyTween;

    public UILabel SuccessIntroduce;
    public GameObject[] Pic_Candy;
    public GameObject[] Pic_Gold;
    public UILabel Title;
    
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;

        // EventDelegate.Set replaces earlier handlers, so calling Init again doesn't stack
        // refreshes.
        EventDelegate.Set(successBuyTween.onFinished, delegate 
        {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        });
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            successBuyTween.ResetToBeginning();
            successBuyTween.PlayForward();
        }
    }


    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        Title.text = "购买成功";
        // Pic_Gold is indexed using Pic_Candy's length, so it needs at least as many entries.
        for (int i = 0; i < Pic_Candy.Length; i++)
        {
            Pic_Candy[i].SetActive(false);
            Pic_Gold[i].SetActive(false);
        }
        Show(true);
        if (_type == CURRENCY_TYPE.GOLD)
        {
            SuccessIntroduce.SetText("金币X" + _number.ToString());
            Pic_Gold[_index].SetActive(true);
        }
        else
        {
            // Gem amounts are doubled when first-gem-buy is active and a purchase just succeeded,
            // e.g. 60 becomes 宝石X120; gold is never doubled.
            if (Singleton<PowerupLogic>.Instance.IsFirstBuyGem && PayManager.m_pIns.purchaseSuccess)
            {
                _number *= 2;
            }
            SuccessIntroduce.SetText("宝石X" + _number.ToString());
            Pic_Candy[_index].SetActive(true);
        }
    }

    public void ShowSuccessInVideoAdv(CURRENCY_TYPE _type, int _number, int _index)
    {
        // Same as ShowSuccessBuy, except that the title is cleared.
        Title.text = string.Empty;
        for (int i = 0; i < Pic_Candy.Length; i++)
        {
            Pic_Candy[i].SetActive(false);
            Pic_Gold[i].SetActive(false);
        }
        Show(true);
        if (_type == CURRENCY_TYPE.GOLD)
        {
            SuccessIntroduce.SetText("金币X" + _number.ToString());
            Pic_Gold[_index].SetActive(true);
        }
        else
        {
            if (Singleton<PowerupLogic>.Instance.IsFirstBuyGem && PayManager.m_pIns.purchaseSuccess)
            {
                _number *= 2;
            }
            SuccessIntroduce.SetText("宝石X" + _number.ToString());
            Pic_Candy[_index].SetActive(true);
        }
    }

   
    public void Invoke_CloseSuccessBuy()
    {
        popPackageLogic.Invoke_CloseSuccessBuy();

    }

    /// <summary>
    /// Clearing purchaseSuccess on hide limits the gem doubling to the display that follows a
    /// purchase.
    /// </summary>
    void OnDisable()
    {
        PayManager.m_pIns.purchaseSuccess = false;
    }
}
