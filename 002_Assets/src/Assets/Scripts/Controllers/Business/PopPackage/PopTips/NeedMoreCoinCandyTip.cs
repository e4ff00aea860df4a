/*
 * Popup shown when coins or gems run short. ShowNeedMoreCoinCandy resets the button layout and
 * stores the currency type. It then either offers a gem-for-coin exchange, or picks the nearest
 * gem shop tier through logic() and shows its price, with an optional pig-gift row that pushes the
 * buttons down. While the popup is active, Update redraws the rewarded-ad countdown from a locally
 * stored end time chosen by that same type. The buttons forward to PopPackageLogic, so Init must
 * run before any handler is used.
 */
using System;
using UnityEngine;

public class NeedMoreCoinCandyTip : MonoBehaviour {
    
    private PopPackageLogic popPackageLogic;
    public TweenScale NeedMoreCoinCandyTween;
    public GameObject[] CoinOrCandy;
    public GameObject DesObj;
    public UILabel NeedNumber;
    public UILabel text_Tips;
    public UILabel text_Money;
    public GameObject BuyGemIAPBtn;

    public GameObject GemExCoinDes_Obj;
    public GameObject GemExCoinBtn;
    public UILabel GemNum_Text;
    public UILabel CoinNum_Text;

    public Transform CandyNoButtonObj;

    public GameObject BuyGemIAPDes_Obj;
    public UILabel BuyGemNum_Text;
    public UILabel BuyGemPrice_Text;

    public GameObject PigADObj;
    public GameObject AdvIAPBtn;
    public UILabel Time1;
    public UILabel first1;
    public UILabel Second1;
    public UILabel AdvTimes1;
    /// <summary>
    /// While true, the ad button does nothing; the value is recomputed every frame from the stored
    /// end time.
    /// </summary>
    public bool CountDownIng1=true;

    //记录当前折扣价可购买的宝石数和所需价格
    private CURRENCY_TYPE type;
    /// <summary>
    /// costNum and costPrice are set only by logic(); type is set in ShowNeedMoreCoinCandy and
    /// selects the ad key and ad ID used in the countdown and the ad handler.
    /// </summary>
    private int costNum;
    private float costPrice;

	public void Init(PopPackageLogic _popPackageLogic) {
		popPackageLogic = _popPackageLogic;
	}

	public void Show(bool _state)
	{
		gameObject.SetActive(_state);
		if(_state)
		{
			NeedMoreCoinCandyTween.PlayForward();
		}
	}

    void Update()
    {
        RefeshAdvCountDown();
    }

    private void RefeshAdvCountDown()
    {
        string lastVideoTime="";
        // GOLD reads the coin ad's end time; any other type, including gems, reads the gem ad's.
        if (type == CURRENCY_TYPE.GOLD)
        {
            lastVideoTime = LocalInfoLogic.m_pIns.GetString("Gold1000_CD_EndTime", string.Empty);
        }
        else
        {
            lastVideoTime = LocalInfoLogic.m_pIns.GetString("Gem5_CD_EndTime", string.Empty);
        }
        // An empty string means no cooldown was saved, and it is handled the same way as an
        // expired one.
        if (!lastVideoTime.Equals(string.Empty))
        {
            DateTime now = DateTime.Now;
            // DateTime.Parse uses the current culture and throws on a string it cannot read.
            DateTime pastTime = DateTime.Parse(lastVideoTime);
            if (pastTime > now)
            {
                CountDownIng1 = true;
                Time1.gameObject.SetActive(true);
                AdvTimes1.gameObject.SetActive(false);
                // For example, an end time 90 seconds ahead yields a TimeSpan of 00:01:30 for the
                // three labels.
                TimeSpan ts = pastTime.Subtract(now);
                ExMethod.SetTimeStr(ts, ref Time1, ref first1, ref Second1);
            }
            else//广告倒计时结束，进入下一轮
            {
                CountDownIng1 = false;
                Time1.gameObject.SetActive(false);
                AdvTimes1.gameObject.SetActive(true);
                RefeshAdvTimeAndMax();
            }
        }
        else
        {
            CountDownIng1 = false;
            Time1.gameObject.SetActive(false);
            AdvTimes1.gameObject.SetActive(true);
            RefeshAdvTimeAndMax();
        }
    }

