/*
 * Shows the end of a two-role parent-and-child round. It places the two hero models on screen,
 * plays fireworks, a delayed win sound and win and fail poses, and later undoes all of this before
 * the lottery slot opens. ShowResult is the entry point: it picks which role stands on top
 * ("former") and which below ("latter"), calls QinZiShowModel, and then poses the winner and the
 * loser. When both roles have the same type, a clone of that hero model stands in for the bottom
 * role and latterModel stays -1. formerModel, latterModel and their saved scales are the shared
 * state that ResetPoss and ModelAndCameraReset read back to restore the models, so they are meant
 * to run after ShowResult.
 */
using System.Collections.Generic;
using UnityEngine;

public class QinZiResultPanelLogic : BaseWin
{
    /// <summary>
    /// 目标文字
    /// </summary>
    public UILabel[] GameGoalContext;
    /// <summary>
    /// 角色名字
    /// </summary>
    public UILabel[] ResultName;
    public UILabel FormerResultNumber;
    public UILabel LatterResultNumber;
    public GameObject[] FormerPicObj;
    public GameObject[] LatterPicObj;
    public GameObject[] FormerNamePic;
    public GameObject[] LatterNamePic;
    public UILabel FormerRoleName;
    public UILabel LatterRoleName;
    
    /// <summary>
    ///整体动画
    /// </summary>
    public Animation GameResultAnim;
    /// <summary>
    /// 胜利动画
    /// </summary>
    public Animation[] WinAnim;
    /// <summary>
    /// 提前通关时间
    /// </summary>
    public GameObject[] TimeShort;
    /// <summary>
    /// 分数动画
    /// </summary>
    public Animation[] ScoreAnim;
    public GameObject[] FailLine;

