/*
 * Drives one character's suit visuals and supplies its animation clip names through IHeroAnim.
 * ChangeSuit records the suit, which toggles the FOURTH-only effect objects, and hides every
 * pendant. It then swaps the body texture and flow light and notifies RoleTexture and either the
 * player or the NPC animation-event component. For suits other than FIRST it enables or
 * instantiates the listed pendants and scales their particles. SetUpgradeScale and
 * ResetCharacterScale switch particle scales between the upgrade value and 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// this script for character, the character or joke or npc scene.
/// </summary>
public class HeroSuitManager : MonoBehaviour, IHeroAnim
{
    private struct scaleInfo
    {
        public float gameScale;
        public float upgradeScale;
        public float characterScale;

        public scaleInfo(float _game, float _upgrade, float _chara)
        {
            gameScale = _game;
            upgradeScale = _upgrade;
            characterScale = _chara;
        }
    }

    public GameObject HeroBody;
    public List<GameObject> HeroSuitRoot;
    public int RoleType;
    private List<GameObject> suitCacheList;
    private RoleTexture _roleTexture;
    private RoleAnimEvent _roleAnimEvent;
    private NPCRoleAnimEvent _npcAnimEvent;

    /// <summary>
    /// Each lazy getter caches the component found on this object on first access.
    /// </summary>
    RoleTexture roleTexture {
        get {
            if (null == _roleTexture) {
                _roleTexture = GetComponent<RoleTexture>();
            }
            return _roleTexture;
        }
    }

    RoleAnimEvent roleAnimEvent {
        get {
            if (null == _roleAnimEvent) {
                _roleAnimEvent = GetComponent<RoleAnimEvent>();
            }
            return _roleAnimEvent;
        }
    }
    NPCRoleAnimEvent npcAnimEvent {
        get {
            if (null == _npcAnimEvent) {
                _npcAnimEvent = GetComponent<NPCRoleAnimEvent>();
            }
            return _npcAnimEvent;
        }
    }

    private CLOTH_INDEX_TYPE curClothIndexType = CLOTH_INDEX_TYPE.FIRST;
    /// <summary>
    /// Setting the suit shows the clothSEff objects only for FOURTH and hides them for any other
    /// suit.
    /// </summary>
    public CLOTH_INDEX_TYPE CurClothIndexType {
        get {
            return curClothIndexType;
        }
        private set {
            CLOTH_INDEX_TYPE old = curClothIndexType;
            curClothIndexType = value;
            setClothSEff(curClothIndexType == CLOTH_INDEX_TYPE.FOURTH);
        }
    }

    [SerializeField]
    private GameObject glassObj;
    [SerializeField]
    private GameObject[] clothSEff;

    public void SetClothType(CLOTH_INDEX_TYPE _type)
    {
        CurClothIndexType = _type;
    }

    /// <summary>
    /// Re-applies the FOURTH-only clothSEff visibility whenever the object is enabled.
    /// </summary>
    void OnEnable()
    {
        setClothSEff(CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH);
    }

    /// <summary>
    /// Keyed by RoleType 1 to 8. setEffScale indexes this directly, so any other RoleType throws
    /// KeyNotFoundException once a ParticleScaler_cloth is found.
    /// </summary>
    private static readonly IDictionary<int, scaleInfo> scaleMap = new Dictionary<int, scaleInfo>
    {
        { 1, new scaleInfo(0.55f, 0.55f, 1)},
        { 2, new scaleInfo(0.5f, 0.55f, 1)},
        { 3, new scaleInfo(0.55f, 0.55f, 1)},
        { 4, new scaleInfo(0.55f, 0.55f, 1)},
        { 5, new scaleInfo(0.6f, 0.55f, 1)},
        { 6, new scaleInfo(0.51f, 0.55f, 1)},
        { 7, new scaleInfo(0.55f, 0.55f, 1)},
        { 8, new scaleInfo(0.72f, 0.55f, 1)}
    };
    /// <summary>
    /// change suit
    /// </summary>
    /// <param name="_index"></param>
    public virtual void ChangeSuit(CLOTH_INDEX_TYPE _index, bool _npc = false, bool _inGame = false)
    {
        // Pendants are all hidden first, so the previous suit's ones stay off unless the new suit
        // lists the same root.
        CurClothIndexType = _index;
        for (int i = 0; i < HeroSuitRoot.Count; i++)
        {
            // Only the first child of each root is treated as its pendant; it is deactivated, not
            // destroyed, and reused below.
            int _childCount = HeroSuitRoot[i].transform.childCount;
            if (_childCount > 0)
            {
                HeroSuitRoot[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }



        HeroBody.UnloadAndChangeTex(Singleton<SuitResourceManager>.Instance.GetTexName(RoleType, _index.GetSuitIndex()));
        HeroBody.SetFlowLight(RoleType, _index);

        roleTexture.SwitchCloth(this);
        // _npc selects NPCRoleAnimEvent instead of RoleAnimEvent, each fetched from this object.
        if (_npc) {
            npcAnimEvent.SwitchCloth(this);
        }
        else {
            roleAnimEvent.SwitchCloth(this);
        }

        // FIRST and 0 have no pendants. Returning here also skips setEffScale, leaving particle
        // scales as they were.
        if (_index == CLOTH_INDEX_TYPE.FIRST || (int)_index == 0)
        {
            return;
        }
        
        IList<string> pendentList = Singleton<ClothPendentInfoManager>.Instance.GetClothPendentSprList(RoleType, _index);
        for (int i = 0; i < pendentList.Count; i++)
        {
            int _idx = -1;
            for (int j = 0; j < (HeroSuitRoot.Count); j++)
            {
                // Names from the CSV are trimmed and must equal a root's name exactly.
                if (HeroSuitRoot[j].name == pendentList[i].Trim())
                {
                    _idx = j;
                    break;
                }
            }

            if (-1 == _idx)
            {
                Debug.LogError("could not found pendent: " + pendentList[i].Trim() + ", but the CSV has it !!!!!");
                continue;
            }
                
            // An empty root gets the prefab from Resources at "Prefabs/Suits/" plus the name the
            // first time. Later calls only reactivate that cached child.
            if (HeroSuitRoot[_idx].transform.childCount == 0)
            {
                GameObject _effPrefab = Resources.Load<GameObject>("Prefabs/Suits/" + pendentList[i].Trim());

                GameObject _pendentEff = (GameObject)Instantiate(_effPrefab, Vector3.zero, _effPrefab.transform.localRotation);
                // Assigning parent keeps the world pose, so local position, rotation and scale are
                // reset afterwards to sit exactly on the root.
                _pendentEff.transform.parent = HeroSuitRoot[_idx].transform;
                _pendentEff.transform.localPosition = Vector3.zero;
                _pendentEff.transform.localEulerAngles = Vector3.zero;
                _pendentEff.transform.localScale = Vector3.one;
            }
            else
            {
                HeroSuitRoot[_idx].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        
        setEffScale(_inGame);
    }

    private void setGlassAndMouth(CLOTH_INDEX_TYPE _index)
    {
        if (null == glassObj) {
            return;
        }

        if (RoleType == GameLogicNew.RoleLogicNew.HeroType.ShuaZi) {
            glassObj.SetActive(_index != CLOTH_INDEX_TYPE.FOURTH);
        }
        else if (RoleType == GameLogicNew.RoleLogicNew.HeroType.TTFather) {
            glassObj.SetActive(_index != CLOTH_INDEX_TYPE.THIRD);
            this.GetComponent<ExpressionLogic>().RandomChangeMouth(RoleType);
        }
    }

    void setClothSEff(bool _show)
    {
        for (int i = 0; i < clothSEff.Length; i++) {
            clothSEff[i].SetActive(_show);
        }
    }

    /// <summary>
    /// For each pendant's first child and each clothSEff object that carries a
    /// ParticleScaler_cloth, picks the in-game scale, else the upgrade scale, else 1. Objects
    /// without that component are left alone.
    /// </summary>
    void setEffScale(bool _inGame, bool _inUpgrade = false)
    {
        for (int i = 0; i < HeroSuitRoot.Count; i++)
        {
            if (HeroSuitRoot[i].transform.childCount == 0)
                continue;
            var partileScale = HeroSuitRoot[i].transform.GetChild(0).gameObject.GetComponent<ParticleScaler_cloth>();
            if (partileScale != null) {
                if (_inGame) {
                    partileScale.particleScale = scaleMap[RoleType].gameScale;
                }
                else if (_inUpgrade) {
                    partileScale.particleScale = scaleMap[RoleType].upgradeScale;
                }
                else {
                    partileScale.particleScale = 1;
                }
            }
        }

        for (int i = 0; i < clothSEff.Length; i++) {
            var partileScale = clothSEff[i].GetComponent<ParticleScaler_cloth>();
            if (partileScale != null) {
                if (_inGame) {
                    // In game, the object named "Dad_HeadFire" is hidden; setClothSEff can show it
                    // again on the next suit change.
                    if ("Dad_HeadFire" == partileScale.gameObject.name) {
                        partileScale.gameObject.SetActive(false);
                    }
                    partileScale.particleScale = scaleMap[RoleType].gameScale;
                }
                else if (_inUpgrade) {
                    partileScale.particleScale = scaleMap[RoleType].upgradeScale;
                }
                else {
                    partileScale.particleScale = 1;
                }
            }
        }
    }

    /// <summary>
    /// True while the upgrade scale is applied. SetUpgradeScale always ends with this flag set and
    /// the upgrade scales applied. If the flag was already set, ResetCharacterScale first clears it
    /// and applies scale 1, and then the upgrade scale is applied again.
    /// </summary>
    private bool lastBeInUpdate = false;
    public void SetUpgradeScale()
    {
        ResetCharacterScale();
        if (!lastBeInUpdate) {
            lastBeInUpdate = true;
            setEffScale(false, true);
        }
    }

    /// <summary>
    /// Does nothing unless the upgrade scale is applied; in that case it restores scale 1.
    /// </summary>
    public void ResetCharacterScale()
    {
        if (lastBeInUpdate) {
            lastBeInUpdate = false;
            setEffScale(false);
        }
    }

    public string GetAppearAnim()
    {
        return "Appear";
    }

    public string GetJokeAnim(bool _inLevel = false)
    {
        // Random.Range with ints excludes the upper bound, so this is 1 or 2. Inside a level the
        // clip is always Joke1.
        int _ranIdx = UnityEngine.Random.Range(1, 3);
        return _inLevel ? "Joke1" : ("Joke" + _ranIdx);
    }

    public string GetIdleAnim()
    {
        return "Idle";
    }

    public string GetAttackAnim()
    {
        // Yields attack1 or attack2, lowercase unlike the other clip names.
        int _ranIdx = UnityEngine.Random.Range(1, 3);
        return "attack" + _ranIdx;
    }
}
