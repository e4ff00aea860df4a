/*
 * VIP info popup. ShowCurVipTipInfo writes the buff text, adjusts the buy area for level 3, shows
 * the popup and sets up the attached VipStrategyView. Buying goes through PopPackageLogic, so Init
 * must run first, and it is ignored during the tutorial or a forced revive.
 */
using UnityEngine;

public class VipTip : MonoBehaviour
{
    public UISprite VipLevelTag_Pic;                //Vip等级对应的精灵
    public GameObject VipEnjoy_Obj;                 //VIP功能（减速，普通，超级）的容器节点
    public UILabel VipBuff_Text;                    //Vip增益效果的文本
    public UILabel UpgradePrice_Text;               //Vip价格的文本
    public GameObject BuyBtn;                       //Vip购买按钮
    public GameObject Free_Obj;                     //"免费"按钮
    public GameObject Spritd_AD;                    //一元获取按钮

    private PopPackageLogic popPackageLogic;
    private VipStrategyView _curStrategyView;

    public void Init( PopPackageLogic _popPackageLogic )
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show( bool _state )
    {
        this.gameObject.SetActive(_state);
        // Below max level, showing the popup also records a display of the current VIP level.
        if (_state && !Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            Singleton<CollectManager>.Instance.VipDisplay(Singleton<VipRunningData>.Instance.CurVipLevel);
        }
    }

    public void ShowCurVipTipInfo(VipBuffType _tType, string _spriteName, int _vipLevel, Vip _vip)
    {
        this.VipLevelTag_Pic.spriteName = _spriteName;
        // Rates are fractions shown as percentages, so 0.15 becomes "+15%". Buff types not listed
        // leave the earlier text in place.
        if (_tType == VipBuffType.CoinAddition)
        {
            ExMethod.SetText(this.VipBuff_Text, "[cd2e09]金币[-][8004cc]+" + (_vip.UPCoinRate4Show*100f) + "%[-]");
        }
        else if (_tType == VipBuffType.DailyAward)
        {
            ExMethod.SetText(this.VipBuff_Text, "[cd2e09]领道具大礼[-]");
        }
        else if (_tType == VipBuffType.PropExTime)
        {
            ExMethod.SetText(this.VipBuff_Text, "[cd2e09]道具时长[-][8004cc]+" + (_vip.PropExTimeLongRate4Show * 100f) + "%[-]");
        }
        else if (_tType == VipBuffType.Relive)
        {
            ExMethod.SetText(this.VipBuff_Text, "[cd2e09]免费复活[-][8004cc]+" + _vip.ReviveFreeCount + "次[-]");
        }
        else if (_tType == VipBuffType.PkFree)
        {
            ExMethod.SetText(this.VipBuff_Text, "[cd2e09]免费入场[-][8004cc]+" + _vip.PKFreeCount + "次[-]");
        }
        // Reset on each call because level 3 moves this button; level 3 also swaps the price and
        // buy button for the free button.
        this.Spritd_AD.transform.localPosition = new Vector3(-99f, -304f, 0f);
        if (_vipLevel == 3)
        {
            this.UpgradePrice_Text.gameObject.SetActive(false);
            this.BuyBtn.SetActive(false);
            this.Free_Obj.SetActive(true);
            this.Spritd_AD.transform.localPosition = new Vector3(-99f, -313f, 0f); 
        }

        this.Show(true);
        this.curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurVIPGiftType,
            Singleton<RoleGiftManager>.Instance.EnableVIPFingerGuid, false,
            Singleton<VipRunningData>.Instance, Singleton<TutorialControl>.Instance.IsTutorialEnable);

        // The finger is hidden again after InitView during the tutorial or a tutorial revive.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable ||
            GameUIController.m_pIns.IsTutorialRevive)
        {
            this.curStrategyView.HideGuidFinger();
        }
    }

    public void Invoke_ButtomVipTipBuy()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (MainPanelLogic.m_pIns != null && MainPanelLogic.m_pIns.IsForceRevive)
        {
            return;
        }

        this.popPackageLogic.Invoke_ButtomVipTipBuy(this.curStrategyView.HideGuidFinger);
    }

    protected VipStrategyView curStrategyView
    {
        get
        {
            if (null == this._curStrategyView)
            {
                this._curStrategyView = this.GetComponent<VipStrategyView>();
            }
            return this._curStrategyView;
        }
    }
}
