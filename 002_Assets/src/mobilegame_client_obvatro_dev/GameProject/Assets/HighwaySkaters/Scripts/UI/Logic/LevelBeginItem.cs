/*
 * Pre-level booster toggle for one item type: it shows how many the player owns, and a click
 * selects or deselects the item for the run. With none owned, a click plays an incentive video
 * when video mode is on and no tutorial is running; otherwise it spends gems to buy one and then
 * selects it. OnEnable puts the item in the static slot for its type and rebuilds its display.
 * During the level 2 tutorial only the coin item responds.
 */
using UnityEngine;

public class LevelBeginItem : MonoBehaviour {

   public LEVEL_IB_ITEM CurItemType;

    [SerializeField]
    private UILabel itemDesc;
    [SerializeField]
    private UILabel surplusNumber;
    [SerializeField]
    private UISprite frameSpr;
    [SerializeField]
    private GameObject needBuyObj;
    [SerializeField]
    private GameObject addObj;
    [SerializeField]
    private UILabel currencyValue;
   
    /// <summary>
    /// Backing field for UseThisItem; set it through the property so the selection frame stays in
    /// step.
    /// </summary>
    protected bool useThisItem;

    /// <summary>
    /// One static slot per item type, overwritten by the item of that type enabled most recently
    /// and not cleared on disable.
    /// </summary>
    public static LevelBeginItem instance_coin;
    public static LevelBeginItem instance_score;
    public static LevelBeginItem instance_hp;

    private void OnEnable()
    {
        switch (CurItemType)
        {
            case LEVEL_IB_ITEM.EX_HP:
                instance_hp = this;
                break;
            case LEVEL_IB_ITEM.EX_SCORE:
                instance_score = this;
                break;
            case LEVEL_IB_ITEM.EX_COIN:
                instance_coin = this;
                break;
        }

        init();

    }
    private void OnDisable()
    {
        // Leaving the screen drops the selection.
        UseThisItem = false;
    }

  

    /// <summary>
    /// Rebuilds the display from the owned count: the count label shows only when it is above zero,
    /// and the add icon only when it is zero. It also clears the selection and the description, so
    /// callers that want the item selected must set UseThisItem afterwards.
    /// </summary>
    private void init()
    {
        int _surplusCount = Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(CurItemType);


        surplusNumber.SetText(_surplusCount);
        surplusNumber.gameObject.SetActive(_surplusCount > 0 ? true : false);
        addObj.SetActive(_surplusCount == 0 ? true : false);
        needBuyObj.SetActive(_surplusCount == 0 ? true : false);

        if (Singleton<ADStrategy>.Instance.isVideoRevive() && !Singleton<TutorialControl>.Instance.IsTutorialEnable && !GameUIController.m_pIns.IsTutorialRevive)
        {
            addObj.GetComponent<UISprite>().spriteName = "Icon_TV";
        }
        else
        {
            addObj.GetComponent<UISprite>().spriteName = "Pic_Add";
        }
     
        // This overrides the count-based setting above: needBuyObj ends up visible only when video
        // mode is off.
        needBuyObj.SetActive(!Singleton<ADStrategy>.Instance.isVideoRevive());
        UseThisItem = false;
        itemDesc.SetText(string.Empty);
        currencyValue.SetText("x" + Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(CurItemType).ItemPrice.ToString());
    
    }


    /// <summary>
    /// Returns false and changes nothing when gems fall short. Otherwise it spends the price, adds
    /// one item, and records the purchase for collection and achievement tracking.
    /// </summary>
    private bool buyThisItem(int _itemNum = 1)
    {

        // In the level 2 tutorial at dialog 0, the price is credited first, so the check passes
        // and the later debit cancels it out. Example: price 10 gives +10 then -10, leaving the
        // balance unchanged.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 0)
        {
            GameRunningData.m_pIns.UpdateGem(Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(CurItemType).ItemPrice);
        }

        int _cost = Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(CurItemType).ItemPrice;
        
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsGemEnough(_cost))
        {
            return false;
        }
      

   
        GameRunningData.m_pIns.UpdateGem(-_cost);


        Singleton<LevelIBItemManager>.Instance.GetItem(CurItemType, 1);

        Singleton<CollectManager>.Instance.ItemBuy(CurItemType);
        
        Singleton<AchieveCollectManager>.Instance.MonitorBuyProp((int)CurItemType);

        return true;
                        
                
    }

    public bool UseThisItem
    {
        get
        {
            return useThisItem;
        }
        private set
        {
            useThisItem = value;
            frameSpr.gameObject.SetActive(useThisItem);
        }
    }

    private NGUIButton _frameBtn;
    private NGUIButton frameBtn
    {
        get
        {
            if (null == _frameBtn)
            {
                _frameBtn = gameObject.GetComponent<NGUIButton>();
            }
            return _frameBtn;
        }
    }


    /// <summary>
    /// In the level 2 tutorial only an unselected coin item can be clicked; every other click there
    /// is ignored. The coin click also advances the tutorial dialog.
    /// </summary>
    public void Invoke_ClickThisItem()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            if (this.CurItemType == LEVEL_IB_ITEM.EX_COIN && !UseThisItem)
            {
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic(0);
            }
            else
            {
                return;
            }

        }

        if (UseThisItem)
        {
            UseThisItem = false;
            itemDesc.SetText(string.Empty);
        }
        else
        {
            if (Singleton<LevelIBItemManager>.Instance.GetItemSurplusNumber(CurItemType) > 0)
            {
                UseThisItem = true;
                
            }
            else
            {
                // With none owned and video mode on outside tutorials, a video ad is requested
                // with a separate id for each item type, and the click ends here without a
                // purchase.
                if (Singleton<ADStrategy>.Instance.isVideoRevive() && !Singleton<TutorialControl>.Instance.IsTutorialEnable && !GameUIController.m_pIns.IsTutorialRevive)
                {
                    Debug.Log(this.name + ":播放广告");
                    switch (CurItemType)
                    {
                        case LEVEL_IB_ITEM.EX_HP:
		                    PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(13);
                            break;
                        case LEVEL_IB_ITEM.EX_SCORE:
                            PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(15);
                            break;
                        case LEVEL_IB_ITEM.EX_COIN:
                            PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(14);
                             break;
                    }
                    return;
                }
                if (buyThisItem())
                {
                    // init clears the selection, so it has to run before the bought item is
                    // selected.
                    init();
                    UseThisItem = true;
                }
            }
            

            

           
            

                // Reached after any select attempt; a failed purchase leaves the item unselected
                // with an empty description.
                if (UseThisItem)
                {
                    itemDesc.SetText(Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(CurItemType).Itemdesc);
                }
                else
                {
                    itemDesc.SetText(string.Empty);
                }
               
        }

    }


    /// <summary>
    /// Grants one item and selects it; init runs first because it resets the selection.
    /// </summary>
    public void GetAdvAwad()
    {
        Singleton<LevelIBItemManager>.Instance.GetItem(CurItemType, 1);
        init();
        UseThisItem = true;
        itemDesc.SetText(Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(CurItemType).Itemdesc);
    }

   
}
