/*
 * Shows one exchangeable prize in the lantern shop and sends the exchange request for it. InitShow
 * fills the labels from an EntityDetailData and chooses which of the sold-out icon, claimed icon,
 * price and button are visible. Invoke_Exchange runs local checks before calling the server. The
 * success or failure callback then releases the button lock and updates the panel. Claimed state
 * lives in EntityDetailInfoManager's flag array, read and written at CurEntityData.Index minus
 * one.
 */
using LitJson;
using UnityEngine;

public class EntityInLanternShop : MonoBehaviour
{
    [SerializeField]
    protected UILabel nameTxt;
    [SerializeField]
    protected UILabel descTxt;
    [SerializeField]
    protected UISprite entityIcon;
    [SerializeField]
    protected UILabel priceText;
    [SerializeField]
    protected UILabel countText;
    [SerializeField]
    protected UISprite alreadyGetIcon;
    [SerializeField]
    protected UISprite alreadyNoneIcon;
    [SerializeField]
    protected GameObject buyBtn;

    protected LanternShopPanelLogic lanternShopPanelLogic;

    protected EntityDetailData curEntityDetailData;
    /// <summary>
    /// Blocks duplicate requests: it is cleared while a request is in flight and set again by
    /// either callback.
    /// </summary>
    private bool exchangeBtnState = true;

    public void InitShow(LanternShopPanelLogic _lanternShopPanelLogic, EntityDetailData _data)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;

        curEntityDetailData = _data;

        nameTxt.SetText(_data.CurEntityConfig.EntityName);
        descTxt.SetText(_data.CurEntityConfig.EntityDesc);
        entityIcon.SetSpriteDynamicMax(_data.CurEntityConfig.AtlasType, _data.CurEntityConfig.SpriteName, _data.CurEntityConfig.Width);

        priceText.SetText(_data.CurEntityData.ExchangeNeedCount + "兑换");
        countText.SetText("剩余数量：[ffff00]" + _data.CurEntityData.LeftCount + "[-]/" + _data.CurEntityData.ConfigCount);

