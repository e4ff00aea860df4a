/*
 * Drives the hero upgrade panel. It shows the current hero's properties and skill text, runs
 * normal upgrades through a tutorial gate, starts a purchase for the one-click upgrade to max
 * level, plays the level-up effects, and keeps the coin and gem labels in step with currency
 * change events. Awake publishes the instance in m_pIns so other panels can reach it. Opening and
 * closing the panel rescale the previewed character model from a scale table indexed by role type.
 */
using DG.Tweening;
using GameLogicNew;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradePanelLogic : BaseWin
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static UpgradePanelLogic m_pIns = null;
    [HideInInspector]
    GameObject levelUpEffectRoot;
    public Animation IntroduceAnim;


    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;

    #region Awake

    private void Awake()
    {
        m_pIns = this;

        levelUpEffectRoot = RoleModel.m_pIns.LevelUpEffectRoot;
        upgradeView = GetComponent<UpgradeView>();
        // When the panel's position tween finishes, the package popup refreshes its UI under
        // freshRoot.
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
        });
        // Null slots in the array are skipped.
        for (int i = 0; i < forceColseTweenArr.Length; i++)
        {
            if (forceColseTweenArr[i] != null)
                Singleton<InitPanelData>.Instance.RegistTween(forceColseTweenArr[i]);
        }
    }
    #endregion

    #region Start
    void Start()
    {
    }
    #endregion

    #region Update
    [SerializeField]
    PropertyViewManager propertyViewManager;
    public UILabel ChefLabel;
    [SerializeField]
    GameObject freshRoot;
    [SerializeField]
    GameObject goldObj;
    [SerializeField]
    GameObject gemObj;
    [SerializeField]
    UISprite BG;

    private float timer = 0;

    private bool showFoodEff;

    void Update()
    {
        timer += UnityEngine.Time.deltaTime;
        // Every 4 seconds the timer resets to 0, dropping any overshoot such as 4.02, and the
        // property view switches between its two modes.
        if (timer >= 4)
        {
            timer = 0;
            showFoodEff = !showFoodEff;
            propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType, showFoodEff);
        }
    }
    #endregion


    #region 界面展示

    UpgradeView upgradeView;

    public void InitShow()
    {
        upgradeView.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
        propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType, false);
        upgradeView.ShowSkillDescTxt(GameRunningData.m_pIns.CurHeroType);

        GameRunningData.m_pIns.RegistUpgrade(this);

        // The interstitial ad is shown only outside the tutorial and only on an ad channel.
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel)
        {
            Singleton<ADStrategy>.Instance.Invoke_ShowMarsAdsInterstitial(100);
        }
    }

    public void Invoke_UpgradeNormal()
    {
        int result = Singleton<UpgradeTutorial>.Instance.TutorialUpgrade();
        // A result of -1 aborts. Results 0 and 1 go on to the upgrade, and any other value does
        // nothing.
        if (result == -1) return;
        else if (result == 0 || result == 1)
        {
            // A successful HP upgrade refreshes the effects, the views and the role data. A
            // failure only plays the button sound.
            if (GameRunningData.m_pIns.UpgradeHeroSkill(GameRunningData.m_pIns.CurHeroType, GameLogicNew.RoleLogicNew.RolePropertyType.HP))
            {
                levelUpSpecialEffect();
                SoundController.m_pIns.PlaySoundByName("LevelUp");
                propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType, false);
                upgradeView.ShowProInfo(GameRunningData.m_pIns.CurHeroType);

                CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();

                if (upgradeView.AchieveMaxLevel(GameRunningData.m_pIns.CurHeroType))
                {
                    PopPackageLogic.m_pIns.ShowMaxLevel();
                }

                RoleRunLogic.m_pIns.LoadAndRefreshHeroProperty(GameRunningData.m_pIns.CurHeroType);

                // beInCD stops the voice line from overlapping itself. It clears one second after
                // the clip ends, so a 2.5 s clip blocks further voice lines for 3.5 s. With no
                // clip, it clears at once.
                if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && !beInCD)
                {
                    beInCD = true;
                    AudioClip clip = SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.RoleSoundData(GameRunningData.m_pIns.CurHeroType).LvUpgrade);
                    if (clip != null)
                        Singleton<InvokeManager>.Instance.Invoke(clip.length + 1f, () =>
                        {
                            beInCD = false;
                        });
                    else
                        beInCD = false;
                }
            }
            else
            {
                SoundController.m_pIns.PlaySoundByName("Button");
            }
        }
    }

    bool beInCD;

    public void Invoke_UpgradeAllByOneClick()
    {
        SoundController.m_pIns.PlaySoundByName("Button");

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }


        // This only starts the purchase; nothing is upgraded here.
        PayManager.m_pIns.callPluginPurchase(PayType.Item4);
    }

    /// <summary>
    /// 支付成功直升到满级
    /// </summary>
    public void UpgradeAllByOneClickSuccess(int _heroType)
    {
        // Unlike a normal upgrade, this voice line has no cooldown.
        levelUpSpecialEffect();
        upgradeView.ShowProInfo(_heroType);
        propertyViewManager.ShowProInfo(_heroType, false);
        SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.RoleSoundData(GameRunningData.m_pIns.CurHeroType).LvUpgrade);
    }

    /// <summary>
    /// Timeline: both effects are parented at the root and destroyed after 1.2 s and 1 s. At 0.5 s
    /// the introduce animation plays, and at 0.7 s the skill text refreshes. At 2 s the root and
    /// the animation are hidden.
    /// </summary>
    private void levelUpSpecialEffect()
    {
        levelUpEffectRoot.SetActive(true);

        var effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_ROLELEVELUP);
        effect.transform.parent = levelUpEffectRoot.transform;
        effect.transform.localPosition = Vector3.zero;
        Destroy(effect, 1.2f);
        var effect2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_ROLELEVELUP2);
        effect2.transform.parent = levelUpEffectRoot.transform;
        effect2.transform.localPosition = new Vector3(0, 1, 1);
        Destroy(effect2, 1f);

        Singleton<InvokeManager>.Instance.Invoke(0.5f, introduceAnim);
        Singleton<InvokeManager>.Instance.Invoke(2f, DestroyLevelUpEff);
    }

    public void DestroyLevelUpEff()
    {
        levelUpEffectRoot.SetActive(false);
        IntroduceAnim.gameObject.SetActive(false);
    }

    private void introduceAnim()
    {
        IntroduceAnim.gameObject.SetActive(true);
        IntroduceAnim.Play();

        // The skill text changes 0.2 s into the animation.
        Singleton<InvokeManager>.Instance.Invoke(0.2f, changeDesc);
    }


    private void changeDesc()
    {
        upgradeView.ShowSkillDescTxt(GameRunningData.m_pIns.CurHeroType);
    }

    #endregion

    #region  货币展示相关
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // The map must contain both GOLD and GEM. Labels show the current values first and then
        // follow OnCurrencyNumChange, and each call adds one more handler per event.
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += new Action<int>((int _currencyValue) =>
        {
            TotalCoinsTxt.SetText(_currencyValue);
        });

        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += new Action<int>((int _currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        });
    }

    public void Invoke_AddCoin()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        // Opens the powerups panel and pushes this panel onto the panel stack before narrowing it
        // to the gold option.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);

    }

    public void Invoke_AddCandy()
    {

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }
    #endregion

    public void Invoke_Return()
    {
        Singleton<UpgradeTutorial>.Instance.UpgradePanelReturnTutorial();
    }


    #region OnEnable/OnDisable

    /// <summary>
    /// Indexed by PreSeeRoleType - 1, so the six entries cover types 1 to 6. For example, type 4
    /// reads index 3 and gets scale 2.
    /// </summary>
    private List<float> ls_roleScale = new List<float>();
    /// <summary>
    /// Filled in the constructor so the table exists before OnEnable reads it.
    /// </summary>
    public UpgradePanelLogic()
    {
        ls_roleScale.Add(2.5f);
        ls_roleScale.Add(1.2f);
        ls_roleScale.Add(1.3f);
        ls_roleScale.Add(2f);
        ls_roleScale.Add(2.8f);
        ls_roleScale.Add(2.5f);
    }

    private void OnEnable()
    {
        SetRoleScale();
        RoleModel.m_pIns.SetUpgradeEff(true);
        // Looks up the chef data by casting the current hero type to CK_ChefType.
        ChefLabel.SetText("厨师技能：" + Singleton<CookConfigDataManager>.Instance.CookChefDataMap[(CK_ChefType)GameRunningData.m_pIns.CurHeroType].Des);
    }
    public void SetRoleScale()
    {
        int type = CharacterPanelLogic.m_pIns.PreSeeRoleType - 1;
        CharacterManager.m_pIns[type].transform.localScale = Vector3.one * ls_roleScale[type];
        // The model is also moved to a fixed preview position.
        CharacterManager.m_pIns[type].transform.localPosition = new Vector3(1.07f, 2, 0);
    }
    public void RestRoleScale()
    {
        int type = CharacterPanelLogic.m_pIns.PreSeeRoleType - 1;
        CharacterManager.m_pIns[type].transform.localScale = Vector3.one * ls_roleScale[type];
        // The restore call takes the unshifted, 1-based role type.
        RoleModel.m_pIns.RestToInitScale(CharacterPanelLogic.m_pIns.PreSeeRoleType);
    }

    private void OnDisable()
    {
        RestRoleScale();
        RoleModel.m_pIns.SetUpgradeEff(false);
    }

    #endregion

}
