/*
 * Backs one start-of-run item button: a tap toggles whether the item will be used, buying one with
 * currency first when none is owned, and external code reads and clears that choice through
 * IsItemUse. Every write to UseThisItem raises OnItemUseState and toggles ItemBg, which
 * ItemBeginPanelLogic listens to. Update polls the owned count each frame and refreshes the badge
 * and add icon only when the count changes.
 */
using UnityEngine;
using System;

/// <summary>
/// ItemBegin界面道具
/// </summary>
public class BeginItemInShop : ItemInShopBase
{
    public UILabel SurplusNumber;
    [SerializeField]
    private UISprite addSprite;

    public Action<int, bool> OnItemUseState;
    private bool useThisItem;
    public bool UseThisItem
    {
        get
        {
            return useThisItem;
        }
        // The guard only skips a redundant assignment; the event and the ItemBg update run on
        // every set, so Init's false still notifies listeners.
        private set
        {
            if (useThisItem != value)
            {
                useThisItem = value;
            }
            if(OnItemUseState != null)
            {
                OnItemUseState(CurItemType,useThisItem);
            }
            ItemBg.gameObject.SetActive(useThisItem);
        }
    }

    /// <summary>
    /// 是否使用
    /// 外部query
    /// </summary>
    public bool IsItemUse
    {
        // Reading IsItemUse consumes the selection: the first read after selecting returns true
        // and clears it, firing OnItemUseState with false, and later reads return false.
        get {
            if (UseThisItem)
            {
                UseThisItem = false;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// -1 makes the first Update refresh the labels, since any count of zero or more differs from
    /// it.
    /// </summary>
    private int lastCount = -1;

    public override void Init()
    {
        base.Init();
        ItemDesc.SetText("点击图标使用道具");
        UseThisItem = false;
    }

    /// <summary>
    /// 装备Item
    /// </summary>
    public virtual void Invoke_UseBeginItem()
     {
        // A second tap only deselects; an item bought on the first tap stays in stock.
        if (UseThisItem)
        {
            UseThisItem = false;
            return;
        }

        if (ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType) > 0)
        {
            UseThisItem = true;
        }
        // 购买Item
        else if (couldBuyIPItem(CurItemType))
        {
            UseThisItem = true;

            ItemClassManager.m_pIns.GetItem(CurItemType);

        }

    }

    /// <summary>
    /// shop界面中二级购买item 按钮调用invoke method
    /// </summary>
    public virtual void Invoke_BuyBeginItem()
    {
        if (ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType) < ItemRunning.MaxItemCount && couldBuyIPItem(CurItemType))
        {
            if (!ItemClassManager.m_pIns.GetItem(CurItemType))
            {
                MyDebug.LogError("Item count has been Max!!");
            }
            
        }
    }

    public void Invoke_BuyBeginItemAdv()
    {
        // Item types 102, 101 and 100 map to reward ids 10, 11 and 12; any other type does
        // nothing.
        switch (CurItemType)
        {
            case 102:
                PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(10);
                break;
            case 101:
                PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(11);
                break;
            case 100:
                PGIAPManager.sharedInstance.DistributeIncentiveVideoAdv(12);
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// item买入i icon不弹出
    /// </summary>
    /// <param name="_itemType"></param>
    /// <param name="_itemNum"></param>
    /// <returns></returns>
    protected override bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        // Same as the base check and spend, plus reporting the purchase to AchieveCollectManager.
        CurrencyTypeValuePair[] tCurrencyNeed =
            ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, tCurrencyNeed))
        {
            SoundController.m_pIns.PlaySoundByName("Button",false);
            return false;
        }
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, tCurrencyNeed);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        Singleton<CollectManager>.Instance.ItemBuy(_itemType);
        Singleton<AchieveCollectManager>.Instance.MonitorBuyProp(_itemType, false);
        return true;
    }

    void Update()
    {
        int tCount = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
        if(lastCount != tCount)
        {
            lastCount = tCount;
            SurplusNumber.SetText(tCount);
            addSprite.gameObject.SetActive(tCount == 0);
            SurplusNumber.transform.parent.gameObject.SetActive(tCount!= 0);
        }
    }
}