        // With no stock left only the sold-out icon shows, whatever the claimed flag says;
        // otherwise the flag chooses between the claimed icon and the price plus button.
        if (_data.CurEntityData.LeftCount <= 0)
        {
            alreadyNoneIcon.gameObject.SetActive(true);
            priceText.gameObject.SetActive(false);
            alreadyGetIcon.gameObject.SetActive(false);
            buyBtn.SetActive(false);
        }
        else
        {
            alreadyNoneIcon.gameObject.SetActive(false);
            // Index is 1-based here, so Index 1 reads slot 0 of the three-slot array.
            bool _exchangeState = Singleton<EntityDetailInfoManager>.Instance.EntityExchangeStateArr[curEntityDetailData.CurEntityData.Index - 1];
            alreadyGetIcon.gameObject.SetActive(_exchangeState);
            priceText.gameObject.SetActive(!_exchangeState);
            buyBtn.SetActive(!_exchangeState);
        }
    }

    public void Invoke_Exchange()
    {
        // Nothing happens until InitShow has supplied data.
        if (curEntityDetailData == null)
        {
            return;
        }

        // Checks run in this order: activity not yet started, already claimed, sold out, then
        // lantern balance. The first one that fails shows its message and returns, which also
        // skips the button sound.
        if (Singleton<EntityInfoManager>.Instance.IsNext7Activity)
        {
            lanternShopPanelLogic.ShowExPanel("兑换活动还没开始，请耐心等待~");
            return;
        }

        if (Singleton<EntityDetailInfoManager>.Instance.EntityExchangeStateArr[curEntityDetailData.CurEntityData.Index - 1])
        {
            lanternShopPanelLogic.ShowExPanel("您已经兑换过了该奖品哦！");
            return;
        }

        if (curEntityDetailData.CurEntityData.LeftCount <= 0)
        {
            lanternShopPanelLogic.ShowExPanel("该奖品已经被兑换完了，下次记得早点兑换哦~");
            return;
        }

        // The lantern balance comes from the persistent collection map, is truncated to int, and
        // is also sent with the request.
        int curCount = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
        if (curCount >= curEntityDetailData.CurEntityData.ExchangeNeedCount)
        {
            // A second tap while a request is pending returns here without sending again or
            // playing the sound.
            if (false == exchangeBtnState)
            {
                return;
            }

            exchangeBtnState = false;

            // The loading animation stays up until one of the callbacks hides it.
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, false);
            Singleton<ServerLogic>.Instance.ExchangeEntity(UserAccount.Instance.UID, Singleton<EntityDetailInfoManager>.Instance.CurSeasonID, curEntityDetailData.CurEntityData.EntityType, curCount, exchangeSuccess, exchangeFail);
        }
        else
        {
            // With too few lanterns no request is sent and the panel handles the shortfall.
            lanternShopPanelLogic.ShowExPanel(string.Empty);
        }

        // Reached both after sending a request and on the shortfall path.
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// Deducts the price locally, marks the slot claimed, then passes the JSON after the first '|'
    /// in the reply to the panel to refresh entity data. The reply needs at least one '|', and the
    /// text after it must be JSON.
    /// </summary>
    private void exchangeSuccess(string _param)
    {
        exchangeBtnState = true;

        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, curEntityDetailData.CurEntityData.ExchangeNeedCount);

        lanternShopPanelLogic.RefreshLanternNum();

        Singleton<EntityDetailInfoManager>.Instance.SetExchangeState(curEntityDetailData.CurEntityData.Index - 1, true);

        lanternShopPanelLogic.ShowExchangeEntitySuccessTip(curEntityDetailData.CurEntityData.EntityType);

        lanternShopPanelLogic.RefreshEntityInfo(JsonMapper.ToObject(_param.Split(new char[] { '|' })[1]));

        lanternShopPanelLogic.ShowOneOptionItem(LanTernOptionItems.Entity);

        // The final icons use LeftCount from this item's data; in both branches the button stays
        // hidden because the slot is now claimed.
        if (curEntityDetailData.CurEntityData.LeftCount <= 0)
        {
            alreadyNoneIcon.gameObject.SetActive(true);
            alreadyGetIcon.gameObject.SetActive(false);
            buyBtn.SetActive(false);
        }
        else
        {
            alreadyNoneIcon.gameObject.SetActive(false);
            alreadyGetIcon.gameObject.SetActive(true);
            buyBtn.SetActive(false);
        }
    }

    private void exchangeFail(string _param)
    {
        Debug.LogError("exchangeFail\t\t" + _param);
        exchangeBtnState = true;
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);

        // The reply is expected as a prefix, '|', then JSON; fewer than two parts means there is
        // no body to read, so a generic network-failure popup is shown.
        string[] _contents = _param.Split(new char[] { '|' });
        if (_contents.Length < 2)
        {
            PopPackageLogic.m_pIns.ShowRequestFail("网络通信失败，请退出界面并联网后再试。");
            return;
        }
        JsonData _data = JsonMapper.ToObject(_contents[1]);
        if (_data.ContainsKey("errcode"))
        {
            int _errorCode = int.Parse(_data["errcode"].ToString());
            // Known error codes map to panel messages, and -705 shows the same sold-out text as
            // the local check; any other code falls back to the network-failure popup.
            if (_errorCode == -704 || _errorCode == -703 || _errorCode == -707)
            {
                lanternShopPanelLogic.ShowExPanel("该奖品的兑换时间已经结束了，下次记得早点兑换哦~");
            }
            else if (_errorCode == -706)
            {
                lanternShopPanelLogic.ShowExPanel("您的小萝卜不够了，请继续努力收集！");
            }
            else if (_errorCode == -705)
            {
                lanternShopPanelLogic.ShowExPanel("该奖品已经被兑换完了，下次记得早点兑换哦~");
            }
            else
            {
                PopPackageLogic.m_pIns.ShowRequestFail("网络通信失败，请退出界面并联网后再试。");
            }
        }
        else
        {
            // A body without errcode gets a separate unknown-server-error popup.
            PopPackageLogic.m_pIns.ShowRequestFail("服务器出现未知错误，请更改后重试！");
        }
    }
}
