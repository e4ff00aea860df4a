/*
 * Runs the food shop window: a grid of CookShopItem offers paid in DelicacyCoin, with the coin
 * count shown live. OnWindow_Create builds the list once from CookShopItemMap. It skips menus the
 * player already owns and one-time items already bought, which are remembered in LocalInfoLogic
 * under "FoodShopItem" plus the item Index. A click checks the balance, deducts the price, hides
 * one-time items, grants up to three gift slots and counts an achievement. If coins are short, a
 * lazily created tip is shown instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class WFoodShop : BaseWin
{
    public UI_Label _lblLaternNum;
    public UI_Btn _btnAddGoldBtn;
    public UI_Btn _btnReturn;
    public UI_Btn _btnDetail;
    public UI_Grid _griItems;
    public GameObject Item_Shop;

    /// <summary>
    /// Holds every configured offer, including ones that get no grid item.
    /// </summary>
    private List<CookShopItem> ls_ShopItems;
    private List<UI_Item> ls_Items;
    private FoodCoinNotEnoughTip _foodCoinNotEnoughTipObj;

    public override void InitData()
    {
        NWindow window = new NWindow(_t);

        // The coin label is named _lblLaternNum and shows the DelicacyCoin count.
        _lblLaternNum = window.dic_Label["_lblLaternNum"];

        _btnAddGoldBtn = window.dic_Button["_btnAddGoldBtn"];
        _btnAddGoldBtn.OnClick += this.btnAddGoldBtnOnClick;

        _btnReturn = window.dic_Button["_btnReturn"];
        _btnReturn.OnClick += this.btnReturnOnClick;
        _btnDetail = window.dic_Button["_btnDetail"];
        _btnDetail.OnClick += this.btnDetailOnClick;

        _griItems = window.dic_Grid["_griItems"];
        _griItems._prefab = Item_Shop;
    }

    public override void OnWindow_Create()
    {
        initShop();
        BindCurStatisticsInfoShow();
    }

    void OnDragFinished()
    {

    }
    public override void OnWindow_Refresh()
    {
        // Repositions only once the grid has an item list.
        if (_griItems.ls_Items != null)
        {
            _griItems.RePosition();
        }
    }
    //返回
    void btnReturnOnClick(UI_Btn _btn)
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    void btnDetailOnClick(UI_Btn _btn)
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.PANFOODSHOPRULE);
        // Opens the rule panel, then pushes this shop panel.
        UILogic.m_pIns.PushPanel(PANEL_NAME.PANFOODSHOP);
    }

    void btnAddGoldBtnOnClick(UI_Btn btn)
    {
    }
    void initShop()
    {
        ls_ShopItems = new List<CookShopItem>();
        ls_Items = new List<UI_Item>();

        // Reads keys 1 through Count, so the map must be keyed contiguously from 1. For example, 4
        // entries are read as keys 1, 2, 3 and 4.
        for (int i = 1; i <= Singleton<CookConfigDataManager>.Instance.CookShopItemMap.Count; i++)
        {
            ls_ShopItems.Add(Singleton<CookConfigDataManager>.Instance.CookShopItemMap[i]);
        }
        for (int i = 0; i < ls_ShopItems.Count; i++)
        {
            // A menu offer is skipped if the player already owns that menu. The menu type is the
            // gift value mod 300, so 305 checks menu 5.
            if (ls_ShopItems[i].GiftContent1.IsFoodMenu() && Singleton<CookRunDataManager>.Instance.HasMenu((CK_MenuType)((int)ls_ShopItems[i].GiftContent1 % 300)))
            {
                continue;
            }
            // A one-time offer whose stored flag equals 1 has already been bought and is left out.
            if (ls_ShopItems[i].BuyOnce && LocalInfoLogic.m_pIns.GetInt("FoodShopItem" + ls_ShopItems[i].Index) == 1)
            {
                continue;
            }
            UI_Item _temp = _griItems.AddChild<UI_Item>(_griItems._t);
            _temp._data = ls_ShopItems[i];

            ls_Items.Add(_temp);

            bindShopItemInfo(_temp);
        }
        // Lays out the grid once all items are added.
        _griItems.RePosition();
    }

    void bindShopItemInfo(UI_Item item)
    {
        CookShopItem cookShopItem = item._data as CookShopItem;
        NWindow window = new NWindow(item._t);

        UI_Ico _icoIcon = window.dic_Icon["_icoIcon"];
        UI_Ico _icoIconBG = window.dic_Icon["_icoIconBG"];
        UI_Label _lblName = window.dic_Label["_lblName"];
        UI_Label _lblDes = window.dic_Label["_lblDes"];
        UI_Label _lblCoinNum = window.dic_Label["_lblCoinNum"];
        UI_Btn _btnChooseItem = window.dic_Button["_btnChooseItem"];
        _btnChooseItem.OnClick -= this.btnChooseItemOnClick;
        _btnChooseItem.OnClick += this.btnChooseItemOnClick;
        _btnChooseItem._data = cookShopItem;

        _icoIcon.SetIcon(cookShopItem.Atlas, cookShopItem.IconName);
        _icoIcon.Snap(new Vector2(172, 154), 0.55f);

        _lblName.Text = cookShopItem.GiftName;
        _lblDes.Text = cookShopItem.GetShopGiftDes();
        // The price is shown with an "x" prefix, for example "x20".
        _lblCoinNum.Text = "x" + cookShopItem.LanternNum;

        // The icon background is shown only for menu offers.
        _icoIconBG._g.SetActive(cookShopItem.GiftContent1.IsFoodMenu());
    }

    void btnChooseItemOnClick(UI_Btn btn)
    {
        CookShopItem cookShopItem = btn._data as CookShopItem;
        // The coin count is cast to int and compared with the offer's LanternNum price.
        if ((int)GameRunningData.m_pIns.CollectionManager
            .PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount >= cookShopItem.LanternNum)
        {
            // The success popup is bound only for gifts that are not cloth.
            if (!cookShopItem.GiftContent1.IsCloth())
            {
                bind(getGiftMap(cookShopItem));
            }
            SoundController.m_pIns.PlaySoundByName("Button", false);
            GameRunningData.m_pIns.LanternExchange(StudyItemType.DelicacyCoin, cookShopItem.LanternNum);
            if (cookShopItem.BuyOnce)
            {
                int _index = ls_ShopItems.IndexOf(cookShopItem);
                // Stores the bought flag, hides the item's parent object and repositions so the
                // grid closes the gap. The entry stays in ls_ShopItems.
                LocalInfoLogic.m_pIns.SetInt("FoodShopItem" + cookShopItem.Index, 1);
                btn._t.parent.gameObject.SetActive(false);
                _griItems.RePosition();
            }
            // default(ChipType) marks an empty slot, so each of the three slots is granted only
            // when it is set.
            if (cookShopItem.GiftContent1 != default(ChipType))
            {
                GameRunningData.m_pIns.AcceptReward(cookShopItem.GiftContent1, cookShopItem.ContentNum1);
            }
            if (cookShopItem.GiftContent2 != default(ChipType))
            {
                GameRunningData.m_pIns.AcceptReward(cookShopItem.GiftContent2, cookShopItem.ContentNum2);
            }
            if (cookShopItem.GiftContent3 != default(ChipType))
            {
                GameRunningData.m_pIns.AcceptReward(cookShopItem.GiftContent3, cookShopItem.ContentNum3);
            }
            //成就：食物商店中使用食物碎片兑换物品×次
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_FoodShop_Exchange);
        }
        else
        {
            foodCoinNotEnoughTipObj.Show();
        }
    }

    /// <summary>
    /// The tip is registered on first use and reused after that.
    /// </summary>
    public FoodCoinNotEnoughTip foodCoinNotEnoughTipObj
    {
        get
        {
            if (null == _foodCoinNotEnoughTipObj)
            {
                _foodCoinNotEnoughTipObj = PopPackageLogic.m_pIns.RegistTip<FoodCoinNotEnoughTip>("FoodCoinNotEnoughTip");
            }
            return _foodCoinNotEnoughTipObj;
        }
    }
    void bind(IDictionary<ChipType, int> _awardMap)
    {
        PopPackageLogic.m_pIns.CommonSuccessTip.Bind(_awardMap);
    }
    /// <summary>
    /// Collects the set gift slots into one map. The slots must hold different ChipTypes, because
    /// Dictionary.Add throws on a repeated key.
    /// </summary>
    IDictionary<ChipType, int> getGiftMap(CookShopItem cookShopItem)
    {
        IDictionary<ChipType, int> _tmp = new Dictionary<ChipType, int>();
        if (cookShopItem.GiftContent1 != default(ChipType))
        {
            _tmp.Add(cookShopItem.GiftContent1, cookShopItem.ContentNum1);
        }
        if (cookShopItem.GiftContent2 != default(ChipType))
        {
            _tmp.Add(cookShopItem.GiftContent2, cookShopItem.ContentNum2);
        }
        if (cookShopItem.GiftContent3 != default(ChipType))
        {
            _tmp.Add(cookShopItem.GiftContent3, cookShopItem.ContentNum3);
        }
        return _tmp;
    }

    private void BindCurStatisticsInfoShow()
    {
        // Sets the current count now, and the handler below keeps the label in step after that.
        _lblLaternNum.Text = GameRunningData.m_pIns.CollectionManager.
            PersistantCollectionMap[StudyItemType.DelicacyCoin].ItemCount.ToString();
        GameRunningData.m_pIns.CollectionManager.
              PersistantCollectionMap[StudyItemType.DelicacyCoin].OnCountChangeEvent += _currencyValue =>
        {
            _lblLaternNum.Text = _currencyValue.ToString();
        };
    }
}
