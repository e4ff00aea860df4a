/*
 * Confirms buying a gold or gem pay box with gems. Show picks the matching info from
 * CurPayBoxInfoManager and lists its content ranges. A purchase deducts the price, opens the
 * open-box panel with the box's BoxContentMap, and then clears that box info.
 */
using System.Collections.Generic;
using UnityEngine;

// 宝石购买宝箱确认框：显示宝箱名、价格和可能开出的内容；购买时宝石不够则先去买宝石，到账后自动再买
public class CheckPayBoxTip : MonoBehaviour
{
    [SerializeField]
    private UILabel boxNameTxt;
    [SerializeField]
    private UILabel priceTxt;
    [SerializeField]
    private UILabel contentTxt;

    private BOX_TYPE curBoxType;
    private PayBox curPayBox;
    private CurPayBoxInfo curBoxInfo;

    public void Show(BOX_TYPE _type, int _levelProgress, PayBox _box)
    {
        curBoxType = _type;
        curPayBox = _box;
        CurPayBoxInfoManager infoMgr = Singleton<CurPayBoxInfoManager>.Instance;
        // Any type other than GOLD uses the gem box info.
        curBoxInfo = _type == BOX_TYPE.GOLD ? infoMgr.GoldPayBoxInfo : infoMgr.GemPayBoxInfo;
        // The progress is reassigned when it differs or when the content is empty, even if the
        // value is the same.
        if (curBoxInfo.CurLevelProgress != _levelProgress || curBoxInfo.BoxContentMap.Count == 0)
        {
            curBoxInfo.CurLevelProgress = _levelProgress;
        }

        boxNameTxt.SetText(_box.BoxNameShow);
        // The price shown is BoxGemPrice, for gold boxes too.
        priceTxt.SetText("x" + _box.BoxGemPrice);
        string content = string.Empty;
        foreach (KeyValuePair<ChipType, string> pair in curBoxInfo.BoxContentRangeMap)
        {
            content += pair.Key.GetDesc() + "x" + pair.Value + "\n";
        }
        contentTxt.SetText(content.TrimEnd('\n'));
        gameObject.SetActive(true);
    }

    public void Invoke_PurchasePayBox()
    {
        // When gems are short, only the flag is set and the tip stays open.
        if (!ExMethod.IsGemEnough(GameRunningData.m_pIns.CurrencyInfoMap, curPayBox.BoxGemPrice))
        {
            PopPackageLogic.m_pIns.ToBuyPayBox = true;
            return;
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
        GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency(curPayBox.BoxGemPrice);
        gameObject.SetActive(false);

        PANEL_NAME backPanel = UILogic.m_pIns.CurPanelName;
        UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
        UILogic.m_pIns.PushPanel(backPanel);
        // A copy is handed over before ClearPayBoxInfo runs.
        OpenBoxPanelLogic.m_pIns.InitShow(new Dictionary<ChipType, int>(curBoxInfo.BoxContentMap), curBoxType, true);
        Singleton<CurPayBoxInfoManager>.Instance.ClearPayBoxInfo(curBoxType);
    }

    public void Invoke_Close()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
