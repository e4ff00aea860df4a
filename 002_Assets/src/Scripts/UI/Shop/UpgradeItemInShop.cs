/*
 * Backs one item-upgrade entry in the shop. Init fetches the item's display info from
 * PowerupLogic, and updateInfo refreshes icon, upgrade price, name, description and level,
 * replacing the buy controls with a full-level marker at max level. UpgradeItem follows a scripted
 * path while the level-2 tutorial sits at dialog step 5, and otherwise asks PowerupLogic whether
 * the upgrade may proceed. A successful upgrade refreshes the view, plays the level-up sound and
 * recounts upgradable items. It also updates magic-box running data (and, outside the tutorial,
 * lottery running data) for those items, and plays an effect.
 */
using UnityEngine;

/// <summary>
/// ItemLevelUp的ShopButton具体逻辑
/// </summary>
public class UpgradeItemInShop : ItemInShopBase
{
    public GameObject ButtonObj;
    public GameObject CurrencyObj;
    public GameObject FullLevelObj;

    public UILabel CurLevel;
    public UILabel MaxLevel;

    public UISprite ItemIcon;

    protected ItemInfo curItemInfo;

    public override void Init()
    {
        // Init skips base.Init, so the price shown comes from the upgrade cost set in updateInfo;
        // the lookup throws if PowerupLogic has no entry for CurItemType.
        curItemInfo = Singleton<PowerupLogic>.Instance.ItemInfoMap[CurItemType];
        updateInfo();
    }

    private void updateInfo()
    {
        ExMethod.SetSpriteDynamic(ItemIcon, curItemInfo.AtlasType, curItemInfo.SpriteName, false);
        this.CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);

        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
        CurLevel.SetText("Lv" + ItemClassManager.m_pIns.GetCurLevel(CurItemType));
        // At max level the button and price are hidden and the full-level marker is shown;
        // otherwise only the price icon and amount are refreshed.
        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType))
        {
            ButtonObj.SetActive(false);
            CurrencyObj.SetActive(false);
            FullLevelObj.SetActive(true);
        }
        else
        {
            CurrencyIcon.spriteName = CurrencyNeed[0].CurrencyType == CURRENCY_TYPE.GOLD ? "Store_Gold" : "Store_Gem";
            CurrencyValue.SetText("X" + CurrencyNeed[0].CurrencyValue);
        }
    }

    /// <summary>
    /// 升级动画播放
    /// </summary>
	private void showUpgradeEff()
    {
        // The effect is parented under ItemName at a fixed local offset and destroyed 0.7 seconds
        // later.
        GameObject _upgradeEff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP, false);
        _upgradeEff.transform.parent = ItemName.gameObject.transform;
        _upgradeEff.transform.localPosition = new Vector3(-6f, -56.6f, 0f);
        Destroy(_upgradeEff,0.7f);
    }

    /// <summary>
    /// 用于ShopButton button method
    /// 内部调用UpgradeItem（）方法
    /// </summary>
    public virtual void Invoke_UpgradeItem()
    {
        UpgradeItem();
    }

    public virtual bool UpgradeItem()
    {
        /*如果是教程*/
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && LevelTutorialManager.m_pIns.GetCurLevelTutorial
            (TUTORIAL_STAGE.LV_2).DialogIndex == 5)
        {
            // The tutorial allows a fixed sequence. First comes the magnet, which marks the magnet
            // step done, arms the plane step and reports guide step 4; then comes the plane while
            // armed, which disarms it. Any other item, a repeat magnet tap, or a plane tap once
            // the flag is cleared returns false without spending.
            if (CurItemType == GameLogicNew.ItemLogic.ItemType.ICPMagnet
                && !Singleton<UpgradeTutorial>.Instance.ICPMagnetTutorialTipState)
            {
                DialogManager.m_pIns.ForceClick(new Vector3(120, 600, 0), "FingerAnim", null, 1.0f);
                Singleton<UpgradeTutorial>.Instance.ICPMagnetTutorialTipState = true;
                Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState = true;
                Singleton<CollectManager>.Instance.GuideFinish(4);
            }
            else if (CurItemType == GameLogicNew.ItemLogic.ItemType.IBPlane
                && Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState)
            {
                DialogManager.m_pIns.ForceClick(new Vector3(-180, 1010, 0), "FingerAnim", null, 1.0f);
                Singleton<UpgradeTutorial>.Instance.IBPlaneTutorialTipState = false;
            }    
            else
            {
                return false;
            }
            // In this path the upgrade price is spent here rather than going through
            // PowerupLogic.CouldUpgradeItem.
            CurrencyTypeValuePair[] curNeed =
            ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
            ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, curNeed);

            ItemClassManager.m_pIns.UpgradeItem(CurItemType);

            updateInfo();

            SoundController.m_pIns.PlaySoundByName("LevelUp");

            // The returned count is discarded here.
            Singleton<PowerupLogic>.Instance.GetCouldUpgradeItemNumber();
            //升级动画

            showUpgradeEff();

            // 奖励魔盒升级message
            if (CurItemType == GameLogicNew.ItemLogic.ItemType.ICPBoxFever)
            {
                MagicBoxManager.m_pIns.MBRunningData.Upgrade();
            }
            return true;
            
        }
        
        /*如果不处在教程*/
        else
        {
            // Outside the tutorial, PowerupLogic.CouldUpgradeItem decides; when it returns false,
            // this method changes nothing and returns false.
            if (Singleton<PowerupLogic>.Instance.CouldUpgradeItem(CurItemType))
            {
                ItemClassManager.m_pIns.UpgradeItem(CurItemType);
                updateInfo();

                SoundController.m_pIns.PlaySoundByName("LevelUp");

                Singleton<PowerupLogic>.Instance.GetCouldUpgradeItemNumber();

                // Lottery and magic-box items also upgrade their running data.
                if (CurItemType == GameLogicNew.ItemLogic.ItemType.ICPLottery)
                {
                    LotteryManager.m_pIns.LRunningData.Upgrade();
                }
                else
                    if (CurItemType == GameLogicNew.ItemLogic.ItemType.ICPBoxFever)
                    {
                        MagicBoxManager.m_pIns.MBRunningData.Upgrade();
                    }
                showUpgradeEff();
                return true;
            }
            return false;
        }
        
    }
    
    
    /// <summary>
    /// 通过PowerupLogic.WhetherCouldUpgradeItem返回
    /// 频率不高的情况，更新几次就OK
    /// </summary>
    ///  <returns></returns>
    public bool WhetherCouldUpgradeItem()
    {
        bool result = Singleton<PowerupLogic>.Instance.WhetherCouldUpgradeItem(CurItemType);
        return result;
    }

}
