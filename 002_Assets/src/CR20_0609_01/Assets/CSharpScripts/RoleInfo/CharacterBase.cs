/*
 * Drives the character panel's one visible hero: it hides the previous model, activates the one
 * passed in, dresses it in the requested outfit, plays its appear clip, and fills the name, skill,
 * level and heart labels from loaded hero data. CharacterManager supplies the model and its
 * components, and CurRoleType is set before any label work because ShowSkillDescTxt reads it.
 * RankPanelChangeModel resizes and moves the current model, and ResetModel restores rotation and
 * every hero's scale.
 */
using System.Collections.Generic;
using DG.Tweening;
using GameLogicNew.RoleLogicNew;
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
    private int curRoleType = -1;
    [HideInInspector] public GameObject RoleModelObj;
    public GameObject ActiveCharacter;
    public GameObject EquipCharacter;

    public int CurRoleType
    {
        get { return curRoleType; }
        private set
        {
            if (curRoleType != value)
            {
                curRoleType = value;
            }
        }
    }

    /// <summary>
    /// Maps a (role, suit number) pair to a special appear index; each listed hero's second suit
    /// uses 2. Lookup uses default struct equality, which compares both fields.
    /// </summary>
    private static readonly IDictionary<roleSuit, int> roleSuitSpecialAppear = new Dictionary<roleSuit, int>
    {
        {new roleSuit((int) HeroType.TuTu, 2), 2},
        {new roleSuit((int) HeroType.TTMother, 2), 2},
        {new roleSuit((int) HeroType.ZhuangZhuang, 2), 2},
        {new roleSuit((int) HeroType.ShuaZi, 2), 2}
    };

    private struct roleSuit
    {
        public int RoleType;
        public int SuitNum;

        public roleSuit(int _r, int _s)
        {
            RoleType = _r;
            SuitNum = _s;
        }
    }

    public UILabel HeroNameTxt;
    public UILabel HeroSkillDes;
    public UILabel HeroUnlockDes;
    public UILabel HeroCurLevel;

    [SerializeField] private UISprite[] hpHeartSpr;
    [SerializeField] private Transform hpRootTran;

    private static readonly IDictionary<int, Vector3> hPNumPosMap = new Dictionary<int, Vector3>
    {
        {3, new Vector3(41.29f, 4.1f, 0)},
        {4, new Vector3(29.9f, 4.1f, 0)},
        {5, new Vector3(17.12f, 4.1f, 0)},
        {6, new Vector3(4.68f, 4.1f, 0)},
        {7, new Vector3(-9.9f, 4.1f, 0)},
        {8, new Vector3(-23.3f, 4.1f, 0)},
        {9, new Vector3(-36.32f, 4.1f, 0)}
    };

    private Dictionary<int, float> dic_CharacterScale = new Dictionary<int, float>();
    private static readonly Vector3 characterPanelpos = new Vector3(.21f, -.65f, 0f);
    private static readonly Vector3 upgradePanelPos = new Vector3(1.11f, 1.08f, 0f);
    private IDictionary<int, GameObject> cacheMap = new Dictionary<int, GameObject>();
    /// <summary>
    /// Rank-panel scale per role type, read at role type minus one.
    /// </summary>
    private float[] ar_RoleScale = new float[6] {2.3f, 1.1f, 1.2f, 2.3f, 2.3f,2.3f};


    public virtual void ShowModel(HeroInfoBase _heroInfo, DynamicAnimControl4Hero _heroModel,
        CharacterPanelRolePossAnim _posAnim, CLOTH_INDEX_TYPE _clothType = CLOTH_INDEX_TYPE.FIRST,
        bool _playSound = true)
    {
        // Hide the old model before RoleModelObj is replaced, or the previous hero would stay
        // active.
        hideRoleModel();

        RoleModelObj = _heroModel.gameObject;
        HeroNameTxt.SetText(_heroInfo.NewRolePropertyConfigInfoObj.Name);
        // Clothes are only switched when the type differs, so reshowing a hero keeps its outfit as
        // is.
        if (RoleModelObj.GetComponent<HeroSuitManager>().CurClothIndexType != _clothType)
            RoleModelObj.GetComponent<HeroSuitManager>().SetClothType(_clothType);


        // Must be set before ShowSkillDescTxt, which looks everything up by CurRoleType.
        CurRoleType = _heroInfo.ThisRoleType;
        ShowSkillDescTxt();
        RoleModelObj.SetActive(true);
        // The clip name comes from the model's HeroSuitManager, so it follows the outfit set
        // above.
        _heroModel.Play(getRoleSuit2Appear());

        if (_posAnim != null)
            _posAnim.AppearPoss(_playSound);
    }

    private string getRoleSuit2Appear()
    {
        return RoleModelObj.GetComponent<HeroSuitManager>().GetAppearAnim();
    }

    /// <summary>
    /// Returns the mapped index, or 1 when the pair is not listed: (TuTu, 2) gives 2, (TuTu, 1)
    /// gives 1.
    /// </summary>
    private int getRoleSuit2Appear(int _role, int _suitIndex)
    {
        if (roleSuitSpecialAppear.ContainsKey(new roleSuit(_role, _suitIndex)))
            return roleSuitSpecialAppear[new roleSuit(_role, _suitIndex)];
        else
            return 1;
    }

    private void hideRoleModel()
    {
        if (RoleModelObj != null)
            RoleModelObj.SetActive(false);
    }


    public virtual void HideModel()
    {
        hideRoleModel();
    }

    /// <summary>
    /// The CurRoleType key must exist in LoadedHeroInfoMap, or this lookup throws.
    /// </summary>
    public void ShowSkillDescTxt()
    {
        RoleRunningInfoBase heroCur = GameRunningData.m_pIns.LoadedHeroInfoMap[CurRoleType].RoleRunningInfoObj;
        int curHpLevel = heroCur.GetPropertyCurLevel(RolePropertyType.HP);

        // [-] is NGUI markup ending a colour span, giving text such as Lv:3[-]/10.
        HeroCurLevel.SetText("Lv:" + curHpLevel + "[-]/" +
                             RolePropertyManager.m_pIns.GetCurMaxRoleLevel(CurRoleType));
        int curMaxLevel = RolePropertyManager.m_pIns.GetCurMaxRoleLevel(CurRoleType);
        var curLevelMapAll = RolePropertyManager.m_pIns.GetHeroPropertyLevelMap(CurRoleType);

        float curHp = curLevelMapAll[RolePropertyType.HP];
        var maxHpLevelMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMapByLevel(CurRoleType, curMaxLevel);
        float maxHp = maxHpLevelMap[RolePropertyType.HP];
        // Hearts below max-level HP are shown and those below current HP use the full sprite; with
        // curHp 3 and maxHp 5, hearts 0-2 are full, 3-4 empty, the rest hidden.
        for (int i = 0; i < hpHeartSpr.Length; i++)
        {
            hpHeartSpr[i].gameObject.SetActive(i < maxHp);
            hpHeartSpr[i].spriteName = i < curHp ? "Icon_Blood1" : "Icon_Blood2";
        }

        HeroSkillDes.SetText(SkillLogicManager.m_pIns.GetRoleSkill(CurRoleType).SkillIntroduce);
    }

    public void RankPanelChangeModel(int _roleType)
    {
        var nowModel = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        // Clamps into 0..6, then indexes at role type minus one: role type 2 gives scale 1.1, role
        // type 6 gives 2.3.
        _roleType = Mathf.Clamp(_roleType, 0, ar_RoleScale.Length);
        // Keeps the first x scale seen for each role; later calls leave it unchanged.
        if (!dic_CharacterScale.ContainsKey(_roleType)) dic_CharacterScale.Add(_roleType, RoleModelObj.transform.localScale.x);
        RoleModelObj.transform.localScale = ar_RoleScale[_roleType - 1] * Vector3.one;
        RoleModelObj.GetComponent<HeroSuitManager>().SetUpgradeScale();
        RoleModelObj.transform.localPosition = upgradePanelPos;
        RoleModelObj.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Clears rotation, lets the suit manager restore its scale, then resets all hero scales
    /// through RoleModel.
    /// </summary>
    public void ResetModel()
    {
        var nowModel = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        RoleModelObj.transform.localRotation = Quaternion.identity;
        RoleModelObj.GetComponent<HeroSuitManager>().ResetCharacterScale();
        RoleModel.m_pIns.RestAllModelToInitScale();
    }
}
