/*
 * Chooses and displays what the revive popup offers for purchase. Show, called from ResurrectTip,
 * opens the game-end UI and calls randRole, which asks GameRunningData for a hero. On -1 a random
 * hero index is drawn and the current hero's suits are tried first. resurrectRoleShow then fills
 * either the role panel or the suit panel, wires the unlock button to the matching purchase method
 * and reports the shown role to CollectManager. ShowRoleIndex is public and is read when the role
 * button is clicked, so later changes to it alter which role is bought.
 */
using System;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;
using UnityEngine;

/// <summary>
/// 复活界面封装
/// </summary>
public class ResurrectTipView : MonoBehaviour 
{
    /// <summary>
    /// 角色图标
    /// </summary>
    [SerializeField]
    protected UISprite roleIcon;
    /// <summary>
    /// 服装图标
    /// </summary>
    [SerializeField]
    protected UISprite suitIcon;
    [SerializeField]
    protected GameObject suitRoot;

    [SerializeField]
    protected UISprite suitLevelIcon;
    [SerializeField]
    protected UILabel suitNameTxt;

    /// <summary>
    /// 角色根节点
    /// </summary>
    [SerializeField]
    protected GameObject roleRoot;
    /// <summary>
    /// 角色名称
    /// </summary>
    [SerializeField]
    protected UILabel roleNameTxt;
    /// <summary>
    /// 角色描述
    /// </summary>
    [SerializeField]
    protected UILabel roleDescTxt;
    /// <summary>
    /// 解锁按钮
    /// </summary>
    [SerializeField]
    protected NGUIButton unlockBtn;
    /// <summary>
    /// 按钮后面的描述文字
    /// </summary>
    [SerializeField]
    protected UILabel btnDescTxt;
    /// <summary>
    /// 随机出来的要复活的角色
    /// </summary>
    public int ShowRoleIndex;

    /// <summary>
    /// 显示界面
    /// </summary>
    public void Show()
    {
        // During the tutorial nothing is shown or selected, and ShowRoleIndex keeps its previous
        // value.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        UILogic.m_pIns.GameEndOpenUI();
        randRole();
    }

    /// <summary>
    /// 随机
    /// </summary>
    protected void randRole()
    {
        //随机出来一个未解锁的角色
        //如果都已解锁，随机女孩
        ShowRoleIndex = GameRunningData.m_pIns.RandomOneUnlockHero();
        // A result of -1 from RandomOneUnlockHero switches to the suit-first display with a
        // randomly drawn hero index.
        if (ShowRoleIndex == -1)
        {
            roleAllLock();
            resurrectRoleShow(true);
        }
        else
        {
            resurrectRoleShow(false);
        }
    }

    private void roleAllLock()
    {
        // Random.Range with int bounds excludes the maximum, so adding 1 makes XiaoMei a possible
        // result, along with TTFather and every index between them.
        ShowRoleIndex = UnityEngine.Random.Range(RoleLogicNew.HeroType.TTFather, RoleLogicNew.HeroType.XiaoMei + 1);
    }

