/*
 * Shared base for shop item buttons: it holds the item type id and UI references, fills price,
 * name and description from ItemClassManager in Init, and supplies couldBuyIPItem, which checks
 * and spends currency in one step.
 */
using UnityEngine;

public abstract class ItemInShopBase : MonoBehaviour
{
    public int CurItemType;
    public CurrencyTypeValuePair[] CurrencyNeed;

    public UISprite CurrencyIcon;
    public UILabel CurrencyValue;
    public UILabel ItemName;
    public UILabel ItemDesc;
    public UISprite ItemBg;

    public GameObject AdvButton;
    public GameObject Upgrade;
    public GameObject lv_bg;

    public virtual void Init()
    {
        CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(CurItemType);
        // Only the first currency entry is displayed: gold shows Store_Gold and any other type
        // shows Store_Gem.
        CurrencyIcon.spriteName = CurrencyNeed[0].CurrencyType == CURRENCY_TYPE.GOLD ? "Store_Gold" : "Store_Gem";
        
        CurrencyValue.SetText("X" + CurrencyNeed[0].CurrencyValue);
        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));

        // The ad-related toggles apply only when all three objects are assigned; AdvButton shows
        // when video revive is available, and the other two show otherwise.
        if(AdvButton != null
            && Upgrade != null
            && lv_bg != null)
        {
            AdvButton.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
            Upgrade.SetActive(!Singleton<ADStrategy>.Instance.isVideoRevive());
            lv_bg.SetActive(!Singleton<ADStrategy>.Instance.isVideoRevive());
        }
    }

    protected virtual bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        CurrencyTypeValuePair[] tCurrencyNeed =
            ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType,_itemNum);
        // On failure nothing is spent and the Button sound plays; on success the currency is
        // spent, GetProp plays and CollectManager records the purchase.
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, tCurrencyNeed))
        {
            SoundController.m_pIns.PlaySoundByName("Button",false);
            return false;
        }
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, tCurrencyNeed);
        SoundController.m_pIns.PlaySoundByName("GetProp",false);

        Singleton<CollectManager>.Instance.ItemBuy(_itemType);

        return true;
    }
}
