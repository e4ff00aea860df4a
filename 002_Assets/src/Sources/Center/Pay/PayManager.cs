/*
 * Routes in-app purchases for gems, gift packages, revives, upgrades and VIP levels through
 * PGIAPManager, then grants the rewards. Most Invoke_ methods take one of two paths. In debugMode
 * they call the matching success handler directly. Otherwise they call callPluginPurchase, whose
 * success callback switches on the returned item index to that same handler. BuySuccessByBudan
 * reaches the same handlers for reissued orders, passing no callbacks. Rewards come from
 * ShopItemMap, which holds single gem amounts, and PurchaseConfigMap, which holds multi-chip
 * packages, and both are applied through the AcceptPurchaseItem overloads. Handlers set flags on
 * other singletons such as PopPackageLogic and GameRunningInfo, and the failure callback clears
 * the pending ones.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using GameLogicNew;

public class PayManager : MonoBehaviour
{
  /// <summary>
  /// Assigned in Awake, so it is null until this component has awoken, and if several instances
  /// exist, the last one to wake wins.
  /// </summary>
  public static PayManager m_pIns = null;

  /// <summary>
  /// Becomes true on the first gem purchase handled by callbackPurchaseCurrencySuccess and is not
  /// reset in this class. Together with PowerupLogic.IsFirstBuyGem, it decides whether gem rewards
  /// are doubled.
  /// </summary>
  public bool purchaseSuccess;
  /// <summary>
  /// When enabled in the inspector, purchases skip the plugin and grant their rewards immediately.
  /// </summary>
  [SerializeField]
  private bool debugMode;

  /// <summary>
  /// Pay types checked by IsAllItemsRestored, each through a local key formed as "Restored" plus
  /// the enum name.
  /// </summary>
  private PayType[] _restoreItems = new PayType[]
  {
    PayType.Item5,
    PayType.Item10,
    PayType.Item11,
    PayType.Item12,
    PayType.Item14,
    PayType.Item15,
    PayType.Item16,
    PayType.Item17,
    PayType.Item18
  };

  /// <summary>
  /// Makes buyVipSuccessHandle auto-unlock a level box once, after which it is reset. A failed
  /// purchase also clears it.
  /// </summary>
  public bool NeedAutoUnlockBox;
  /// <summary>
  /// 礼包购买列表
  /// </summary>
  public readonly IDictionary<PayType, IDictionary<ChipType, int>> PurchaseConfigMap = new Dictionary<PayType, IDictionary<ChipType, int>>()
  {
    { PayType.Item1,
        new Dictionary<ChipType, int>()
        {
          { ChipType.Coin, 2888 },
                        { ChipType.IPDash, 1 },
                        { ChipType.IPHealHP, 1 },
                        { ChipType.IPJump, 1 }
        }
    },
    {
                    PayType.Item10,//珂南的礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.SuagrCloth_A, 1 },
                        { ChipType.Gem, 20 },
                        { ChipType.IBPlane, 3 },
                        { ChipType.IBDash, 3 },
                        { ChipType.IBMoreHP, 3 }
                    }
                },
    {
                    PayType.Item11,//女神礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.MotherCloth_A, 1 }
                    }
                },
    {
                    PayType.Item12,//花儿爸的礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.BHFatherCloth_A, 1 }
                    }
                },
    {
                    PayType.Item21,//夏日免费限时送
                    new Dictionary<ChipType, int>()
                        {
                            {ChipType.Gem,8},
                            {ChipType.Coin,8888},      
                            {ChipType.IBPlane,2},
                            {ChipType.IPDash,2},
                            {ChipType.MeiXianChip,20}
                        }
    },
    {
                    PayType.Item17,    //玩家的礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.SuagrCloth_S, 1 },
                        { ChipType.Gem, 20 },
                        { ChipType.IBPlane, 3 },
                        { ChipType.IBDash, 3 },
                        { ChipType.IBMoreHP, 3 }
                        
                    }
                },
    {
                    PayType.Item18,    //小丑皮肤的礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.XiaoMingCloth_S, 1 }
                    }
                },
    {
                    PayType.Item19,    //魔法师皮肤的礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.MotherCloth_S, 1 }
                    }
                },
    {
                    PayType.Item20,    //火星皮肤的礼包
                    new Dictionary<ChipType, int>()
                    {
                        { ChipType.BHFatherCloth_S ,1},
                    }
                }
  };



  /// <summary>
  /// Gem shop entries, each holding exactly one chip and amount. AcceptPurchaseItem checks this map
  /// before PurchaseConfigMap, and callbackPurchaseCurrencySuccess indexes it directly, so it must
  /// contain every pay type passed there.
  /// </summary>
  public readonly IDictionary<PayType, KeyValuePair<ChipType, int>> ShopItemMap =
      new Dictionary<PayType, KeyValuePair<ChipType, int>>()
      {
                {PayType.Item6, new KeyValuePair<ChipType, int>(ChipType.Gem, 20)},
                {PayType.Item7, new KeyValuePair<ChipType, int>(ChipType.Gem, 100)},
                {PayType.Item8, new KeyValuePair<ChipType, int>(ChipType.Gem, 150)},
                {PayType.Item9, new KeyValuePair<ChipType, int>(ChipType.Gem, 250)}
      };

  void Awake()
  {
    m_pIns = this;
  }
  #region buy special offer package
  /// <summary>
  /// buy the special offer package in popup package panel.
  /// </summary>
  public void Invoke_BuySpecialOfferPackage(Action _callBack = null)
  {
    // With no callback on the main panel, the method recurses once with the revive continuation as
    // the callback. That second call is non-null, so it falls through to the plugin purchase
    // instead of looping.
    if (_callBack == null && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL) {
      Invoke_BuySpecialOfferPackage(MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn);
    } else {
      callPluginPurchase(PayType.Item1, _callBack);
    }
  }
  /// <summary>
  /// buy special offer package successfully.
  /// </summary>
  public void SuccessBuySpecialOfferPackage(Action _callBack = null)
  {
    // Applies Item1's package contents and the first-buy gift check, then lets the tip object
    // finish and run the callback.
    AcceptPurchaseItem(PayType.Item1);
    PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.GetSpecialOfferPackage(_callBack);
  }
  #endregion
  #region IAP
  /// <summary>
  /// Candy buttons 1 to 4 map to gem shop items Item6 to Item9 and share purchaseCurrency, playing
  /// the button sound whether or not the purchase later succeeds.
  /// </summary>
  public void Invoke_BuyCandy1()
  {
    purchaseCurrency(PayType.Item6);
    SoundController.m_pIns.PlaySoundByName("Button");
  }

  public void Invoke_BuyCandy2()
  {
    purchaseCurrency(PayType.Item7);
    SoundController.m_pIns.PlaySoundByName("Button");
  }

  public void Invoke_BuyCandy3()
  {
    purchaseCurrency(PayType.Item8);
    SoundController.m_pIns.PlaySoundByName("Button");
  }

  public void Invoke_BuyCandy4( Action _callBack = null ,Action _callBack4Pop=null)
  {
    purchaseCurrency(PayType.Item9, _callBack, _callBack4Pop);
    SoundController.m_pIns.PlaySoundByName("Button");
    // Hides the first-gem double tip as soon as the largest pack is requested, before the result
    // arrives.
    PowerupsPanelLogic.m_pIns.SetFirstBuyGemDoubleTipShow(false);
  }
  /// <summary>
  /// 货币类商品购买
  /// </summary>
  private void purchaseCurrency(PayType _payType, Action _callBack = null ,Action _callBack4Pop=null)
  {
    // The debug path runs the caller's callback before granting gems, while the plugin path grants
    // first and calls back afterwards.
    if (debugMode) {
      if (_callBack!=null){
        _callBack();
      }
      callbackPurchaseCurrencySuccess(_payType);
      // Always true for the four candy types that reach this method, so any debug gem purchase
      // ends the first-buy double bonus.
      if (_payType == PayType.Item6 || _payType == PayType.Item7 || _payType == PayType.Item8 || _payType == PayType.Item9) {
        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
      }
      // A pending gem-to-coin exchange runs after the gems are credited, so it can spend them.
      if (PopPackageLogic.m_pIns.NeedExchangeCoin) {
        PopPackageLogic.m_pIns.Invoke_GemExCoin();
      }
    } else {
      callPluginPurchase(_payType,_callBack,_callBack4Pop);
    }
  }

  private void callbackPurchaseCurrencySuccess(PayType _payType)
  {
    // Set before granting so that AcceptPurchaseItem can double this very purchase when
    // PowerupLogic.IsFirstBuyGem is still true. Callers clear that flag only after this returns.
    purchaseSuccess = true;
    // Gem calculate.
    AcceptPurchaseItem(_payType, false);
    CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    // Panel slot index counted from Item6: Item6 gives 0, and the later candy types give their
    // numeric distance from Item6.
    int index = (int)_payType - (int)PayType.Item6;
    // Displays the table amount, not the doubled amount that may have been credited.
    PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GEM, ShopItemMap[_payType].Value, index);
    if (Singleton<GameRunningInfo>.Instance.ShouldPigGift(_payType)) {
      FirstBuy6RMBGem();
    }
    SoundController.m_pIns.PlaySoundByName("GetProp");
  }

  public void ShowBuyRoleSuccess()
  {
    // Reopens the unlock window on the role being bought, but only for a role purchase started
    // through IAP, then clears that flag so later calls do nothing.
    if (UnLockCharacterWin.m_pInstance.buyRoleIAP) {
      UnLockCharacterWin.m_pInstance.OnEnter(UnLockCharacterWin.m_pInstance.curBuyRoleIndex);
      UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
    }
  }

  public void ShowBuySuitSuccess()
  {
  }
  #endregion
  #region plugin IAP

  /// <summary>
  /// check whether all items which need to be restored has been restored.
  /// </summary>
  public bool IsAllItemsRestored()
  {
    // Stops at the first item whose restored marker reads 0. The result is true only when the loop
    // ran past the end, meaning every listed item has a nonzero marker.
    int index = 0;
    for (; index < _restoreItems.Length; ++index) {
      // The cast applies to the whole concatenation, giving a key such as "Restored" followed by
      // the enum name.
      string key = "Restored"+ _restoreItems[index] as string;
      if (LocalInfoLogic.m_pIns.GetInt(key) == 0) {
        break;
      }
    }
    return index >= _restoreItems.Length;
  }

  /// <summary>
  /// 调用支付插件购买玩家指定的商品
  /// </summary>
  /// <param name="_payType">商品类型</param>
  /// <param name="_callBack">回调函数</param>
  public void callPluginPurchase(PayType _payType, Action _callBack = null ,Action _callBack4Pop=null)
  {
        // Reports the purchase click with the plugin's item name before the request is made.
        Singleton <CollectManager>.Instance.ClickIAP(PGIAPManager.sharedInstance.GetPayItem(_payType).name);
        // Three callbacks follow: success, failure, and a third that forwards the item to
        // CollectInfoKernel. The success handler picks its branch from payItem.index, not from
        // _payType.
        PGIAPManager.sharedInstance.BuyItemTrigger((int)_payType, payItem => {
            switch ((PayType)payItem.index) {
                case PayType.Item1:  //special offer package will disappear.
                    AcceptPurchaseItem(PayType.Item1);
                    PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.GetSpecialOfferPackage(_callBack);
                    break;
                case PayType.Item2:
                    MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
                    // The 20-gem bonus is paid only on the first paid revive, tracked by the
                    // "FirstBuyRelive" local flag.
                    if (LocalInfoLogic.m_pIns.GetInt("FirstBuyRelive", 0) == 0) {
                        GameRunningData.m_pIns.UpdateGem(20);
                        LocalInfoLogic.m_pIns.SetInt("FirstBuyRelive", 1);
                    }
                    break;
                case PayType.Item3:
                    MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();
                    break;
                case PayType.Item4:
                    GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
                    break;
                case PayType.Item5:
                    // For Item5 the upgrade itself is left to the caller's callback, and nothing
                    // else is granted here.
                    if (_callBack != null) {
                        _callBack();
                    }
                    break;
                case PayType.Item6:
                    callbackPurchaseCurrencySuccess(PayType.Item6);
                    Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
                    if (_callBack!=null){
                        _callBack();
                    }
                    break;
                case PayType.Item7:
                    callbackPurchaseCurrencySuccess(PayType.Item7);
                    Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
                    if (_callBack!=null){
                        _callBack();
                    }
                    break;
                case PayType.Item8:
                    callbackPurchaseCurrencySuccess(PayType.Item8);
                    Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
                    if (_callBack!=null){
                        _callBack();
                    }
                    break;
                case PayType.Item9:
                    callbackPurchaseCurrencySuccess(PayType.Item9);
                    Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
                    // Only Item9 and Item10 hand _callBack4Pop to PopPackageLogic, and other cases
                    // ignore it.
                    PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                    if (_callBack!=null){
                        _callBack();
                    }
                    break;
                case PayType.Item10:
                    SuccessBuyKeNan(_callBack);
                    PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                    break;
                case PayType.Item11:
                    BuyGoddesPackageSuccess(_callBack);
                    break;
                case PayType.Item12:
                    BuyMrRightPackageSuccess(_callBack);
                    break;
                case PayType.Item21:
                    BuySummerPackageSuccess(_callBack);
                    break;
                case PayType.Item14:
                    buyVipSuccessHandle(_callBack);
                    break;
                case PayType.Item15:
                    buyVipSuccessHandle(_callBack);
                    break;
                case PayType.Item16:
                    buyVipSuccessHandle(_callBack);
                    break;
                case PayType.Item17:
                    SuccessBuyPlayBoy(_callBack);
                    break;
                case PayType.Item18:
                    SuccessBuyClown(_callBack);
                    break;
                case PayType.Item19:
                    SuccessBuyMagic(_callBack);
                    break;
                case PayType.Item20:
                    SuccessBuyMars(_callBack);
                    break;
            }
            // Runs after every branch, including index values matched by no case.
            Singleton<CollectManager>.Instance.FinishIAP(payItem.name);
            if (PopPackageLogic.m_pIns.NeedExchangeCoin) {
                PopPackageLogic.m_pIns.Invoke_GemExCoin();
            }
        }, payItem => {
            // Clears every pending flag a purchase may have set, covering role, suit, coin
            // exchange, box unlock and auto-unlock, so an abandoned purchase does not trigger them
            // later.
            Debug.LogError("pay faield");
            UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
            SuitCharacterPanel.m_pInstance.m_bIsBuying = false;
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
                //Unlock crossBox Exchange data clear up.
            PopPackageLogic.m_pIns.NeedExchangeCoin = false;
            SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;
                //Unlock Box.
            PopPackageLogic.m_pIns.ToBuyPayBox = false;
            PopPackageLogic.m_pIns.ToOpenLevelBox = false;
            NeedAutoUnlockBox = false;
            MainPanelLogic.m_pIns.RefreshBilling();
        }, (payItem) => {
            Singleton<CollectInfoKernel>.Instance.ClickIAP(payItem);
        });
  }

  /// <summary>
  /// 补单的回调函数
  /// </summary>
  /// <param name="payItem">补发的商品</param>
  public void BuySuccessByBudan(PayItem payItem)
  {
    // Same dispatch as the plugin success callback, but without UI callbacks. Item2 grants only
    // its 20 gems with no revive or flag check, and Item5 performs the max-level upgrade itself.
    switch ((PayType)payItem.index) {
      case PayType.Item1:
        AcceptPurchaseItem(PayType.Item1);
        PopPackageLogic.m_pIns.SpecialOfferPackageTipObj.GetSpecialOfferPackage();
        break;
      case PayType.Item2:
        GameRunningData.m_pIns.UpdateGem(20);
        break;
      case PayType.Item4:
        GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
        break;
      case PayType.Item5:
        // The guard makes a repeated reissue harmless once the item is already at max level.
        if (!Singleton<CookRunDataManager>.Instance.IsKwareMaxLv) {
          Singleton<CookRunDataManager>.Instance.UpgradeKware2MaxLevel();
        }
        break;
      case PayType.Item6:
        callbackPurchaseCurrencySuccess(PayType.Item6);
        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
        break;
      case PayType.Item7:
        callbackPurchaseCurrencySuccess(PayType.Item7);
        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
        break;
      case PayType.Item8:
        callbackPurchaseCurrencySuccess(PayType.Item8);
        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
        break;
      case PayType.Item9:
        callbackPurchaseCurrencySuccess(PayType.Item9);
        Singleton<PowerupLogic>.Instance.IsFirstBuyGem = false;
        break;
      case PayType.Item10:
        SuccessBuyKeNan();
        break;
      case PayType.Item11:
        BuyGoddesPackageSuccess();
        break;
      case PayType.Item12:
        BuyMrRightPackageSuccess();
        break;
      case PayType.Item21:
        BuySummerPackageSuccess();
        break;
      case PayType.Item14:
        buyVipSuccessHandle();
        break;
      case PayType.Item15:
        buyVipSuccessHandle();

        break;
      case PayType.Item16:
        buyVipSuccessHandle();
        break;
      case PayType.Item17:
        SuccessBuyPlayBoy();
        break;
      case PayType.Item18:
        SuccessBuyClown();
        break;
      case PayType.Item19:
        SuccessBuyMagic();
        break;
      case PayType.Item20:
        SuccessBuyMars();
        break;
    }
  }

  private void buyVipSuccessHandle(Action _callBack = null)
  {
    // The returned chip is only logged.
    ChipType chip = Singleton<VipRunningData>.Instance.UpdateVipLevel();
    UnityEngine.Debug.LogError("buyVipSuccessHandle\t\t" + chip);
    PopPackageLogic.m_pIns.ShowVipUpgradeSuccess();
    PKEntrancePanelLogic.m_pIns.VipUpgradeRefreshFreeTimes();
    // The PK entrance refresh may activate its object, so it is hidden again unless that panel is
    // current.
    if (UILogic.m_pIns.CurPanelName != PANEL_NAME.PKENTERANCEPANEL) {
      PKEntrancePanelLogic.m_pIns.gameObject.SetActive(false);
    }
    if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL) {
      MainPanelLogic.m_pIns.ShowResurrectTipReal();
    }
    // Consumes the one-shot request so that a later VIP purchase does not unlock another box.
    if (NeedAutoUnlockBox) {
      LevelChoicePanelLogic.m_pIns.AutoUnlockBox();
      NeedAutoUnlockBox = false;
    }
    if (_callBack != null) {
      _callBack();
    }
  }

  #endregion

  /// <summary>
  /// Accept purchase item. Increase the corresponding number of the commodity.
  /// </summary>
  /// <param name="_payType">商品的ID.</param>
  /// <param name="_state">是否在此发放首充奖励.</param>
  public void AcceptPurchaseItem(PayType _payType, bool _state = true)
  {
    // Shop types take priority over packages. A type in neither map only logs an error, yet still
    // reaches the gift check.
    if (ShopItemMap.ContainsKey(_payType)) {
      AcceptPurchaseItem(ShopItemMap[_payType]);
    } else if (PurchaseConfigMap.ContainsKey(_payType)) {
      AcceptPurchaseItem(PurchaseConfigMap[_payType]);
      // Runs only for package rewards.
      MainPanelLogic.m_pIns.surplusNumberInit();
    } else {
      Debug.LogError("_payType = " + _payType);
    }
    // Grants the first-buy gift unless the caller passes false to handle it itself.
    if (_state &&
        Singleton<GameRunningInfo>.Instance.ShouldPigGift(_payType))
    {
      FirstBuy6RMBGem();
    }
  }

  /// <summary>
  /// Accept the purchase item.
  /// </summary>
  public void AcceptPurchaseItem(KeyValuePair<ChipType, int> _pair)
  {
    // Gems are doubled when both first-buy flags hold: Item9's 250 gems become 500 on the
    // qualifying first purchase. Any other chip is handed to AcceptReward unchanged.
    if (_pair.Key == ChipType.Gem) {
      if (Singleton<PowerupLogic>.Instance.IsFirstBuyGem && purchaseSuccess) {
        GameRunningData.m_pIns.UpdateGem(_pair.Value * 2);
      } else {
        GameRunningData.m_pIns.UpdateGem(_pair.Value);
      }
    } else {
      GameRunningData.m_pIns.AcceptReward(_pair);
    }
  }

  public void FirstBuy6RMBGem()
  {
    // Returns early when the gift suit is already unlocked, so repeated purchases neither set the
    // bought flag again nor refresh the preview.
    if (Singleton<SuitManager>.Instance.SuitIsUnlock(GameLogicNew.RoleLogicNew.HeroType.TuTu,CLOTH_INDEX_TYPE.THIRD))
      return;

    Singleton<GameRunningInfo>.Instance.Is6RMBGemBought = true;
    Singleton<SuitManager>.Instance.UnlockOneSuit(GameLogicNew.RoleLogicNew.HeroType.TuTu,CLOTH_INDEX_TYPE.THIRD,false);

     // The preview is refreshed only when the character panel is open on that hero, and otherwise
     // the unlock is silent.
     if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL && CharacterPanelLogic.m_pIns.PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.TuTu) {
      SuitPreviewLogic.m_pIns.DressThisSuit(GameLogicNew.RoleLogicNew.HeroType.TuTu,CLOTH_INDEX_TYPE.THIRD);
      SuitPreviewLogic.m_pIns.UpdateSuitButton();
      CharacterManager.m_pIns.UpdatePreviewSee();
      CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    }
  }
  /// <summary>
  /// Goes through the single-pair overload for each entry, so package gems follow the doubling
  /// rule.
  /// </summary>
  public void AcceptPurchaseItem(IDictionary<ChipType, int> _map)
  {
    foreach (var pair in _map) {
      AcceptPurchaseItem(pair);
    }
  }

  /// <summary>
  /// Revive sources are tried in this order: tutorial, one daily free revive, VIP revive, rewarded
  /// video, and finally a paid Item2 purchase. Only the first matching source is used.
  /// </summary>
  public void Invoke_BuyRevive()
  {
    SoundController.m_pIns.PlaySoundByName("Button");
    try {
      // Both the tutorial state and the one-off tutorial revive flag give a free revive, and the
      // flag is cleared after use.
      if (Singleton<TutorialControl>.Instance.IsTutorialEnable || GameUIController.m_pIns.IsTutorialRevive) {
        MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
        GameUIController.m_pIns.IsTutorialRevive = false;
      }//special offer the free resurrect time.
      else if (GamePlayerPrefsData.Instance.TodayfreeResurrect < 1) {
        GamePlayerPrefsData.Instance.SetTodayfreeResurrectValue(1);
        MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
      }//vip free resurrect.
      else if (MainPanelLogic.m_pIns.b_mIsVipRelive) {
        MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
        MainPanelLogic.m_pIns.b_mIsVipRelive = false;
      }//video resurrect first, then nomal resurrect.
      else if (GamePlayerPrefsData.Instance.VideoReviveTimes > 0 && Singleton<ADStrategy>.Instance.isVideoRevive()) {
        Debug.LogError("video:" + GamePlayerPrefsData.Instance.VideoReviveTimes);
        PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(4);
      }
      else {
        callPluginPurchase(PayType.Item2);
      }
    } catch (Exception ex) {
      Debug.LogError("---------Revive Exception!!!==" + (ex == null ? "<null>" : ex.Message));
    }
  }

  public void VideoReviveCallBack(string flag)
  {
    Debug.LogError("video--:" + GamePlayerPrefsData.Instance.VideoReviveTimes + ",flag:" + flag);
    // Spends one video revive per callback, whatever the flag value, and no lower bound is checked
    // here.
    GamePlayerPrefsData.Instance.VideoReviveTimes--;
    MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
  }

  public void Invoke_BuySuperRevive()
  {
    // Ignored during the tutorial, before the button sound plays.
    if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
      return;
    }
    SoundController.m_pIns.PlaySoundByName("Button");
    if (debugMode) {
      MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();
      return;
    }
    callPluginPurchase(PayType.Item3);
  }

  public void Invoke_UpgradeAllByOneClick()
  {
    if (debugMode) {
      GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
    } else {
      callPluginPurchase(PayType.Item4);
    }
  }

  private void PlayVideoFail()
  {
    Debug.LogError("PlayVideoFail!");
  }

  //女神礼包成功的回调
  public void BuyGoddesPackageSuccess(Action _callBack = null)
  {
    // Grants the package contents first, then closes the offer and records the purchase so it is
    // not offered again.
    AcceptPurchaseItem(PayType.Item11);

    PopPackageLogic.m_pIns.CloseGoddesPackage();

    Singleton<GameRunningInfo>.Instance.IsGoddesPackageHasBuy = true;

    // The role is activated after the buy flag is set, and the caller's callback runs before
    // analytics records the role.
    successBuyRole(GameLogicNew.RoleLogicNew.HeroType.TTMother, CLOTH_INDEX_TYPE.THIRD);

    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.TTMother);
  }

  public void Invoke_BuyGoddesPackage(Action _callBack = null ,Action _callBack4Pop=null)
  {
    if (debugMode) {
      BuyGoddesPackageSuccess(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item11,_callBack,_callBack4Pop);
    }
  }

  public void BuyMrRightPackageSuccess(Action _callBack = null)
  {
    AcceptPurchaseItem(PayType.Item12);

    PopPackageLogic.m_pIns.CloseMrRightPackage();

    Singleton<GameRunningInfo>.Instance.IsMrRightPackageHasBuy = true;

    successBuyRole(GameLogicNew.RoleLogicNew.HeroType.TTFather, CLOTH_INDEX_TYPE.THIRD);

    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.TTFather);
  }
  public void Invoke_BuyMrRightPackage(Action _callBack = null, Action _callBack4Pop = null)
  {
    if (debugMode) {
      BuyMrRightPackageSuccess(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item12,_callBack,_callBack4Pop);
    }
  }

  /// <summary>
  /// Unlike the other package buyers, the debug path plays no extra sound here, because
  /// BuySummerPackageSuccess plays it itself.
  /// </summary>
  public void Invoke_BuySummerPackage(Action _callBack = null, Action _callBack4Pop = null) {
    if (debugMode) {
      BuySummerPackageSuccess(_callBack);
    } else {
      callPluginPurchase(PayType.Item21, _callBack, _callBack4Pop);
    }
  }

  public void BuySummerPackageSuccess(Action _callBack = null) {
    AcceptPurchaseItem(PayType.Item21);
    // Marks the package bought before hiding its display.
    CharacterPanelLogic.m_pIns.SummerPackageHasBuy = true;
    SoundController.m_pIns.PlaySoundByName("GetProp");
    CharacterPanelLogic.m_pIns.UpdateSummerPackageShow(false);
    if (_callBack != null) {
      _callBack();
    }
  }

  public void Invoke_BuyKeNan(Action _callBack = null, Action _callBack4Pop = null)
  {
    if (debugMode) {
      SuccessBuyKeNan(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item10, _callBack, _callBack4Pop);
    }
  }

  public void SuccessBuyKeNan(Action _callBack = null)
  {
    AcceptPurchaseItem(PayType.Item10);
    // Hides the tip object directly instead of calling a close method as the other packages do.
    PopPackageLogic.m_pIns.KeNanPackageTipObj.gameObject.SetActive(false);
    CharacterPanelLogic.m_pIns.BuyKeNanSuccess();
    Singleton<GameRunningInfo>.Instance.IsKeNanPackageHasBuy = true;
    successBuyRole(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, (CLOTH_INDEX_TYPE.THIRD));
    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang);
  }

  public void SuccessBuyPlayBoy(Action _callBack = null)
  {
    AcceptPurchaseItem(PayType.Item17);

    PopPackageLogic.m_pIns.ClosePlayboy();

    Singleton<GameRunningInfo>.Instance.IsPlayboyHasBuy = true;

    // On the main panel the hero is activated and the suit handed over without successBuyRole's
    // character panel preview and unlock UI. Elsewhere the full role flow runs.
    if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL) {
      MainPanelLogic.m_pIns.RefreshLockBtn();
      GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang].
          RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
      PopPackageLogic.m_pIns.HandRoleSucesss(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.FOURTH);
    } else {
      successBuyRole(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.FOURTH);
    }

    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang);
  }

  public void Invoke_BuyPlayBoy(Action _callBack = null, Action _callBack4Pop = null)
  {
    if (debugMode) {
      SuccessBuyPlayBoy(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item17,_callBack,_callBack4Pop);
    }
  }

  public void SuccessBuyClown(Action _callBack = null)
  {
    AcceptPurchaseItem(PayType.Item18);

    PopPackageLogic.m_pIns.CloseClown();

    Singleton<GameRunningInfo>.Instance.IsClownHasBuy = true;

    successBuyRole(GameLogicNew.RoleLogicNew.HeroType.ShuaZi, CLOTH_INDEX_TYPE.FOURTH);

    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.ShuaZi);
  }

  public void Invoke_BuyClown(Action _callBack = null,Action _callBack4Pop=null)
  {
    if (debugMode) {
      SuccessBuyClown(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item18,_callBack,_callBack4Pop);
    }
  }

  public void SuccessBuyMars(Action _callBack = null)
  {
    AcceptPurchaseItem(PayType.Item20);

    PopPackageLogic.m_pIns.CloseMars();

    Singleton<GameRunningInfo>.Instance.IsMarsGiftHasBuy = true;

    // Uses the same hero as the Mr Right package, but the fourth cloth index instead of the third.
    successBuyRole(GameLogicNew.RoleLogicNew.HeroType.TTFather, CLOTH_INDEX_TYPE.FOURTH);

    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.TTFather);
  }

  public void Invoke_BuyMars(Action _callBack = null, Action _callBack4Pop = null)
  {
    if (debugMode) {
      SuccessBuyMars(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item20, _callBack, _callBack4Pop);
    }
  }

  public void SuccessBuyMagic(Action _callBack = null)
  {
    AcceptPurchaseItem(PayType.Item19);

    PopPackageLogic.m_pIns.CloseMagic();

    Singleton<GameRunningInfo>.Instance.IsMagicGiftHasBuy = true;

    // Uses the same hero as the goddess package, but the fourth cloth index instead of the third.
    successBuyRole(GameLogicNew.RoleLogicNew.HeroType.TTMother, CLOTH_INDEX_TYPE.FOURTH);

    if (_callBack != null) {
      _callBack();
    }
    Singleton<CollectManager>.Instance.RoleBuySuccess(GameLogicNew.RoleLogicNew.HeroType.TTMother);
  }

  public void Invoke_BuyMagic(Action _callBack = null, Action _callBack4Pop = null)
  {
    if (debugMode) {
      SuccessBuyMagic(_callBack);
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item19, _callBack, _callBack4Pop);
    }
  }

  protected void successBuyRole(int _heroType, CLOTH_INDEX_TYPE _clothIndex)
  {
    // Throws if the hero is absent from LoadedHeroInfoMap. The state change comes before
    // ActiveHero and the handover of the suit.
    GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].
      RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
    SoundController.m_pIns.PlaySoundByName("LevelUp");
    GameRunningData.m_pIns.ActiveHero(_heroType);
    PopPackageLogic.m_pIns.HandRoleSucesss(_heroType, _clothIndex);
    //切换预览角色
    if (CharacterPanelLogic.m_pIns.PreSeeRoleType != _heroType) {
      CharacterPanelLogic.m_pIns.PreSeeRoleType = _heroType;
      CharacterManager.m_pIns.ShowCurHeroModel(_heroType, true);
      SuitPreviewLogic.m_pIns.DressThisSuit(_heroType, Singleton<SuitManager>.Instance.PreviewSuit(_heroType));
    }
    CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
    CharacterPanelLogic.m_pIns.ShowUnlockPanel(_heroType);

    SoundController.m_pIns.PlaySoundByName("ChangeRoles");

    SuitCharacterPanel.m_pInstance.SwitchRole(_heroType);
    CharacterPanelLogic.m_pIns.SetNextLastBtn();
    CharacterPanelLogic.m_pIns.UpdateNewPackage();
    // The powerups package display is refreshed only while that panel is current.
    if (UILogic.m_pIns.CurPanelName == PANEL_NAME.POWERUPS_PANEL) {
      PowerupsPanelLogic.m_pIns.UpdatePackageShow();
    }
  }
  
  /// <summary>
  /// 捕蝶器升级
  /// </summary>
  public void Invoke_UpgradeKitchen(Action _callBack = null)
  {
    // The debug path only runs the callback and plays a sound, and the plugin's Item5 success
    // branch likewise leaves the upgrade to the callback.
    if (debugMode) {
      if (_callBack != null) {
        _callBack();
      }
      SoundController.m_pIns.PlaySoundByName("GetProp");
    } else {
      callPluginPurchase(PayType.Item5, _callBack);
    }
  }
 }
