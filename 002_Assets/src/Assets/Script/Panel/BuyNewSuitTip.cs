/*
 * Fills the suit popup from a Cloth and the player's currency map and works out how many gems are
 * still missing. When gems are missing, it shows a paid offer and tells the suit panel which pay
 * option to use. Confirming first converts gems to gold if gold was short, then hands the purchase
 * to the panel.
 */
using System.Collections.Generic;
using UnityEngine;

// 购买套装弹窗（同 UnlockNewRoleTip）：套装、价格；货币不够时提示要花的钱，购买交给 SuitCharacterPanel
public class BuyNewSuitTip : MonoBehaviour
{
    public UISprite SuitIcon;
    public UILabel SuitNameTxt;
    public UILabel SuitDescTxt;
    public UISprite PriceIcon;
    public UILabel PriceTxt;
    public UILabel NotEnoughTxt;

    private SuitCharacterPanel suitCharacterPanel;
    /// <summary>
    /// Gold still missing as of the last ShowBuyNewSuitPop; 0 when the price is in gems or gold
    /// suffices. It is read again on confirm.
    /// </summary>
    private int lackGold;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;
    }

    public void ShowBuyNewSuitPop(int _role, CLOTH_INDEX_TYPE _suit, string _roleName, Cloth _cloth, IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        SuitIcon.spriteName = "Suit" + _role + "_" + _cloth.SuitIndex;
        ExMethod.SetText(SuitNameTxt, _roleName + "·" + _cloth.ClothName);
        ExMethod.SetText(SuitDescTxt, _cloth.ClothDesc);
        PriceIcon.spriteName = _cloth.PriceType == CURRENCY_TYPE.GEM ? "Store_Gem" : "Store_Gold";
        ExMethod.SetText(PriceTxt, "x" + _cloth.PriceValue);

        // Negative when the player holds more than the price.
        int lack = _cloth.PriceValue - (int)_currencyInfoMap[_cloth.PriceType].CurrencyValue;
        lackGold = _cloth.PriceType == CURRENCY_TYPE.GOLD && lack > 0 ? lack : 0;
        // 还缺的宝石（金币不够时按兑换比例折成宝石）
        int gemLack = lackGold > 0
            ? Singleton<GameRunningInfo>.Instance.ComputeGemCoinExchangeInfo(lackGold).GemCount - (int)_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue
            : lack;
        // Price 500 gold with 300 owned gives lackGold 200, and gemLack is the gems needed for 200
        // gold minus the gems owned. A gem price of 80 with 50 owned gives 30. Enough of either
        // currency gives zero or less, which hides the notice.
        NotEnoughTxt.gameObject.SetActive(gemLack > 0);
        if (gemLack > 0)
        {
            SuitPayStru payStru = Singleton<GameRunningInfo>.Instance.ComputeSuitPayStruInfo(gemLack);
            suitCharacterPanel.curBuyIndex2Suit = (int)payStru.ThePayType;
            ExMethod.SetText(NotEnoughTxt, "宝石不足，是否花费￥" + payStru.NeedMoney + " 购买" + payStru.CouldGetCandy + "宝石");
        }
        gameObject.SetActive(true);
    }

    public void Invoke_BuyNewSuit()
    {
        gameObject.SetActive(false);
        if (lackGold > 0)
        {
            GemCoinExchangeInfo exchange = Singleton<GameRunningInfo>.Instance.ComputeGemCoinExchangeInfo(lackGold);
            // Gems are read from GameRunningData here, not from the map given to the popup.
            if ((int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue >= exchange.GemCount)
            {
                PopPackageLogic.m_pIns.GemExCoin4Suit(exchange);
            }
            else
            {
                // 先买宝石，到账后兑换金币
                Singleton<GameRunningInfo>.Instance.SetGemCoinExchangeInfo(lackGold);
                PopPackageLogic.m_pIns.NeedExchangeCoin = true;
            }
        }
        // The panel's buy runs in both branches, after any exchange has been started.
        suitCharacterPanel.Invoke_BuyNewSuitBtn();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_Close()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