    /// <summary>
    /// 展示：角色主解锁 或 服装主解锁
    /// </summary>
    /// <param name="_allUnlocked"></param>
    private void resurrectRoleShow(bool _allUnlocked)
    {
        // With _allUnlocked true, the current hero's fourth suit is offered if the hero has one
        // and it is locked, else the third suit if it is locked, else the drawn role is shown with
        // no buy button.
        if (_allUnlocked)
        {
            int tCurRole = GameRunningData.m_pIns.CurHeroType;
            if (Singleton<GameRunningInfo>.Instance.HasFourthSuit(tCurRole) &&
               !Singleton<SuitManager>.Instance.SuitIsUnlock(tCurRole, CLOTH_INDEX_TYPE.FOURTH))
            {
                //显示服装
                roleRoot.SetActive(false);
                suitRoot.SetActive(true);
                unlockBtn.gameObject.SetActive(true);
                btnDescTxt.SetText("购买服装，立即复活！");
                ChipType tType = Singleton<SuitManager>.Instance.GetSuitType(tCurRole, CLOTH_INDEX_TYPE.FOURTH);
                suitNameTxt.SetText(tType.GetDesc());
                // The fourth suit uses the Character_S level sprite and the third uses
                // Character_A; the suit icon's sprite name is "Big_" plus the ChipType name.
                suitLevelIcon.SetSpriteDynamic(ATLAS_TYPE.NONE, "Character_S", true);
                suitIcon.spriteName = "Big_" + tType.ToString();
                // EventDelegate.Set replaces any handler left from an earlier showing, so a click
                // starts one purchase; tCurRole is captured as it was when the popup opened.
                EventDelegate.Set(unlockBtn.onClick, delegate { unlockSuit(tCurRole, CLOTH_INDEX_TYPE.FOURTH); });
            }
            else if (!Singleton<SuitManager>.Instance.SuitIsUnlock(tCurRole, CLOTH_INDEX_TYPE.THIRD))
            {
                //显示服装
                roleRoot.SetActive(false);
                suitRoot.SetActive(true);
                unlockBtn.gameObject.SetActive(true);
                btnDescTxt.SetText("购买服装，立即复活！");
                ChipType tType = Singleton<SuitManager>.Instance.GetSuitType(tCurRole, CLOTH_INDEX_TYPE.THIRD);
                suitNameTxt.SetText(tType.GetDesc());
                suitLevelIcon.SetSpriteDynamic(ATLAS_TYPE.NONE, "Character_A", true);
                suitIcon.spriteName = "Big_" + tType.ToString();
                EventDelegate.Set(unlockBtn.onClick, delegate{unlockSuit(tCurRole, CLOTH_INDEX_TYPE.THIRD);});
            }
            else
            {
                //显示角色
                roleRoot.SetActive(true);
                suitRoot.SetActive(false);
                unlockBtn.gameObject.SetActive(false);
                // RoleConfigMap is indexed by ShowRoleIndex, so the drawn index must have an entry
                // there.
                RoleConfig tConfig = Singleton<GameRunningInfo>.Instance.RoleConfigMap[ShowRoleIndex];
                roleNameTxt.SetText(tConfig.RoleName);
                roleDescTxt.SetText(tConfig.RoleSkillDesc);
                roleIcon.SetSpriteDynamicByWidthOrHigh(tConfig.AtlasType, tConfig.SpriteName, 210);
            }
        }
        else
        {
            roleRoot.SetActive(true);
            suitRoot.SetActive(false);
            unlockBtn.gameObject.SetActive(true);
            btnDescTxt.SetText("购买角色，立即复活！");
            RoleConfig tConfig = Singleton<GameRunningInfo>.Instance.RoleConfigMap[ShowRoleIndex];
            roleNameTxt.SetText(tConfig.RoleName);
            roleDescTxt.SetText(tConfig.RoleSkillDesc);
            roleIcon.SetSpriteDynamicByWidthOrHigh(tConfig.AtlasType, tConfig.SpriteName, 210);
            // This handler reads the ShowRoleIndex field at click time rather than when the popup
            // opened, so a value set later through ResurrectTip.showRoleIndex is the role bought.
            EventDelegate.Set(unlockBtn.onClick, delegate { unlockRole(ShowRoleIndex); });
        }
        // Reached on every path, including the ones that show a suit instead of the role.
        Singleton<CollectManager>.Instance.RoleDisplay(ShowRoleIndex);
    }

    /// <summary>
    /// 移除解锁按钮
    /// </summary>
    public void RefreshLockBtn()
    {
        // Only hides the button; the onClick handler set earlier stays attached.
        unlockBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 购买角色
    /// </summary>
    /// <param name="_role"></param>
    protected void unlockRole(int _role)
    {
        // A forced revive in progress blocks both the purchase and the button sound.
        if (MainPanelLogic.m_pIns.IsForceRevive)
        {
            return;
        }

        UnLockCharacterWin.m_pInstance.OnEnter(_role);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 购买服装
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_clothIndexType"></param>
    protected void unlockSuit(int _role, CLOTH_INDEX_TYPE _clothIndexType)
    {
        if (MainPanelLogic.m_pIns.IsForceRevive)
        {
            return;
        }

        SuitCharacterPanel.m_pInstance.CharacterPanelBuySuitBtn(_role, _clothIndexType);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
