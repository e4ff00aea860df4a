/*
 * Owns the per-hero component lists for the character panel and routes show, suit and wing
 * requests for a role type to the CharacterBase given through Init. Start copies RoleModel's model
 * list, so list index i holds role type i + 1, and every role-type argument is reduced by one
 * before indexing. Init must run before any show, hide or reset call, since all of them go through
 * Character.
 */
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class CharacterManager : MonoBehaviour
{
    public static CharacterManager m_pIns = null;
    private List<GameObject> HeroCircleLst = new List<GameObject>();
    private List<GameObject> HeroModelLst = new List<GameObject>();
    private IList<CharacterPanelRolePossAnim> HeroPosAnimLst = new List<CharacterPanelRolePossAnim>();
    public IList<HeroSuitManager> HeroSuitLst = new List<HeroSuitManager>();
    private IList<DynamicAnimControl4Hero> HeroAnimLst = new List<DynamicAnimControl4Hero>();

    private CharacterBase Character;
    private int curShowRoleType = 0;

    private void Awake()
    {
        // The last instance to wake becomes the shared instance.
        m_pIns = this;
    }

    private void Start()
    {
        // Reading RoleModel.HeroModelLst creates the hero models on first access; the references
        // are copied into this list.
        HeroModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);

        for (int i = 0; i < HeroModelLst.Count; i++)
        {
            HeroPosAnimLst.Add(HeroModelLst[i].GetComponent<CharacterPanelRolePossAnim>());
            HeroSuitLst.Add(HeroModelLst[i].GetComponent<HeroSuitManager>());
            // Each position animator is told its role type, one more than its index.
            HeroPosAnimLst[i].Init(i + 1, false);
            HeroAnimLst.Add(HeroModelLst[i].GetComponent<DynamicAnimControl4Hero>());
        }
    }

    public void Init(CharacterBase _character)
    {
        Character = _character;
    }

    public int CurShowRoleType
    {
        get { return curShowRoleType; }
        private set { curShowRoleType = value; }
    }

    public GameObject this[int _index]
    {
        // Indexes by list position, not role type: role type 3 is this[2].
        get { return HeroModelLst[_index]; }
    }

    public CharacterPanelRolePossAnim GetPosAnim(int _index)
    {
        return HeroPosAnimLst[_index];
    }

    public int GetHeroCount()
    {
        return HeroModelLst.Count;
    }

    public void ShowCurHeroModel(int _curShowRoleType, bool _playSound = true)
    {
        CurShowRoleType = _curShowRoleType;

        // The outfit to preview is fetched before hiding, so the hero appears already wearing it.
        CLOTH_INDEX_TYPE preSee = Singleton<SuitManager>.Instance.PreviewSuit(CurShowRoleType);

        HideAll();

        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType],
            HeroAnimLst[CurShowRoleType - 1], HeroPosAnimLst[CurShowRoleType - 1], preSee, _playSound);

        // Wings show at max level or when the saved flag for this role equals 1; otherwise they
        // are hidden.
        if (GameRunningData.m_pIns.RoleLevelMax(CurShowRoleType) ||
            LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + CurShowRoleType, 0) == 1)
            ShowHeroWing();
        else
            HideHeroWing();
    }


    public void ShowHeroWing()
    {
        HeroPosAnimLst[CurShowRoleType - 1].ShowWing();
    }

    public void HideHeroWing()
    {
        HeroPosAnimLst[CurShowRoleType - 1].HideWing();
    }

    public void HideThisHeroWing(int _heroIndex)
    {
        HeroPosAnimLst[_heroIndex - 1].HideWing();
    }

    public void UpdatePreviewSee()
    {
        Character.ShowSkillDescTxt();
    }

    public void ChangeThisSuit(int _role, CLOTH_INDEX_TYPE _index)
    {
        HeroSuitLst[_role - 1].ChangeSuit(_index);
    }

    public void ChangeOneRoleSuit(int _hero, CLOTH_INDEX_TYPE _index)
    {
        HeroSuitLst[_hero - 1].ChangeSuit(_index);
    }

    public Transform GetCurRole()
    {
        return Character.RoleModelObj.transform;
    }

    /// <summary>
    /// Deactivates the shown model through Character, then every hero object.
    /// </summary>
    public void HideAll()
    {
        Character.HideModel();
        for (int i = 0; i < HeroModelLst.Count; i++)
        {
            HeroModelLst[i].SetActive(false);
        }
    }

    public void RankPanelChangeModel(int _roleType)
    {
        Character.RankPanelChangeModel(_roleType);
    }

    public void ResetModel()
    {
        Character.ResetModel();
    }

    public void ShowHeroDetailInfoModel(int _roleType, bool _isMaxLevel, string _decorateInfo)
    {
        CurShowRoleType = _roleType;

        HideAll();
        // The 1-based suit number becomes a bit flag, so "3" gives 1 << 2 = 4; int.Parse throws on
        // a non-numeric string.
        int _suitIdx = int.Parse(_decorateInfo);
        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType],
            HeroAnimLst[CurShowRoleType - 1], HeroPosAnimLst[CurShowRoleType - 1], (CLOTH_INDEX_TYPE) (1 << (_suitIdx-1)),
            true);
        if (_isMaxLevel)
            ShowHeroWing();
        else
            HideHeroWing();
        CLOTH_INDEX_TYPE _curClothIndex =(CLOTH_INDEX_TYPE) (1 << (_suitIdx-1));
        // Applies the same flag to the hero's suit manager after showing it.
        ChangeOneRoleSuit(CurShowRoleType, _curClothIndex);
    }
}
