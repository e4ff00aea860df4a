/*
 * Shows one suit that can be exchanged for lanterns and performs the exchange. InitSuitShow loads
 * the shop entry and fills the labels. It must run before Invoke_ClothesExchange, which reads the
 * stored entry and calls back into the shop panel.
 */
using UnityEngine;

public class SuitItemInLanternShop : MonoBehaviour
{
    [SerializeField]
    int itemIndex;

    public UILabel GiftNameTxt;
    public UILabel SuitDescTxt;

    public UISprite SuitIcon;

    public UILabel ClothesPriceText;
    public UILabel SuitLevelTxt;

    int index;//个数

    LanternShopPanelLogic lanternShopPanelLogic;
    LanternShop lanternItem;

    public void InitSuitShow(LanternShopPanelLogic _lanternShopPanelLogic,LanternLogic _lanternLogic,int _index)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
        index = _index;

        // The entry is chosen by the serialized itemIndex set on this object, not by the _index
        // argument.
        lanternItem = Singleton<LanternShopInfo>.Instance.GetLanternShopInfo(itemIndex);

        ExMethod.SetText(GiftNameTxt, lanternItem.GiftName);
        SuitIcon.spriteName = lanternItem.IconName.Trim();

        ExMethod.SetText(ClothesPriceText, lanternItem.LanternNum + "兑换");
        // The description label shows the text of the cloth that the entry's first gift content
        // points to.
        ExMethod.SetText(SuitLevelTxt, Singleton<ClothInfo>.Instance.GetClothInfo(lanternItem.GiftContent1).ClothDesc);
    }

    public void Invoke_ClothesExchange()
    {
        // Equal counts pass: holding 10 lanterns against a price of 10 allows the exchange.
        if(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= lanternItem.LanternNum)
        {
            // The lanterns are deducted and the shop's count refreshed before the suit is unlocked
            // and the panel's exchange states are re-initialised.
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternItem.LanternNum);
            lanternShopPanelLogic.RefreshLanternNum();
            Singleton<SuitManager>.Instance.UnlockRoleOneSuit(lanternItem.GiftContent1);
            lanternShopPanelLogic.ClothesExchangeStateInit();

            // 猫猫图鉴里面的衣服解锁
            Singleton<CollectManager>.Instance.SuitIceExchange(lanternItem.GiftContent1);
        }
        else
        {
            // When there are not enough lanterns, asks the shop panel to show its exchange panel
            // with an empty string.
            lanternShopPanelLogic.ShowExPanel(string.Empty);
        }
        // The button sound plays on both paths.
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