    public UISprite[] GoalIcon;
    /// <summary>
    /// If no instance is stored yet, the getter asks UILogic to register the panel and then returns
    /// whatever Awake has stored by that point.
    /// </summary>
    public static QinZiResultPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null) UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZIRESULT_PANEL);
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }

    /// <summary>
    /// Stores the instance for m_pIns and starts the panel hidden until it is needed.
    /// </summary>
    private void Awake()
    {
        m_pIns = this;
        this.gameObject.SetActive(false);
    }

    #region Effect

    private static QinZiResultPanelLogic _pIns = null;

    /// <summary>
    /// Filled once from RoleModel's HeroModelLst on first read, so later changes to that list are
    /// not seen here; the entries serve as templates for the same-type clone.
    /// </summary>
    private List<GameObject> roleModelCopyLst;
    /// <summary>
    /// 模型副本Lst
    /// </summary>
    public List<GameObject> RoleModelCopyLst {
        get {
            if (null == roleModelCopyLst) {
                roleModelCopyLst = new List<GameObject>();
                roleModelCopyLst.AddRange(RoleModel.m_pIns.HeroModelLst);
            }
            return roleModelCopyLst;
        }
    }

    private GameObject _roleRoot;
    private GameObject roleRoot {
        get {
            if (null == _roleRoot) {
                _roleRoot = RoleModel.m_pIns.gameObject;
            }
            return _roleRoot;
        }
    }
    /// <summary>
    /// 前模型原始数值
    /// </summary>
    private Vector3 formerModelOri = new Vector3(0,0,0);
    /// <summary>
    /// 后模型原始数值
    /// </summary>
    private Vector3 latterModelOri = new Vector3(0,0,0);
    /// <summary>
    /// 当前模型
    /// </summary>
    private int formerModel = -1;
    private int latterModel = -1;
    /// <summary>
    /// 模型副本
    /// </summary>
    private GameObject modelCopy = null;

    /// <summary>
    /// Display scale for each zero-based role index (RoleType - 1), used for the top model, the
    /// bottom model and the clone. For example, RoleType 1 is shown at scale 2 and RoleType 2 at
    /// 1.2; the six entries cover indices 0 to 5.
    /// </summary>
    private float[] pkBalanceScale = new float[] {
        2,1.2f,1.2f,2,2,2
    };

    private FireworkEffectBase _curFireworkEffect;
    private FireworkEffectBase curFireworkEffect {
        get {
            if (null == _curFireworkEffect) {
                _curFireworkEffect = GetComponent<FireworkEffectBase>();
            }
            return _curFireworkEffect;
        }
    }
    #endregion
    #region Logic

    /// <summary>
    /// Saves the top model's scale and index before changing them so ModelAndCameraReset can undo
    /// them, and places it at y 2.44 above the bottom slot. The sound is scheduled at the end.
    /// </summary>
    public void QinZiShowModel(int _formerRoleType, int _latterRoleType, CLOTH_INDEX_TYPE _formerRoleCloth = CLOTH_INDEX_TYPE.FIRST, CLOTH_INDEX_TYPE _latterRoleCloth = CLOTH_INDEX_TYPE.FIRST) {        
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelUpgadeSetCamera();
        this[_formerRoleType].SetActive(true);
        formerModelOri = this[_formerRoleType].transform.localScale;
        formerModel = _formerRoleType;
        this[_formerRoleType].transform.localScale = pkBalanceScale[_formerRoleType] * Vector3.one;
        this[_formerRoleType].transform.localPosition = new Vector3(1.05f, 2.44f, 0);

        HeroSuitManager hsmNu = this[_formerRoleType].GetComponent<HeroSuitManager>();
        hsmNu.ChangeSuit(_formerRoleCloth);
        hsmNu.SetUpgradeScale();

        // The same model cannot stand in both places, so the bottom role is a fresh clone parented
        // under RoleModel's object. The clone gets a pose component if it lacks one, and
        // latterModel is left at -1.
        if (_formerRoleType == _latterRoleType) {
            modelCopy = (GameObject)GameObject.Instantiate(
                                    RoleModelCopyLst[_latterRoleType],
                                    Vector3.zero,
                                    RoleModelCopyLst[_latterRoleType].transform.localRotation
                                    );
            modelCopy.transform.parent = roleRoot.transform;
            modelCopy.transform.localScale = pkBalanceScale[_formerRoleType] * Vector3.one;
            modelCopy.transform.localPosition = new Vector3(1.05f, -1.1f, 0);

            var possAnim = modelCopy.GetComponent<CharacterPanelRolePossAnim>();
            if (null == possAnim) {
                possAnim = modelCopy.AddComponent<CharacterPanelRolePossAnim>();
            }
            HeroSuitManager hsm = modelCopy.GetComponent<HeroSuitManager>();
            hsm.ChangeSuit(_latterRoleCloth);

            // Pose components take the one-based role number, so the zero-based index is raised by
            // one here and in the pose calls below.
            possAnim.Init(_formerRoleType + 1, true);
        } else {
            this[_latterRoleType].SetActive(true);
            latterModelOri = this[_latterRoleType].transform.localScale;
            latterModel = _latterRoleType;
            this[_latterRoleType].transform.localScale = pkBalanceScale[_latterRoleType] * Vector3.one;
            this[_latterRoleType].transform.localPosition = new Vector3(1.2f, -1.05f, 0);

            HeroSuitManager hsm = this[_latterRoleType].GetComponent<HeroSuitManager>();
            hsm.ChangeSuit(_latterRoleCloth);
            hsm.SetUpgradeScale();
        }
        // The win sound plays after the firework effect's interval instead of at once.
        Singleton<InvokeManager>.Instance.Invoke(curFireworkEffect.EffectInterval, winSound);
    }

    private void winSound() {
        SoundController.m_pIns.PlaySoundByName("Effext_Win", false);
    }
    /// <summary>
    /// 设置人物亲子动画
    /// </summary>
    public void PlaySound(bool _isLatterFail,int _role,bool _same,bool _isNpc)
    {
        // Despite its name, this sets the winner's win pose. When the roles share a type,
        // _isLatterFail true means the bottom clone lost, so the winner is the original model;
        // otherwise the clone won.
        if (_same)
        {
            if (_isLatterFail)
            {
               CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role + 1,_isNpc);
            }
            else
            {
                modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role+1, _isNpc);
            }
        }
        else
        {
            CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role + 1, _isNpc);
        }
        
    }
    /// <summary>
    /// 结果展示 资源
    /// </summary>
    public void ShowResult(
        bool _childWin,
        QinZiLogic.QinZiInfo _childInfo,
        QinZiLogic.QinZiInfo _parentInfo

        ) {

        // The role marked IsChild goes on top. The flag passed to ShowEffect is therefore whether
        // the top role won: childWin when the child is on top, and its inverse when the parent is.
        if (_childInfo.IsChild) {
            QinZiShowModel(_childInfo.RoleType - 1, _parentInfo .RoleType - 1, _childInfo.ClothType, _parentInfo.ClothType);
            curFireworkEffect.ShowEffect(_childWin);
        } else {
            QinZiShowModel(_parentInfo.RoleType - 1, _childInfo.RoleType - 1, _parentInfo.ClothType, _childInfo.ClothType);
            curFireworkEffect.ShowEffect(!_childWin);
        }
        // The sameness test reads QinZiLogic's stored infos, not the parameters, and must match
        // the check QinZiShowModel made to decide on a clone.
        bool same = QinZiLogic.m_pIns.ChildInfo.RoleType == QinZiLogic.m_pIns.ParentInfo.RoleType;
        // Worked case: both RoleType 3, child on top, child wins. QinZiShowModel(2, 2) clones
        // model 2 for the bottom. PlaySound(true, 2, true) poses the original model with
        // SetQinZi(3), and FailPlayAnim(true, 2, true) gives the clone SetQinZiFail(3).
        if (_childWin)
        {
            PlaySound(_childInfo.IsChild,_childInfo.RoleType - 1, same, false);
            FailPlayAnim(_childInfo.IsChild, _parentInfo.RoleType - 1, same, false);
        }
        else
        {
            PlaySound(!_childInfo.IsChild, _parentInfo.RoleType - 1,same, false);
            FailPlayAnim(!_childInfo.IsChild, _childInfo.RoleType - 1, same, false);
        }
    }
    #endregion
    #region QinZiSlot
    public GameObject QZSlot {
        get { return UILogic.m_pIns.GetQZLotteryPanel(); }
    }

    /// <summary>
    /// 开始亲子抽奖
    /// </summary>
    public void Invoke_StartQinZiLottory() {
        // Poses, models and camera are restored before the slot panel appears and scrolls toward
        // the stored child result.
        ResetPoss();
        QZSlot.SetActive(true);
        QZSlotManager.m_pIns.StartScroll(QinZiLogic.m_pIns.ChildWin);
        Singleton<CollectManager>.Instance.QinziSlot(QinZiLogic.m_pIns.ChildWin);
    }
    #endregion

    /// <summary>
    /// 人物模型元组
    /// </summary>
    public GameObject this[int _index] {
        get {
            return CharacterManager.m_pIns[_index];}
    }


    /// <summary>
    /// _isLatterFail false means the top model lost, and that is always an original model. When the
    /// bottom role lost and the types match, the loser is the clone in modelCopy.
    /// </summary>
    public void FailPlayAnim(bool _isLatterFail,int _failRole, bool _same,bool _isNpc)
    {
        if (!_isLatterFail)
        {
            CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole+1,_isNpc);
        }
        else
        {
            if (_same)
            {
                modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole + 1, _isNpc);
            }
            else
            {
                CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole + 1, _isNpc);
            }
        }
    }
    /// <summary>
    /// The top model's pose is reset without checking its index; the bottom one is reset only when
    /// a real bottom model was used and not a clone.
    /// </summary>
    public void ResetPoss()
    {
        CharacterManager.m_pIns.GetPosAnim(formerModel).ResetQinZi();
        if (latterModel != -1)
        {
            CharacterManager.m_pIns.GetPosAnim(latterModel).ResetQinZi();
        }
        ModelAndCameraReset();
    }
    /// <summary>
    /// 模型与Camera还原
    /// </summary>
    public void ModelAndCameraReset() {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        // Hides every hero model and destroys the clone made for a same-type round.
        for (int i = 0; i < CharacterManager.m_pIns.GetHeroCount(); i++) {
            this[i].SetActive(false);
            Destroy(modelCopy);
        }

        // Puts back the scales saved in QinZiShowModel, then clears both indices so a later reset
        // leaves the models alone.
        if (formerModel != -1) {
            this[formerModel].transform.localScale = formerModelOri;
            this[formerModel].GetComponent<HeroSuitManager>().ResetCharacterScale();
        }

        if (latterModel != -1) {
            this[latterModel].transform.localScale = latterModelOri;
            this[latterModel].GetComponent<HeroSuitManager>().ResetCharacterScale();
        }
        formerModel = -1;
        latterModel = -1;
    }
}
