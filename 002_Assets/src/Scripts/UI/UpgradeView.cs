/*
 * Fills the hero upgrade panel: name, current level against the reachable maximum, the cost of the
 * next upgrade, and the skill slots with their unlock flags. The hero's level is its HP property
 * level, read from GameRunningData's loaded hero info. ShowProInfo also sets the shared MAXLEVEL,
 * which AchieveMaxLevel compares against later.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class UpgradeView : MonoBehaviour
{
    public UILabel HeroNameTxt;
    public UILabel CurLevelTxt;
    public UILabel MaxLevelTxt;
    public UILabel[] CurrencyTxt;
    public GameObject[] CurrencyRoot;
    public GameObject IsMaxLevel;
    public GameObject GetMaxLevelAward;

    public GameObject[] UpLevelBtn;
    [SerializeField]
    SkillItem[] skillItems;

    /// <summary>
    /// Static, so all instances share it. It is overwritten by each ShowProInfo call, so
    /// AchieveMaxLevel uses the top level of whichever hero was shown last.
    /// </summary>
    static int MAXLEVEL = 30;

    /// <param name="_heroType">角色类型.</param>
    public void ShowProInfo(int _heroType)
    {

        NewRoleConfig roleConfigInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].NewRolePropertyConfigInfoObj;
        RoleRunningInfoBase roleInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleRunningInfoObj;
        int roleLevel = roleInfo.GetPropertyCurLevel(RolePropertyType.HP);
        // 当前角色的最高等级
        int maxsLevel = RolePropertyManager.m_pIns.GetCurMaxRoleLevel(_heroType);

        // 角色终极等级（真正的最高级）
        MAXLEVEL = RolePropertyManager.m_pIns.GetTrueMaxRoleLevel(_heroType);

        ExMethod.SetText(HeroNameTxt, roleConfigInfo.Name);
        ExMethod.SetText(CurLevelTxt, "Lv." + roleLevel);
        ExMethod.SetText(MaxLevelTxt, "/" + maxsLevel);
        CurrencyTypeValuePair[] _CurrencyArr;
        // Cost comes from the current level's row, looked up twice. It is fetched before the
        // max-level check, so a level with no row throws even when the panel would show max.
        _CurrencyArr = GameRunningData.m_pIns.GetNeedCurrencyArr(RolePropertyManager.m_pIns.GetRoleProperty(_heroType, roleLevel).UpgradeCurrencyType, RolePropertyManager.m_pIns.GetRoleProperty(_heroType, roleLevel).UpgradeCurrencyNeed);
        if (roleLevel < MAXLEVEL)
        {
            IsMaxLevel.SetActive(false);
            GetMaxLevelAward.SetActive(false);
            UpLevelBtn[0].SetActive(true);
            UpLevelBtn[1].SetActive(true);

            // Both cost slots are hidden first, then shown per entry. Gold goes to slot 0 and any
            // other currency to slot 1, so several non-gold entries overwrite each other and the
            // last one stays.
            CurrencyRoot[1].SetActive(false);
            CurrencyRoot[0].SetActive(false);
            for (int i = 0; i < _CurrencyArr.Length; i++)
            {
                if (_CurrencyArr[i].CurrencyType == CURRENCY_TYPE.GOLD)
                {
                    ExMethod.SetText(CurrencyTxt[0], _CurrencyArr[i].CurrencyValue);
                    CurrencyRoot[0].SetActive(true);
                }
                else
                {
                    ExMethod.SetText(CurrencyTxt[1], _CurrencyArr[i].CurrencyValue);
                    CurrencyRoot[1].SetActive(true);
                }
            }
        }
        else
        {
            IsMaxLevel.SetActive(true);
            GetMaxLevelAward.SetActive(true);

            UpLevelBtn[0].SetActive(false);
            UpLevelBtn[1].SetActive(false);
        }
    }

    public void ShowSkillDescTxt(int _heroType)
    {
        RoleRunningInfoBase roleInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleRunningInfoObj;
        int roleLevel = roleInfo.GetPropertyCurLevel(RolePropertyType.HP);

        NewRoleSkill roleSkill = SkillLogicManager.m_pIns.GetRoleSkill(_heroType);
        // Four fixed slots, so skillItems needs at least four entries. A skill shows as unlocked
        // once the level reaches its UnlockLevel.
        for (int i = 0; i < 4; i++)
        {

            switch (i)
            {
                case 0:
                    skillItems[i].Init(roleSkill.SkillType_1, roleSkill.SkillParam_1, roleSkill.UnlockLevel_1, roleLevel >= roleSkill.UnlockLevel_1);
                    break;
                case 1:
                    skillItems[i].Init(roleSkill.SkillType_2, roleSkill.SkillParam_2, roleSkill.UnlockLevel_2, roleLevel >= roleSkill.UnlockLevel_2);
                    break;
                case 2:
                    skillItems[i].Init(roleSkill.SkillType_3, roleSkill.SkillParam_3, roleSkill.UnlockLevel_3, roleLevel >= roleSkill.UnlockLevel_3);

                    break;
                case 3:
                    skillItems[i].Init(roleSkill.SkillType_4, roleSkill.SkillParam_4, roleSkill.UnlockLevel_4, roleLevel >= roleSkill.UnlockLevel_4);
                    break;
            }
        }
    }
    public bool AchieveMaxLevel(int _heroType)
    {
        RoleRunningInfoBase roleInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleRunningInfoObj;
        int roleLevel = roleInfo.GetPropertyCurLevel(RolePropertyType.HP);
        // True once the level reaches MAXLEVEL. It reflects the correct hero only if ShowProInfo
        // ran for the same hero first.
        if (roleLevel < MAXLEVEL)
        {
            return false;
        }
        return true;
    }
}
