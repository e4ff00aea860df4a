/*
 * Popup for a VIP level-up. It fills the badge and name from the current VIP info. Closing
 * notifies PopPackageLogic and re-enters the VIP system panel if it exists.
 */
using UnityEngine;

public class VipUpgradeSuccessTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public UISprite UpVipLevelTag_Pic;

    public UILabel Intro;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        this.popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        this.popPackageLogic.Invoke_CloseVipUpVipLevelSuccessPanel();
        if (VipSystemPanelLogic.m_pIns != null)
        {
            VipSystemPanelLogic.m_pIns.OnEnter(null, null, true);
        }
    }

    public void ShowVipUpgradeSuccess(string _spriteName)
    {
        this.UpVipLevelTag_Pic.spriteName = _spriteName;
        Vip _vip = Singleton<VipRunningData>.Instance.GetVipInfo();
        ExMethod.SetText(this.Intro, "恭喜成功获得" + _vip.VipName);
        // Called after the sprite change so the badge takes the new sprite's native size.
        this.UpVipLevelTag_Pic.MakePixelPerfect();
        
        this.gameObject.SetActive(true);
    }
}