    private void RefeshAdvTimeAndMax()
    {
       if(type == CURRENCY_TYPE.GOLD)
        {
            AdvTimes1.text= PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGold1000);
        }
        else
        {
            AdvTimes1.text= PGIAPManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGem5);
        }
    }

    public void Invoke_GetMoreCoinCandyYES()
	{
		popPackageLogic.Invoke_GetMoreCoinCandyYES();
	}

    public void Invoke_GetMoreCoinCandyNO()
	{
		popPackageLogic.Invoke_GetMoreCoinCandyNO();
	}

    /// <summary>
    /// 现在改为看广告激励
    /// </summary>
    public void Invoke_GetMoreCoinCandyAdv()
    {
        // Ignored while a cooldown runs; otherwise the ad ID follows the stored currency type.
        if (!CountDownIng1)
        {
            if (type == CURRENCY_TYPE.GOLD)
            {
                popPackageLogic.Invoke_GetMoreCoinCandyAdv(IncentiveVideoAdvId.AdvGold1000);

            }
            else
            {
                popPackageLogic.Invoke_GetMoreCoinCandyAdv( IncentiveVideoAdvId.AdvGem5);

            }
        }
    }

    /// <summary>
    /// 用宝石兑换金币
    /// </summary>
    public void Invoke_GemExCoin()
    {
        popPackageLogic.Invoke_GemExCoin();
    }
	
	public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type,int _curCost, int _needGems, int _coinNum)
	{
        // Restores the default layout: buttons on the y -192 row, the exchange button and purchase
        // description hidden, and the pig-gift row off, so nothing is left over from an earlier
        // call.
        BuyGemIAPDes_Obj.SetActive(false);
        GemExCoinBtn.SetActive(false);
        BuyGemIAPBtn.SetActive(true);
        AdvIAPBtn.SetActive(true);
        CandyNoButtonObj.localPosition = new Vector3(-145, -192, 0);
        BuyGemIAPBtn.transform.localPosition = new Vector3(-30, -192, 0);
        AdvIAPBtn.transform.localPosition = new Vector3(115, -192, 0);
        GemExCoinBtn.transform.localPosition = new Vector3(96.8f, -192, 0);
        PigADObj.SetActive(false);
        type = _type;
		if(_type==CURRENCY_TYPE.GOLD)
		{
            ExMethod.SetText(text_Tips, "金币不够了……");
            DesObj.SetActive(false);
            GemExCoinDes_Obj.SetActive(true);
            // Set only on the coin path; the gem path below leaves it unchanged.
            popPackageLogic.NeedExchangeCoin = true;
			// With enough gems, only the exchange and cancel buttons remain, labelled with the gem
			// cost and the coins received.
			if(ExMethod.IsGemEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap,_needGems))
            {
                ExMethod.SetText(GemNum_Text, "X" + _needGems);
                ExMethod.SetText(CoinNum_Text, "X" + _coinNum);
                GemExCoinBtn.SetActive(true);
                BuyGemIAPBtn.SetActive(false);
                AdvIAPBtn.SetActive(false);
                BuyGemIAPDes_Obj.SetActive(false);
                CandyNoButtonObj.localPosition = new Vector3(-145, -192, 0);
                GemExCoinBtn.transform.localPosition = new Vector3(96.8f, -192, 0);
            }
            else
            {
                ExMethod.SetText(GemNum_Text, "X" + _needGems);
                // Turns the gem need into the shortfall: needing 30 gems with 12 owned leaves 18,
                // which logic() rounds up to a shop tier.
                _needGems -= GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
                logic(_needGems,PayType.Item6,PayType.Item9,_type);
                ExMethod.SetText(CoinNum_Text, "X" + _coinNum);
                BuyGemIAPDes_Obj.SetActive(true);
                // costNum and costPrice are read here only after logic() has set them from the
                // chosen tier.
                ExMethod.SetText(BuyGemNum_Text, "宝石不足，是否购买" + costNum.ToString() + "宝石？");
                ExMethod.SetText(BuyGemPrice_Text, "仅需￥" + costPrice.ToString("f2"));
                GemExCoinBtn.SetActive(false);
                BuyGemIAPBtn.SetActive(true);
                AdvIAPBtn.SetActive(true);
                // The pig-gift row shows when the price qualifies and TuTu's third suit is still
                // locked; the buttons then move down to y -378.6.
                if (GameRunningInfo.Instance.ShouldPigGift(costPrice) && !SuitManager.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD))
                {
                    PigADObj.SetActive(true);
                    BuyGemIAPBtn.transform.localPosition = new Vector3(-30, -378.6f, 0);
                    AdvIAPBtn.transform.localPosition = new Vector3(115, -378.6f, 0);
                    GemExCoinBtn.transform.localPosition = new Vector3(96.8f, -378.6f, 0);
                    CandyNoButtonObj.localPosition = new Vector3(-145, -378.6f, 0);
                }
                else
                {
                    BuyGemIAPBtn.transform.localPosition = new Vector3(-30, -192, 0);
                    AdvIAPBtn.transform.localPosition = new Vector3(115, -192, 0);
                    GemExCoinBtn.transform.localPosition = new Vector3(96.8f, -192, 0);
                    CandyNoButtonObj.localPosition = new Vector3(-145, -192, 0);
                }
            }
            gameObject.SetActive(true);
			NeedMoreCoinCandyTween.PlayForward();
			return;
		}
        //为了金币的时候，不显示宝石兑换金币的信息
        DesObj.SetActive(true);
        GemExCoinDes_Obj.SetActive(false);
        // For gems, the tier is chosen from _curCost directly rather than from a shortfall.
        logic(_curCost,PayType.Item6,PayType.Item9,_type);
        CoinOrCandy[0].SetActive(false);
        CoinOrCandy[1].SetActive(true);
        ExMethod.SetText(text_Tips,"宝石不够了……");
        Debug.LogError(costPrice + "\t\t" + GameRunningInfo.Instance.ShouldPigGift(costPrice) + "\t\t" + SuitManager.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD));
        // No else branch is needed, because the reset at the top already placed the buttons on the
        // -192 row.
        if (GameRunningInfo.Instance.ShouldPigGift(costPrice) && !SuitManager.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD))
        {
            PigADObj.SetActive(true);
            BuyGemIAPBtn.transform.localPosition = new Vector3(-30, -378.6f, 0);
            AdvIAPBtn.transform.localPosition = new Vector3(115, -378.6f, 0);
            GemExCoinBtn.transform.localPosition = new Vector3(91f, -378.6f, 0);
            CandyNoButtonObj.localPosition = new Vector3(-145, -378.6f, 0);
        }
        // Formatted with two decimals, so a price of 6 becomes 6.00.
        ExMethod.SetText(text_Money,"￥"+costPrice.ToString("f2"));
        ExMethod.SetText(NeedNumber,"X"+costNum);

		gameObject.SetActive(true);
		NeedMoreCoinCandyTween.PlayForward();

    }

    //根据取得的数值，遍历查找最接近的档次
    private void logic(int _curCost,PayType _dwonLimit,PayType _upperLimit,CURRENCY_TYPE _type) {
        // Scans tiers from _dwonLimit up to, but not including, _upperLimit and stops at the first
        // whose Value covers the cost. If none does, i ends at _upperLimit and that tier is used.
        // With Item6, Item7 and Item8 holding 10, 50 and 100, a cost of 60 picks Item8 and a cost
        // of 150 falls to Item9. This relies on the PayType values in between being consecutive
        // integers present in ShopItemMap.
        int i;
        for(i=(int)_dwonLimit;i<(int)_upperLimit;i++) {
            if(_curCost <= PayManager.m_pIns.ShopItemMap[(PayType)i].Value)
                break;
        }
        PayType _type1 = (PayType)i;
        costNum = PayManager.m_pIns.ShopItemMap[_type1].Value;
        // Stores the chosen tier on PopPackageLogic for a later purchase; the price comes from
        // payInfo indexed by the tier's integer value.
        popPackageLogic.curBuyIndex = _type1;
        costPrice = (float)PGIAPManager.sharedInstance.payInfo[(int)_type1].cash;
        CollectManager.Instance.GemNeedShow(costNum);
    }
}
