/*
 * Shows one lantern-shop gift and handles buying it. InitGiftShow loads the gift record chosen by
 * the serialized itemIndex, fills the labels and icon, and shows up to three content slots.
 * Invoke_GiftExchange checks the player's lantern count, spends the lanterns, grants each content,
 * and asks the owning panel to rebind and refresh. InitGiftShow must run before the exchange
 * handler, because it sets lanternItem and lanternShopPanelLogic.
 */
using UnityEngine;
using System.Collections.Generic;

public class GiftInLanternShop : MonoBehaviour
{
    [SerializeField]
    private int itemIndex;

    [SerializeField]
    private UILabel needLantern;

    [SerializeField]
    private UILabel giftName;

    [SerializeField]
    private UILabel giftDesc;

    [SerializeField]
    private UISprite giftIcon;

    [SerializeField]
    private UIGrid giftGrid;

    [SerializeField]
    private GiftItemInfo[] giftItems;

    private int index;

    private LanternShopPanelLogic lanternShopPanelLogic;

    private LanternShop lanternItem;

    /// <summary>
    /// Maps each chip type to the sprite name shown in a content slot; types missing from this
    /// table get an empty sprite name.
    /// </summary>
    private readonly Dictionary<ChipType, string> dic_ChipSprite = new Dictionary<ChipType, string>()
    {
        {ChipType.Gem,    "Store_Gem"},
        {ChipType.Coin,   "Store_Gold"},
        {ChipType.IPDash,  "Gift_2"},
        {ChipType.IPHealHP,    "Gift_5"},
        {ChipType.IPJump,  "Gift_3"},
        {ChipType.IBPlane, "Gift_7"},
        {ChipType.IBDash, "Gift_9"},
        {ChipType.IBMoreHP, "Gift_4"}
    };

    /// <summary>
    /// Returns the mapped sprite name, or an empty string when the type has no entry.
    /// </summary>
    private string exchangeChipName(ChipType type)
    {
        if (this.dic_ChipSprite.ContainsKey(type))
            return this.dic_ChipSprite[type];

        return string.Empty;
    }

    public void InitGiftShow(LanternShopPanelLogic _lanternShopPanelLogic, int _index)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
        index = _index;
        // The record is looked up by the serialized itemIndex, not by the _index argument.
        lanternItem = Singleton<LanternShopInfo>.Instance.GetLanternShopInfo(itemIndex);
        needLantern.SetText(lanternItem.LanternNum + "兑换");
        giftName.SetText(lanternItem.GiftName);

        //方块清0
        for (int i = 0; i < giftItems.Length; i++)
            giftItems[i].gameObject.SetActive(false);
        // Every slot was hidden just above. Each content that is not None turns on its own fixed
        // slot (content 1 to slot 0, and so on), so a gift with only content 3 shows slot 2 alone,
        // with giftCount 1.
        int giftCount = 0;
        if (lanternItem.GiftContent1 != ChipType.None)
        {
            giftCount++;
            giftItems[0].gameObject.SetActive(true);
            giftItems[0].Init(exchangeChipName(lanternItem.GiftContent1), lanternItem.ContentNum1);
        }
        if (lanternItem.GiftContent2 != ChipType.None)
        {
            giftCount++;
            giftItems[1].gameObject.SetActive(true);
            giftItems[1].Init(exchangeChipName(lanternItem.GiftContent2), lanternItem.ContentNum2);
        }
        if (lanternItem.GiftContent3 != ChipType.None)
        {
            giftCount++;
            giftItems[2].gameObject.SetActive(true);
            giftItems[2].Init(exchangeChipName(lanternItem.GiftContent3), lanternItem.ContentNum3);
        }
        // Trim removes stray whitespace from the configured icon name, and MakePixelPerfect
        // resizes the sprite to its native size.
        giftIcon.spriteName = lanternItem.IconName.Trim();
        giftIcon.MakePixelPerfect();

        // Cells get narrower as more slots show: 80 for two and 60 for three. With zero or one
        // slot, the previous cellWidth stays. Reposition then lays out the grid again.
        if (null != giftGrid)
        {
            if (2 == giftCount) giftGrid.cellWidth = 80;
            else if (3 == giftCount) giftGrid.cellWidth = 60;
            giftGrid.Reposition();
        }
    }

    public void Invoke_GiftExchange()
    {
        // Compares the persistent lantern count, cast to int, with the price. For a price of 5, a
        // count of 5 passes and a count of 4 does not.
        if ((int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= lanternItem.LanternNum)
        {
            // Lanterns are spent before any reward is granted.
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternItem.LanternNum);
           
            // A one-time gift stores a local flag under "Gifts" plus its Index. The panel then
            // rebuilds the exchange states and runs its spring festival gift step.
            if (lanternItem.BuyOnce)
            {
                LocalInfoLogic.m_pIns.SetInt("Gifts" + lanternItem.Index, 1);
                lanternShopPanelLogic.GiftsExchangeStateInit();
                
                //春节活动节点 一期策划需求
                lanternShopPanelLogic.Invoke_SpringFestivalGift();
            }
            // Each content that is not None is granted with its count, in the order 1, 2, 3.
            if (lanternItem.GiftContent1 != ChipType.None)
            {
                GameRunningData.m_pIns.AcceptReward(lanternItem.GiftContent1, lanternItem.ContentNum1);
            }
            if (lanternItem.GiftContent2 != ChipType.None)
            {
                GameRunningData.m_pIns.AcceptReward(lanternItem.GiftContent2, lanternItem.ContentNum2);
            }
            if (lanternItem.GiftContent3 != ChipType.None)
            {
                GameRunningData.m_pIns.AcceptReward(lanternItem.GiftContent3, lanternItem.ContentNum3);
            }

            // The panel rebinds to the gift map for itemIndex and updates the shown lantern count.
            lanternShopPanelLogic.Bind(Singleton<LanternShopInfo>.Instance.GetGiftMap(itemIndex));
            lanternShopPanelLogic.RefreshLanternNum();
        }
        else
        {
            // When there are too few lanterns, the panel's ShowExPanel is called with an empty
            // string.
            lanternShopPanelLogic.ShowExPanel(string.Empty);
        }

        // The button sound plays in both branches.
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
