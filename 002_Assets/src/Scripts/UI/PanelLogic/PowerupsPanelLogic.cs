/*
 * Runs the shop panel's four tabs (items, coins, gems and hero packages), keeping the coin and gem
 * totals and each item's upgrade state current. Awake caches components, fills in gem-pack prices
 * and registers the panel with GameRunningData. OnEnable refreshes the pay boxes and packages and
 * subscribes to the first-gem-purchase event; OnDisable unsubscribes and hides the VIP tip and the
 * banner ad. ShowOneOptionItem switches tabs: it resets every tab, then styles the chosen card
 * through setBtnSprite and applies that tab's tips, scroll bar, sound and banner rules. The
 * purchase buttons forward to PayManager.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class PowerupsPanelLogic : BaseWin {
	
	/// <summary>
	/// When no instance exists yet, the getter asks UILogic to register the panel. That helps only
	/// if registration makes this panel's Awake run, since Awake assigns _pIns; otherwise null is
	/// returned.
	/// </summary>
	public static PowerupsPanelLogic m_pIns {
		get {
			if (null == _pIns)
				UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL);

			return _pIns;
		} 
		private set {
			_pIns = value;
		}
	}

	private static PowerupsPanelLogic _pIns = null;
	[SerializeField]
	private GameObject CandyObj;
	[SerializeField]
	private GameObject GoldObj;

	[SerializeField]
	private UISprite BG;

	[SerializeField]
	private UIPlayTween[] forceColseTweenArr;

	[SerializeField]
	private GameObject freshRoot;
	/// <summary>
	/// Each entry is set up in InitShow and rechecked for upgradability whenever gold or gem totals
	/// change.
	/// </summary>
	[SerializeField]
	private List<UpgradeItemInShop> itemInShopLst;//道具列表

	//总金币数及宝石数
	public UILabel TotalCoinsTxt;
	public UILabel TotalGemsTxt;
	//选项卡片及对应item
	public GameObject[] OptionItems;
	/// <summary>
	/// This array runs parallel to OptionItems and is filled in init; an entry is null where the
	/// item has no UIScrollView.
	/// </summary>
	private UIScrollView[] OptionItemScrollViews;
	public UISprite[] OptionCards;
	/// <summary>
	/// This array runs parallel to OptionCards, so the normal sprite can be switched with the card
	/// sprite.
	/// </summary>
	private NGUIButton[] optionCardBtns;
	public GameObject[] OptionNamesPic;
	public GameObject SuperValuePackage;
	public GameObject AllHeroPackage;
	public UIGrid Grid_Obj;

	/// <summary>
	/// Filled lazily by the firstBuyGemDoubleTipObj property.
	/// </summary>
	private FirstBuyGemDoubleTip _firstBuyGemDoubleTipObj;

	public GameObject[] FirstBuyGemDoubleAd;

	//shop背景图
	public UISprite ShopBg_Pic;

	//scrollbar
	public GameObject VerticalScrollBarObj;

	//首次双倍广告
	public GameObject[] ShowFirstDoubleObj;
	public GameObject[] HaveBuyFirstDoubleObj;

	//标题
	public UILabel[] optionLabels;

	public UIScrollView ScrollView;

	/// <summary>
	/// 宝石兑换gem购买按钮组
	/// </summary>
	public GameObject[] ExchangeBtns;

	//宝石及其花费
	public UILabel[] CandyRMBNumber;
	public UILabel[] CandyNumber;
	public UILabel SuperPackageRMBNumber;

	[SerializeField]
	private PayBoxView goldPayBoxView;
	[SerializeField]
	private PayBoxView gemPayBoxView;

	[SerializeField]
	private GameObject PlayboyPackageObj;
	[SerializeField]
	private GameObject ClownPackageObj;
	[SerializeField]
	private GameObject MagicPackageObj;
	[SerializeField]
	private GameObject MarsPackageObj;

	[SerializeField]
	private GameObject moreObj; //"探索中"

	#region 事件函数
    void Awake() {
        // The instance is assigned before the setup calls so anything they trigger can reach the
        // panel through m_pIns.
        m_pIns = this;
		init();

		for (int i = 0; i < forceColseTweenArr.Length; i++) {
			// Null slots in the serialized array are skipped.
			if (forceColseTweenArr[i] != null) {
				Singleton<InitPanelData>.Instance.RegistTween(forceColseTweenArr[i]);
			}
		}
        GameRunningData.m_pIns.RegistPowerups(this);

		judgmentSystemAndUpdateShow();
    }
    #endregion

	private void OnEnable(){
		goldPayBoxView.Init();
		gemPayBoxView.Init();
		UpdatePackageShow();

		// Subscribing here and unsubscribing in OnDisable keeps a single handler per enable;
		// without the removal, each reopening would add another.
		Singleton<PowerupLogic>.Instance.OnFirstBuyGemEvent += onFirstBuyGemEventHandler;
	}

	void OnDisable(){
		PopPackageLogic.m_pIns.DisplayVipTip(false);
		Singleton<PowerupLogic>.Instance.OnFirstBuyGemEvent -= onFirstBuyGemEventHandler;

		Singleton<ADStrategy>.Instance.closeBannerAdv();
	}

	private void onFirstBuyGemEventHandler(bool _state){
		refreshFirstBuyGem(_state);
	}

	/// <summary>
	/// true shows the double-gem ads and the first-double markers and hides the bought markers;
	/// false does the reverse. HaveBuyFirstDoubleObj must be at least as long as
	/// ShowFirstDoubleObj.
	/// </summary>
	private void refreshFirstBuyGem(bool _state){
		if(_state){
			CloseDoubleAdPanel(true);
			for(int i = 0; i < ShowFirstDoubleObj.Length; ++i){
				ShowFirstDoubleObj[i].SetActive(true);
				HaveBuyFirstDoubleObj[i].SetActive(false);
			}
		}else{
			CloseDoubleAdPanel();
			for(int i = 0; i < ShowFirstDoubleObj.Length; ++i){
				ShowFirstDoubleObj[i].SetActive(false);
				HaveBuyFirstDoubleObj[i].SetActive(true);
			}
		}
	}

	#region 页面刷新
	/// <summary>
	/// 由菜单面板唤起,初始化页面
	/// </summary>
	public void InitShow() {
		for (int i = 0; i < itemInShopLst.Count; i++) {
			itemInShopLst[i].Init();
		}
	}

	/// <summary>
	/// 每次道具购买成功后刷新,更新道具可升级性
	/// </summary>
	public void CouldUpgradeItemNumber() {
		for (int i = 0; i < itemInShopLst.Count; i++) {
			itemInShopLst[i].WhetherCouldUpgradeItem();
		}
	}
	#endregion

	/// <summary>
	/// 金币购买
	/// </summary>
	/// <returns>The buy IB item.</returns>
	/// <param name="_itemType">Item type.</param>
	/// <param name="_itemNum">Item number.</param>
	private bool couldBuyIBItem(int _itemType, int _itemNum = 1) {

        // Returns false and changes nothing when currency is short; otherwise the cost is deducted
        // from the shared currency map before returning true.
        CurrencyTypeValuePair[] currencyNeed4Purchase = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed4Purchase)) {
            MyDebug.LogError("Currency Not Enough To Buy " + _itemNum + " Item(s)");
            return false;
        }
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, currencyNeed4Purchase);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
        return true;
    }

	/// <summary>
	/// Each call adds one more change handler per currency. Every change updates its label and
	/// rechecks which items can be upgraded.
	/// </summary>
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap){
		ExMethod.SetText(TotalCoinsTxt, _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
	
		ExMethod.SetText(TotalGemsTxt, _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue)=>{
			ExMethod.SetText(TotalCoinsTxt, _currencyValue);
			CouldUpgradeItemNumber();
		};
		
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue)=>{
			ExMethod.SetText(TotalGemsTxt, _currencyValue);
			CouldUpgradeItemNumber();
		};
	}

	private void init(){
		// This needs a TweenPosition on this object; when its tween finishes, PopPackageLogic
		// refreshes the UI under freshRoot.
		EventDelegate.Add(GetComponent<TweenPosition>().onFinished, ()=>{
			PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
		});

		optionCardBtns = new NGUIButton[OptionCards.Length];
		for(int i = 0; i < optionCardBtns.Length; ++i){
			optionCardBtns[i] = OptionCards[i].gameObject.GetComponent<NGUIButton>();
		}

		OptionItemScrollViews = new UIScrollView[OptionItems.Length];
		for(int i = 0; i < OptionItemScrollViews.Length; ++i){
			OptionItemScrollViews[i] = OptionItems[i].gameObject.GetComponent<UIScrollView>();
		}
	}
    #region 点击响应函数
	public void Invoke_PeopCard() {
        CouldUpgradeItemNumber();
		ShowOneOptionItem(OptionItem.Prop);
	}
	public void Invoke_CoinCard() {
		ShowOneOptionItem(OptionItem.Gold);
	}
	public void Invoke_CandyCard() {
		ShowOneOptionItem(OptionItem.Candy);
	}
	public void Invoke_PackageCard() {
		RefreshShopPackage();
		ShowOneOptionItem(OptionItem.Package);
	}
    public void RefreshShopPackage() {
    }

	private FirstBuyGemDoubleTip firstBuyGemDoubleTipObj{
		get{
			if(null == _firstBuyGemDoubleTipObj){
				// The tip is registered through PopPackageLogic on first use and cached
				// afterwards.
				_firstBuyGemDoubleTipObj = PopPackageLogic.m_pIns.RegistTip<FirstBuyGemDoubleTip>("FirstBuyGemDoubleTip");
			}

			return _firstBuyGemDoubleTipObj;
		}
	}

	public void SetFirstBuyGemDoubleTipShow(bool _state){
		firstBuyGemDoubleTipObj.Show(_state);
	}
    #endregion
	public void ShowOneOptionItem(OptionItem option) {

		// SwitchLeaf runs before the tutorial check, so it still takes effect when the switch is
		// blocked.
		UILogic.m_pIns.SwitchLeaf(true, false);

		/* 新手引导处于第二关里面  */
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable 
			&& Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2 
			&& LevelTutorialManager.m_pIns.GetCurLevelTutorial (TUTORIAL_STAGE.LV_2).DialogIndex == 4) {

		} else if (Singleton<TutorialControl>.Instance.IsTutorialEnable) {
			return;
		}

        // Every tab is reset first. OptionCards and optionCardBtns must be at least as long as
        // OptionItems.
        for (int i = 0; i < OptionItems.Length; i ++) {
            OptionItems[i].SetActive(false);
            OptionCards[i].spriteName = "Btn_uncheck";
			optionCardBtns[i].normalSprite = "Btn_uncheck";
        }

        // The enum value is used directly as an index into the parallel tab arrays.
        int index = (int) option;

        OptionItems[index].SetActive(true);
		setBtnSprite(option);

		if(OptionItemScrollViews[index] != null){
			OptionItemScrollViews[index].verticalScrollBar.value = 0;
		}

        SoundController.m_pIns.PlaySoundByName("Button");

		// When the first gem purchase is still pending, tab index 2 also opens the double-gem tip.
		if(Singleton<PowerupLogic>.Instance.IsFirstBuyGem && index == 2){
			firstBuyGemDoubleTipObj.Show(true);
		}
		refreshFirstBuyGem(Singleton<PowerupLogic>.Instance.IsFirstBuyGem);

		// Only tab 0 shows the VIP tip, for the PropExTime buff, and only tab 0 gets the vertical
		// scroll bar; every other tab hides both.
		if(index == 0){
			PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.PropExTime, true);
		} else {
			PopPackageLogic.m_pIns.DisplayVipTip(false);
		}

		VerticalScrollBarObj.SetActive(false);
        if(index == 0){
			VerticalScrollBarObj.SetActive(true);
		}

		if(option == OptionItem.Gold){//金币背景
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.GoldPanel);
		} else if(option == OptionItem.Candy){//gem背景
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.GemPanel);
		} else if(option == OptionItem.Prop && !Singleton<TutorialControl>.Instance.IsTutorialEnable){//道具背景
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.CommonSoundData.ItemPanel);
		}

		// Gold shows the banner ad, Package and Candy close it, and Prop leaves it as it was.
		if(option == OptionItem.Gold){
			Singleton<ADStrategy>.Instance.Invoke_ShowBanner();
        }else if(option==OptionItem.Package||option==OptionItem.Candy){
			Singleton<ADStrategy>.Instance.closeBannerAdv();
        }
			
    }

	/// <summary>
	/// The chosen card gets the check sprite, drops to y -17, grows to 120x86 at depth 0, and its
	/// label rises 12 to font size 27. The other cards stay 94x45 at depth -3 with size-20 labels
	/// and shift sideways to make room. For example, with Gold chosen, card 1 sits at (-45, -17)
	/// and card 0 moves to x -148.
	/// </summary>
	private void setBtnSprite(OptionItem _option){
		int iPos = (int)_option;
		UISprite Card = OptionCards[iPos];
		Card.spriteName = "Btn_check";
		optionCardBtns[iPos].normalSprite = "Btn_check";

		switch(_option){
		case OptionItem.Prop:
			OptionCards[0].transform.localPosition = new Vector2(-141, -17);
			OptionCards[1].transform.localPosition = new Vector2(-33, 4);
			OptionCards[2].transform.localPosition = new Vector2(62, 4);
			OptionCards[3].transform.localPosition = new Vector2(157, 4);
			break;
		case OptionItem.Gold:
			OptionCards[0].transform.localPosition = new Vector2(-148, 4);
			OptionCards[1].transform.localPosition = new Vector2(-45, -17);
			OptionCards[2].transform.localPosition = new Vector2(62, 4);
			OptionCards[3].transform.localPosition = new Vector2(157, 4);
			break;
		case OptionItem.Candy:
			OptionCards[0].transform.localPosition = new Vector2(-148, 4);
			OptionCards[1].transform.localPosition = new Vector2(-55, 4);
			OptionCards[2].transform.localPosition = new Vector2(50, -17);
			OptionCards[3].transform.localPosition = new Vector2(157, 4);
			break;
		case OptionItem.Package:
			OptionCards[0].transform.localPosition = new Vector2(-148, 4);
			OptionCards[1].transform.localPosition = new Vector2(-55, 4);
			OptionCards[2].transform.localPosition = new Vector2(37, 4);
			OptionCards[3].transform.localPosition = new Vector2(144, -17);
			break;
		}

		optionLabels[0].fontSize = _option==OptionItem.Prop?27:20;
		optionLabels[0].transform.localPosition = _option==OptionItem.Prop?new Vector3(0, 12, 0):Vector3.zero;
		OptionCards[0].width = _option==OptionItem.Prop?120:94;
		OptionCards[0].height = _option==OptionItem.Prop?86:45;
		OptionCards[0].depth = _option==OptionItem.Prop?0:-3;

		optionLabels[1].fontSize = _option==OptionItem.Gold?27:20;
		optionLabels[1].transform.localPosition = _option==OptionItem.Gold?new Vector3(0, 12, 0):Vector3.zero;
		OptionCards[1].width = _option==OptionItem.Gold?120:94;
		OptionCards[1].height = _option==OptionItem.Gold?86:45;
		OptionCards[1].depth = _option==OptionItem.Gold?0:-3;

		optionLabels[2].fontSize = _option==OptionItem.Candy?27:20;
		optionLabels[2].transform.localPosition = _option==OptionItem.Candy?new Vector3(0, 12, 0):Vector3.zero;
		OptionCards[2].width = _option==OptionItem.Candy?120:94;
		OptionCards[2].height = _option==OptionItem.Candy?86:45;
		OptionCards[2].depth = _option==OptionItem.Candy?0:-3;

		optionLabels[3].fontSize = _option==OptionItem.Package?27:20;
		optionLabels[3].transform.localPosition = _option==OptionItem.Package?new Vector3(0, 12, 0):Vector3.zero;
		OptionCards[3].width = _option==OptionItem.Package?120:94;
		OptionCards[3].height = _option==OptionItem.Package?86:45;
		OptionCards[3].depth = _option==OptionItem.Package?0:-3;
	}

	/// <summary>
	/// The default of false hides every double-ad object; passing true shows them.
	/// </summary>
	public void CloseDoubleAdPanel(bool _state = false){
		for(int i = 0; i < FirstBuyGemDoubleAd.Length; ++i){
			FirstBuyGemDoubleAd[i].SetActive(_state);
		}
	}

	public void Invoke_AddCoin(){
		ShowOneOptionItem(OptionItem.Gold);
	}

	public void Invoke_AddCandy(){
		ShowOneOptionItem(OptionItem.Candy);
	}

	/// <summary>
	/// 防止点击Chips飞溅时出现滚动条可拉
	/// </summary>
	public void BanScrollBar(){
		// Pairs with ResetScrollBar, which turns the scroll view back on.
		ScrollView.enabled = false;
	}

	public void ResetScrollBar(){
		ScrollView.enabled = true;
	}

	public void Invoke_CoinsExchange(GameObject Obj){
		// Button order in ExchangeBtns must match GemCoinExchangeLst. IndexOf returns -1 for an
		// object that is not in the array.
		int i = System.Array.IndexOf(ExchangeBtns, Obj);
		PopPackageLogic.m_pIns.GemExchangeCoin(Singleton<GameRunningInfo>.Instance.GemCoinExchangeLst[i]);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	#region 宝石分配页面响应函数
	public void Invoke_BuyCandy1(){
		PayManager.m_pIns.Invoke_BuyCandy1();
	}

	public void Invoke_BuyCandy2(){
		PayManager.m_pIns.Invoke_BuyCandy2();
	}

	public void Invoke_BuyCandy3(){
		PayManager.m_pIns.Invoke_BuyCandy3();
	}

	public void Invoke_BuyCandy4(){
		PayManager.m_pIns.Invoke_BuyCandy4(null, null);
	}

	#endregion

	#region 礼包购买

	public void Invoke_Return(){
		// During the tutorial, returning is allowed only when the magnet tip state is set and the
		// plane tip state is not.
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable && (!Singleton<UpgradeTutorial>.Instance.ICPMagnetTutorialTipState || Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState)){
			return;
		}
		UILogic.m_pIns.BringLastPanelIn();
	}

	public void Invoke_ReturnToCookSystem() {
		Invoke_Return();
	}

    private void judgmentSystemAndUpdateShow() {
        // SuitPayMap keys start at 1, so label i shows pack i+1; for example, CandyRMBNumber[0]
        // reads SuitPayMap[1]. The count is wrapped in NGUI colour tags, [ffff00] to start and [-]
        // to end.
        for (int i = 0; i < CandyRMBNumber.Length; i++) {
            SuitPayStru curSuit = Singleton<GameRunningInfo>.Instance.SuitPayMap[i + 1];
            ExMethod.SetText(CandyRMBNumber[i],"￥" + curSuit.NeedMoney + ".00购买");
            ExMethod.SetText(CandyNumber[i],"[ffff00]"+curSuit.CouldGetCandy+"[-]宝石");
        }
    }
    public void UpdatePackageShow() {
        // A hero package shows when its hero is unlocked and its gift state is not X. cnt counts
        // the shown packages; if only Mars qualifies, cnt is 1 and moreObj stays hidden.
        int cnt = 0;
        if(GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && Singleton<RoleGiftManager>.Instance.EnablePlayboyGift != GIFT_STATE_TYPE.X) {
            PlayboyPackageObj.SetActive(true);
            ++cnt;
        } else PlayboyPackageObj.SetActive(false);
        if(GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.ShuaZi].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && Singleton<RoleGiftManager>.Instance.EnableClownGift != GIFT_STATE_TYPE.X) {
            ClownPackageObj.SetActive(true);
            ++cnt;
        } else ClownPackageObj.SetActive(false);
        if(GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.TTMother].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && Singleton<RoleGiftManager>.Instance.EnableMagicGift != GIFT_STATE_TYPE.X) {
            MagicPackageObj.SetActive(true);
            ++cnt;
        } else MagicPackageObj.SetActive(false);
        if(GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.TTFather].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && Singleton<RoleGiftManager>.Instance.EnableMarsGift != GIFT_STATE_TYPE.X) {
            MarsPackageObj.SetActive(true);
            ++cnt;
        } else MarsPackageObj.SetActive(false);

		// Enabling the grid and requesting a reposition closes the gaps left by hidden packages.
		Grid_Obj.enabled = true;
        Grid_Obj.repositionNow = true;

		moreObj.SetActive(cnt == 0);
    }
	
    public void Invoke_BuyMarsPackage() {
		// Each buy handler passes null for both PayManager arguments and then plays the button
		// sound.
		PayManager.m_pIns.Invoke_BuyMars(null, null);
		
		SoundController.m_pIns.PlaySoundByName("Button");
    }

	public void Invoke_BuyMagicPackage() {
		PayManager.m_pIns.Invoke_BuyMagic(null, null);
		
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	public void Invoke_BuyKeNanPackage() {
		PayManager.m_pIns.Invoke_BuyKeNan(null, null);
		
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_BuyPlayBoyPackage() {
		PayManager.m_pIns.Invoke_BuyPlayBoy(null, null);

		SoundController.m_pIns.PlaySoundByName("Button");

	}

	public void Invoke_BueClownPackage() {
		PayManager.m_pIns.Invoke_BuyClown(null, null);

		SoundController.m_pIns.PlaySoundByName("Button");
	}
	#endregion
}
