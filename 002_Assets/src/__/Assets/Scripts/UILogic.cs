/*
 * Manages the game's UI panels. It maps each PANEL_NAME to a BaseWin, shows one panel at a time
 * and keeps a panel history for back navigation. Panels come from objects already under "/UI Root"
 * (mapped by Init) or are created on first use from Resources "Panel/<name>" by RegistPanel.
 * BringIn runs bringInPanel, which shows the target, hides the other active panels and runs that
 * panel's camera, pause and reset steps, and only then sets CurPanelName. The Escape handler in
 * Update filters many states and then calls BringLastPanelIn, which cleans up the current panel,
 * pops the history and brings the earlier panel back. Awake also sets the login object's
 * visibility from Android channel queries.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILogic : MonoBehaviour
{
    /// <summary>
    /// Static instance assigned in Awake; other scripts reach this component through it, and a
    /// later Awake on another instance replaces it.
    /// </summary>
    public static UILogic m_pIns = null;
    public GameObject QQLoginObj;
    /// <summary>
    /// The default of true is always overwritten in Awake by getTencentChannel, which yields false
    /// when there is no Android content object or the Java call throws.
    /// </summary>
    public bool isTencentChannel = true;
    /// <summary>
    /// Set only by qqLoginCallBack, and true only when the result string is exactly "1".
    /// </summary>
    private bool isQQLoginSuccess;
    /// <summary>
    /// Cache for GetQZLotteryPanel, so the lottery panel is loaded once and reused.
    /// </summary>
    private GameObject qzLotteryPanelObj;
    /// <summary>
    /// Registration record of panel key to object name. RegistPanel adds entries and UnRegistPanel
    /// removes them, and initPanelMap only maps keys that are already listed here.
    /// </summary>
    private Dictionary<PANEL_NAME, string> panelNameMap = new Dictionary<PANEL_NAME, string>();
    /// <summary>
    /// Live panel components. bringInPanel walks every entry to show the target and hide the rest.
    /// </summary>
    private Dictionary<PANEL_NAME, BaseWin> panelMap = new Dictionary<PANEL_NAME, BaseWin>();
    /// <summary>
    /// Tween lookups per panel; a value may be null when the panel has no such component.
    /// bringInPanel indexes panelPosMap with every panelMap key, so each key in panelMap also needs
    /// an entry here.
    /// </summary>
    private IDictionary<PANEL_NAME, TweenScale> panelScaleMap = new Dictionary<PANEL_NAME, TweenScale>();
    private IDictionary<PANEL_NAME, TweenPosition> panelPosMap = new Dictionary<PANEL_NAME, TweenPosition>();
    [SerializeField]
    private PanelHistoryLst panelHistoryLst = new PanelHistoryLst();
    /// <summary>
    /// Set by PushPanel for LOTTERY_PANEL. While it is true, BringLastPanelIn does nothing on the
    /// main panel, so no pause screen opens during the lottery.
    /// </summary>
    public bool inLottorPanel;
    public GameObject[] GameStartClosed;
    [SerializeField]
    protected UISprite leafObj;
    [SerializeField]
    private PANEL_NAME curPanelName;

    [SerializeField]
    private Camera popPackageCamera;

    /// <summary>
    /// Parent transform for panels made by RegistPanel and LoadPanel, set in Awake from the "/UI
    /// Root" object.
    /// </summary>
    public Transform UIRootTrans
    {
        get;
        private set;
    }

    public Transform PopPackageRootTrans
    {
        get;
        private set;
    }

    /// <summary>
    /// Raised on every CurPanelName assignment, even when the new value equals the old one.
    /// </summary>
    public event Action<PANEL_NAME> OnPanelChangeEvent;

    /// <summary>
    /// Assigns the singleton first, then resolves both root transforms. A missing "/UI Root" or
    /// PopPackage object makes the .transform access throw. Login visibility: on the Tencent
    /// channel with auto-login the object is hidden; on the Tencent channel without auto-login it
    /// is shown; off that channel it is hidden. Because of the &amp;&amp;, autoLogin is never
    /// called off the Tencent channel.
    /// </summary>
    private void Awake()
    {
        m_pIns = this;

        UIRootTrans = GameObject.Find("/UI Root").transform;
        PopPackageRootTrans = GameObject.Find("/UI Root/PopPackage").transform;
        isTencentChannel = getTencentChannel();
        if (isTencentChannel && autoLogin())
        {
            QQLoginObj.SetActive(false);
        }
        else
            QQLoginObj.SetActive(isTencentChannel);
    }

    /// <summary>
    /// 新增：获取安卓是否是腾讯包
    /// </summary>
    bool getTencentChannel()
    {
        // Any exception from the Android lookup or the Java "isTencentChannel" call is caught and
        // turned into false, so Awake continues.
        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                Debug.LogError("isTencentChannel!!");
                return Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call<Boolean>("isTencentChannel");
            }
            else
                return false;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 新增：判断是否由QQ或者微信启动游戏
    /// </summary>
    bool autoLogin()
    {
        // There is no try/catch here, so a failing "IsAutoLogin" Java call propagates into Awake.
        // Awake only calls this after getTencentChannel has returned true.
        if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
        {
            Debug.LogError("IsAutoLogin!!");
            return Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call<Boolean>("IsAutoLogin");
        }
        else
            return false;
    }

    /// <summary>
    /// Passes this GameObject's name and the method name "qqLoginCallBack", so the login result is
    /// delivered back to qqLoginCallBack on this object. The cast throws InvalidCastException if
    /// payInfo is not a PayThreeNet.
    /// </summary>
    public void Invoke_QQLogin()
    {
        PayThreeNet pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        pay.QQLogin(gameObject.name, "qqLoginCallBack");
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// WeChat login reports through the same qqLoginCallBack as the QQ login.
    /// </summary>
    public void Invoke_WXLogin()
    {
        PayThreeNet pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        pay.WXLogin(gameObject.name, "qqLoginCallBack");
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Also reports through qqLoginCallBack; all three login entry points share one result handler.
    /// </summary>
    public void Invoke_YKLogin()
    {
        PayThreeNet pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        pay.YKLogin(gameObject.name, "qqLoginCallBack");
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// A result of exactly "1" counts as success and hides the login object; any other string shows
    /// it again. A null string would throw on Equals. The options panel is then told to refresh.
    /// </summary>
    private void qqLoginCallBack(string _result)
    {
        QQLoginObj.SetActive(!_result.Equals("1"));
        isQQLoginSuccess = _result.Equals("1");
        if (OptionPanelLogic.m_pIns != null)
        {
            OptionPanelLogic.m_pIns.RefreshYSDK();
        }
    }

    /// <summary>
    /// Maps panels that already exist in the scene. For each registered key not yet in panelMap, it
    /// finds "/UI Root/&lt;name&gt;", deactivates it, and records its BaseWin and tweens. A missing
    /// object only logs and the loop continues. A missing BaseWin stops the whole loop, so later
    /// keys stay unmapped and that object stays inactive.
    /// </summary>
    private void initPanelMap()
    {
        foreach (var de in panelNameMap)
        {
            if (panelMap.ContainsKey(de.Key))
            {
                continue;
            }

            var obj = GameObject.Find("/UI Root/" + de.Value);
            if (obj != null)
            {
                obj.SetActive(false);
                var basewin = obj.GetComponent<BaseWin>();
                if (basewin == null)
                {
                    Debug.LogError("没有找到basewin继承者 ： " + obj.gameObject);
                    break;
                }
                panelMap.Add(de.Key, basewin);

                // The tweens are recorded only the first time. TweenScale is searched in children,
                // while TweenPosition must be on the panel's root object.
                if (!panelScaleMap.ContainsKey(de.Key))
                {
                    panelScaleMap.Add(de.Key, basewin.gameObject.GetComponentInChildren<TweenScale>());
                    panelPosMap.Add(de.Key, basewin.gameObject.GetComponent<TweenPosition>());
                }
            }
            else
            {
                MyDebug.LogError("Some Panel Can Not Be Found!!!" + de.Value);
            }
        }
    }

    /// <summary>
    /// Returns null for a panel that has never been registered or mapped.
    /// </summary>
    public BaseWin GetPanel(PANEL_NAME _panel)
    {
        if (panelMap.ContainsKey(_panel))
        {
            return panelMap[_panel];
        }

        return null;
    }

    /// <summary>
    /// Destroys the panel object and drops its name, component and tween entries. The history entry
    /// is removed even when the panel was never registered.
    /// </summary>
    public void UnRegistPanel(PANEL_NAME _panel)
    {
        if (panelNameMap.ContainsKey(_panel))
        {
            panelNameMap.Remove(_panel);
            Destroy(panelMap[_panel].gameObject);
            panelMap[_panel] = null;
            panelMap.Remove(_panel);

            if (panelScaleMap.ContainsKey(_panel))
            {
                panelScaleMap[_panel] = null;
                panelScaleMap.Remove(_panel);

                panelPosMap[_panel] = null;
                panelPosMap.Remove(_panel);
            }
        }

        panelHistoryLst.UnRegistPanel(_panel);
    }

    /// <summary>
    /// Creates a panel on first request. The GetDesc name serves as the Resources path
    /// "Panel/&lt;name&gt;" and as the object name, so it matches the "/UI Root/&lt;name&gt;" path
    /// that initPanelMap searches. The name is recorded before loading, so later calls do nothing
    /// even if the first load failed.
    /// </summary>
    public void RegistPanel(PANEL_NAME _panel)
    {
        if (!panelNameMap.ContainsKey(_panel))
        {
            var name = _panel.GetDesc();
            panelNameMap.Add(_panel, name);

            var p = Resources.Load("Panel/" + name);
            var obj = Instantiate(p) as GameObject;
            p = null;
            if (obj != null)
            {
                // Setting transform.parent keeps the world transform, so local position and scale
                // are reset to put the panel at the root origin at unit scale.
                obj.transform.parent = UIRootTrans;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Renaming drops Unity's "(Clone)" suffix, so lookups by name such as LoadPanel's
                // FindChild find the instance.
                obj.name = name;

                // Without a BaseWin the panel gets no panelMap entry, but its tween entries below
                // are still added.
                var basewin = obj.GetComponent<BaseWin>();
                if (basewin == null)
                {
                    Debug.LogError("Error : 面板 -> " + obj.name + " 没有找到basewin");
                }
                else
                {
                    panelMap.Add(_panel, basewin);
                }

                // TweenScale is searched in children; TweenPosition only on the root object.
                if (!panelScaleMap.ContainsKey(_panel))
                {
                    panelScaleMap.Add(_panel, obj.GetComponentInChildren<TweenScale>());
                    panelPosMap.Add(_panel, obj.GetComponent<TweenPosition>());
                }
            }
        }
    }

    /// <summary>
    /// 加载面板
    /// </summary>
    /// <param name="_panelName">面板名称</param>
    /// <returns>面板对象</returns>
    public GameObject LoadPanel(string _panelName)
    {
        // Returns an existing direct child of UI Root with this name, or else instantiates
        // "Panel/<name>". Panels made here are not added to the panel maps, so bringInPanel never
        // shows or hides them.
        var father = UIRootTrans.FindChild(_panelName);
        if (father != null)
            return father.gameObject;

        var p = Resources.Load("Panel/" + _panelName);
        var obj = Instantiate(p) as GameObject;
        p = null;
        if (obj != null)
        {
            obj.transform.parent = UIRootTrans;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.name = _panelName;
        }

        // An instance named "Pop_Handnew" starts deactivated; other loaded panels keep the active
        // state stored in their prefab.
        if (obj.name.Equals("Pop_Handnew"))
            obj.SetActive(false);

        return obj;
    }

    /// <summary>
    /// 加载亲子抽奖面板
    /// </summary>
    public GameObject GetQZLotteryPanel()
    {
        // Unity's overloaded null check also treats a destroyed object as null, so the panel is
        // loaded again after it is destroyed.
        if (null == qzLotteryPanelObj)
            qzLotteryPanelObj = LoadPanel("QZLotteryPanel");
        return qzLotteryPanelObj;
    }

    /// <summary>
    /// Shows the target panel, hides the others and runs that panel's side effects. It runs before
    /// BringIn updates CurPanelName, so every CurPanelName check inside it refers to the panel
    /// being left.
    /// </summary>
    private void bringInPanel(PANEL_NAME _panelName)
    {
        PopPackageLogic.m_pIns.DisplayVipTip(false);
        // The background shows for every panel except main and the two pause panels; PAN_KITCHEN
        // and PANFOODSHOP get the kitchen image. Pause panels leave the background as it was, and
        // the main panel hides it below.
        if (_panelName != PANEL_NAME.MAIN_PANEL && _panelName != PANEL_NAME.PAUSE_PANEL && _panelName != PANEL_NAME.LEVELPAUSE_PANEL)
        {
            SwitchLeaf(true, _panelName == PANEL_NAME.PAN_KITCHEN || _panelName == PANEL_NAME.PANFOODSHOP);
        }

        if (_panelName == PANEL_NAME.CHARACTER_PANEL)
        {
            Singleton<PowerupLogic>.Instance.GetCouldUpgradeItemNumber();
        }

        // Unmapped panels are loaded on demand, so any PANEL_NAME can be brought in without
        // calling Init first.
        if (!panelMap.ContainsKey(_panelName))
        {
            RegistPanel(_panelName);
        }

        // Walks every mapped panel. The target is activated and plays its position tween forward;
        // every other active panel plays its tween in reverse and is deactivated.
        foreach (var de in panelMap)
        {
            if (de.Key == _panelName)
            {
                de.Value.gameObject.SetActive(true);
                if (panelPosMap[de.Key] != null)
                {
                    panelPosMap[de.Key].PlayForward();
                }

                // Runs for whichever panel is entered from the init panel, not for the init panel
                // itself.
                if (CurPanelName == PANEL_NAME.INIT_PANEL)
                {
                    if (OptionPanelLogic.m_pIns != null)
                    {
                        OptionPanelLogic.m_pIns.SomeInit();
                    }

                    InitPanelLogic.m_pIns.InitRedeemBtn();
                }

                // Both pause panels pause the game when shown.
                if (_panelName == PANEL_NAME.PAUSE_PANEL)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    GameEndOpenUI();
                }
                else if (_panelName == PANEL_NAME.LEVELPAUSE_PANEL)
                {
                    GameUIController.m_pIns.PauseGame(true);
                    GameEndOpenUI();
                }
                else if (_panelName == PANEL_NAME.FINISH_PANEL)
                {
                    CharacterManager.m_pIns.HideAll();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                    // Finish panel reached straight from gameplay: one history entry is removed,
                    // the result effects and sound run, and the game is reset. Reached from any
                    // other panel, only the role and the camera focus are reset.
                    if (CurPanelName == PANEL_NAME.MAIN_PANEL)
                    {
                        panelHistoryLst.ExQueue();
                        FinishPanelLogic.m_pIns.ShareAwardTipsInit();
                        FinishPanelLogic.m_pIns.InitShareState(Singleton<GameRunningInfo>.Instance.EnableShare);
                        FinishPanelLogic.m_pIns.ShowSpecialEffect();
                        HideItemProgress();
                        SoundController.m_pIns.PlaySoundByName("Settlement of accounts");
                        resetGame();
                    }
                    else
                    {
                        RoleControl.m_pIns.Reset();
                        CameraFocus.m_pIns.ResetToInit();
                    }
                    // Counted on every finish and level-finish entry, whatever panel they were
                    // reached from.
                    PopPackageLogic.m_pIns.GameTimes4Summer += 1;
                }
                else if (_panelName == PANEL_NAME.LEVELFINISH_PANEL)
                {
                    HideItemProgress();
                    RoleControl.m_pIns.Reset();
                    CameraFocus.m_pIns.ResetToInit();
                    PopPackageLogic.m_pIns.GameTimes4Summer += 1;
                }
                else if (_panelName == PANEL_NAME.MAIN_PANEL)
                {
                    // Entering gameplay: the background is hidden, item progress gets Show(true),
                    // and StartGameCloseOtherPanel deactivates every other panel, so the loop then
                    // skips them as already inactive.
                    SwitchLeaf(false, false);
                    PauseItemProgress(true);
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    StartGameCloseOtherPanel();
                    CharacterManager.m_pIns.HideAll();
                }
                else if (_panelName == PANEL_NAME.CHARACTER_PANEL)
                {
                    // Auto role fixing applies only outside QinZi and PK modes and only when
                    // coming from init, level choice, rank rule or item begin. The value is the
                    // inverse of Is4EgameDT.
                    if (!Singleton<GameModeControl>.Instance.IsInQinZiMode() && !Singleton<GameModeControl>.Instance.IsInPKMode())
                    {
                        if (CurPanelName == PANEL_NAME.INIT_PANEL
                                || CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL
                                || CurPanelName == PANEL_NAME.CURRANKRULE_PANEL
                                || CurPanelName == PANEL_NAME.ITEMBEGIN_PANEL)
                        {
                            CharacterPanelLogic.m_pIns.NeedAutoFixedRole = !GameRunningData.m_pIns.Is4EgameDT;
                        }
                    }
                    CharacterPanelLogic.m_pIns.Init();
                    CharacterPanelLogic.m_pIns.ShowEffect();
                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelRoleSetCamera();

                    HideItemProgress();
                    BossViewLogic.m_pIns.HideHP();

                    // Arriving from pause, finish, level pause or level choice resets the game;
                    // returning to the character panel from elsewhere does not.
                    if (CurPanelName != _panelName)
                    {
                        if (
                                CurPanelName == PANEL_NAME.PAUSE_PANEL ||
                                CurPanelName == PANEL_NAME.FINISH_PANEL ||
                                CurPanelName == PANEL_NAME.LEVELPAUSE_PANEL ||
                                CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL
                           )
                        {
                            resetGame();
                        }
                    }

                    Singleton<UpgradeTutorial>.Instance.CharacterPanelTutorial();
                    ConditionController.m_pIns.SetRoleLightOnPannelIn(_panelName);
                }
                else if (_panelName == PANEL_NAME.INIT_PANEL)
                {
                    InitPanelLogic.m_pIns.PlayIconAnim();
                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                }
                else if (_panelName == PANEL_NAME.PANFITTINGROOM)
                {
                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelRoleSetCamera();
                }
                else if (_panelName == PANEL_NAME.UPGRADE_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleResetCamera();
                    CameraController.m_pIns.CharacterPanelUpgadeSetCamera();
                }
                else if (_panelName == PANEL_NAME.POWERUPS_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                }
                else if (_panelName == PANEL_NAME.RANK_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                }
                else if (_panelName == PANEL_NAME.PKCONTRASTPANEL)
                {
                    // Handled like a finished game: characters are hidden, one history entry is
                    // removed, PK progress and NPC HP are cleared, and the game is reset.
                    CharacterManager.m_pIns.HideAll();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                    panelHistoryLst.ExQueue();
                    HideItemProgress();
                    PKProgressbar.m_pIns.ResetProgress();
                    NPCViewLogic.m_pIns.HideHP();
                    resetGame();
                    ConditionController.m_pIns.SetRoleLightOnPannelIn(_panelName);
                }
                else if (_panelName == PANEL_NAME.ITEMBEGIN_PANEL)
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();

                    PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.CoinAddition, true);
                }
                else if (_panelName == PANEL_NAME.CURRANKRULE_PANEL)
                {
                    // The rank view is refreshed only when the rule panel is opened from the
                    // character panel.
                    if (CurPanelName == PANEL_NAME.CHARACTER_PANEL)
                    {
                        RankViewManager.m_pIns.RefreshShow();
                    }
                }
                else if (_panelName == PANEL_NAME.CHOICELEVEL_PANEL)
                {
                    // Map auto-positioning is enabled only when the level choice is entered from
                    // the character panel or the level-finish panel.
                    GameRunningData.m_pIns.AutoFixMapPos = CurPanelName == PANEL_NAME.CHARACTER_PANEL || CurPanelName == PANEL_NAME.LEVELFINISH_PANEL;
                    HideItemProgress();
                    LevelChoicePanelLogic.m_pIns.UpdateMapShow();
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                    Singleton<UpgradeTutorial>.Instance.LevelChoiceTutorial();
                }
                else
                {
                    CameraController.m_pIns.MainPanelRoleSetCamera();
                    CameraController.m_pIns.CharacterPanelRoleResetCamera();
                }

                //VIP 提示 个人信息不变
                if (_panelName == PANEL_NAME.DAILYLOG_PANEL)
                {
                    PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.DailyAward, true);
                }
                else if (_panelName == PANEL_NAME.PKENTERANCEPANEL)
                {
                    PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.PkFree, true);
                }
            }
            else
            {
                // Inactive panels are skipped so their tweens are not replayed.
                if (!de.Value.gameObject.activeSelf)
                {
                    continue;
                }
                // Going from gameplay to the pause panel keeps the main panel visible under the
                // pause overlay.
                if (CurPanelName == PANEL_NAME.MAIN_PANEL
                        && _panelName == PANEL_NAME.PAUSE_PANEL)
                {
                    continue;
                }
                if (panelPosMap[de.Key] != null)
                {
                    panelPosMap[de.Key].PlayReverse();
                }
                de.Value.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the running game through GameUIController and switches music to track index 6.
    /// </summary>
    private void resetGame()
    {
        GameUIController.m_pIns.ResetGame();
        MusicController.m_pIns.PlayMusicByIndex(6);
    }

    /// <summary>
    /// Records the panel in the history and shows it. BringIn shows without recording, and
    /// PushPanel records without showing.
    /// </summary>
    public void BringPanelIn(PANEL_NAME _panelName)
    {
        panelHistoryLst.EnQueue(_panelName);
        BringIn(_panelName);
    }

    /// <summary>
    /// Records a panel as a back-navigation target without showing it. Pushing LOTTERY_PANEL also
    /// sets inLottorPanel and hides the VIP tip.
    /// </summary>
    public void PushPanel(PANEL_NAME _panelName)
    {
        if (_panelName == PANEL_NAME.LOTTERY_PANEL)
        {
            inLottorPanel = true;
            PopPackageLogic.m_pIns.DisplayVipTip(false);
        }
        panelHistoryLst.EnQueue(_panelName);
    }

    /// <summary>
    /// Removes one history entry without changing the visible panel, as ExitLastPanelName also
    /// does.
    /// </summary>
    public void ExPanel()
    {
        panelHistoryLst.ExQueue();
    }

    /// <summary>
    /// Back navigation. Each branch cleans up for the current panel and may adjust the history;
    /// branches that return stop there, and the rest fall through to the shared pop at the end,
    /// which brings in the earlier panel. In gameplay, the back key opens a pause screen instead.
    /// </summary>
    public void BringLastPanelIn()
    {
        if (CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            // Pausing is blocked before the game has truly started, during the boss animation, in
            // the lottery, in a tutorial, or while the level boss bans pausing.
            if (!CameraFocus.GameStartTruly || CameraFocus.BossAnimStart ||
                inLottorPanel || Singleton<TutorialControl>.Instance.IsTutorialEnable || LevelBossManager.Instance.BanGamePause)
            {
                return;
            }

            // PK and level modes reset the role's slide; otherwise the current boss logic, if any,
            // gets its time scale restored.
            if (Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                RoleControl.m_pIns.ResetSlip();
            }
            else
                if (Singleton<GameModeControl>.Instance.IsInLevelMode())
                {
                    RoleControl.m_pIns.ResetSlip();
                }
                else if (BossLogicManager.m_pIns.CurBossLogic != null)
                {
                    BossLogicManager.m_pIns.CurBossLogic.ResetTimeScale();
                }

            if (Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                // RegistPanel does nothing once the panel exists. The pause panel is activated
                // directly rather than through BringIn, and the method still falls through to the
                // shared history pop below.
                RegistPanel(PANEL_NAME.LEVELPAUSE_PANEL);
                var pauseP =
                    ExMethod.GetValueByKey(panelMap, PANEL_NAME.LEVELPAUSE_PANEL);
                pauseP.gameObject.SetActive(true);

                LevelPausePanelLogic.m_pIns.InitShow();
                GameUIController.m_pIns.PauseGame(true);
            }
            else
            {
                RegistPanel(PANEL_NAME.PAUSE_PANEL);
                var pauseP =
                    ExMethod.GetValueByKey(panelMap, PANEL_NAME.PAUSE_PANEL);
                pauseP.gameObject.SetActive(true);
            }

            PauseItemProgress(false);

            // The Baidu channel also shows its pause ad.
            if (Singleton<ProjectDataManager>.Instance.IsBaiduChannel)
            {
                var baiduADHandle = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
                baiduADHandle.ShowBaiduPause();
            }

            // The pause interstitial is shown only outside tutorials, on ad channels, and not in
            // QinZi mode.
            if (!Singleton<TutorialControl>.Instance.IsTutorialEnable
                && Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel && !Singleton<GameModeControl>.Instance.IsInQinZiMode())
            {
                Singleton<ADStrategy>.Instance.Invoke_ShowChapingPuaseByTimes();
            }
        }
        else if (CurPanelName == PANEL_NAME.INIT_PANEL)
        {
            // Back on the init panel only asks whether to exit the game; the history is untouched.
            InitPanelLogic.m_pIns.Invoke_ShowExitGameTip();
            return;
        }
        else if (CurPanelName == PANEL_NAME.PAUSE_PANEL)
        {
            // Leaving a PK game from pause first shows an exit confirmation once. In QinZi mode,
            // the first back press exits the QinZi game instead.
            if (Singleton<GameModeControl>.Instance.IsInPKMode() && !GameRunningData.m_pIns.HaveShowExitInGame)
            {
                PKEntrancePanelLogic.m_pIns.ShowExitInGamePop();
                return;
            }
            else if (Singleton<GameModeControl>.Instance.IsInQinZiMode() && !QinZiPanelLogic.m_pIns.QinZiExitFromGame)
            {
                QinZiPanelLogic.m_pIns.ExitInPlayQinZiGame();
                SoundController.m_pIns.PlaySoundByName("Button");
                return;
            }
            else if (QinZiPanelLogic.m_pIns.QinZiExitFromGame)
            {
                // After a QinZi exit, two history entries are dropped, or three when
                // CurrentGameNum is 2, and the flag is cleared.
                panelHistoryLst.ExQueue();
                panelHistoryLst.ExQueue();
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    panelHistoryLst.ExQueue();
                }
                QinZiPanelLogic.m_pIns.QinZiExitFromGame = false;
                resetGame();
            }

            // Shared end-of-game cleanup before leaving the pause panel.
            GameRunningData.m_pIns.m_BIsAnswerRound = false;
            MBSystem.m_pIns.Reset();
            HideItemProgress();
            BossViewLogic.m_pIns.HideHP();
            CameraController.m_pIns.MainPanelRoleResetCamera();
            GameEndOpenUI();
            GameUIController.m_pIns.EndGame();

            // PK mode ends here: one more entry is popped and the give-up flow takes over,
            // skipping the shared pop below.
            if (Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                CameraController.m_pIns.CharacterPanelRoleResetCamera();
                PKProgressbar.m_pIns.ResetProgress();
                resetGame();
                panelHistoryLst.ExQueue();
                PKEntrancePanelLogic.m_pIns.Invoke_ArchivePopGiveUp();
                return;
            }
        }
        else if (CurPanelName == PANEL_NAME.LEVELPAUSE_PANEL)
        {
            // Leaving the level pause ends and resets the game, then falls through to the shared
            // pop.
            GameRunningData.m_pIns.m_BIsAnswerRound = false;
            MBSystem.m_pIns.Reset();
            HideItemProgress();
            BossViewLogic.m_pIns.HideHP();
            CameraController.m_pIns.MainPanelRoleResetCamera();
            GameEndOpenUI();
            GameUIController.m_pIns.EndGame();
            resetGame();
        }
        else if (CurPanelName == PANEL_NAME.FINISH_PANEL)
        {
            // In QinZi mode, back on the finish panel exits the QinZi game and skips navigation.
            if (Singleton<GameModeControl>.Instance.IsInQinZiMode())
            {
                QinZiPanelLogic.m_pIns.ExitInPlayQinZiGame();
                return;
            }
            else if (QinZiPanelLogic.m_pIns.QinZiExitFromGame)
            {
                // Same history trimming as the pause branch: two entries, or three when
                // CurrentGameNum is 2; the game is not reset here.
                panelHistoryLst.ExQueue();
                panelHistoryLst.ExQueue();
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    panelHistoryLst.ExQueue();
                }
                QinZiPanelLogic.m_pIns.QinZiExitFromGame = false;
            }
        }
        else if (CurPanelName == PANEL_NAME.UPGRADE_PANEL)
        {
            // Restores the character model and removes the level-up effect before leaving the
            // upgrade panel.
            CharacterManager.m_pIns.ResetModel();
            UpgradePanelLogic.m_pIns.DestroyLevelUpEff();
        }

        else if (CurPanelName == PANEL_NAME.QINZI_PANEL)
        {
            // Drops three history entries, or four unless CurrentGameNum is 1. When LevelSeeQinZi
            // is set, CHARACTER_PANEL and then CHOICELEVEL_PANEL are pushed, so the shared pop
            // below returns toward the level choice.
            panelHistoryLst.ExQueue();
            panelHistoryLst.ExQueue();
            panelHistoryLst.ExQueue();
            if (QinZiLogic.m_pIns.CurrentGameNum == 1)
            {

            }
            else
            {
                panelHistoryLst.ExQueue();
                if (QinZiPanelLogic.m_pIns.LevelSeeQinZi)
                {
                    PushPanel(PANEL_NAME.CHARACTER_PANEL);
                    PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
                    QinZiPanelLogic.m_pIns.LevelSeeQinZi = false;
                }
                QinZiPanelLogic.m_pIns.ExitQinZiReset();
            }
        }
        else if (CurPanelName == PANEL_NAME.QINZIRESULT_PANEL)
        {
            QinZiPanelLogic.m_pIns.ExitQinZiReset();

        }
        else if (CurPanelName == PANEL_NAME.PKTREEVIEWPANEL)
        {
            // The first back press shows the exit confirmation; later presses drop two entries and
            // navigate.
            if (!GameRunningData.m_pIns.HaveShowExit)
            {
                PKEntrancePanelLogic.m_pIns.ShowExitPKPop();
                return;
            }
            panelHistoryLst.ExQueue();
            panelHistoryLst.ExQueue();
        }
        else if (CurPanelName == PANEL_NAME.PKLOSEORGIVEUPPANEL)
        {
            // BringIn here changes CurPanelName to PKENTERANCEPANEL before the shared pop, so the
            // comparison below checks against the entrance panel, not the lose panel.
            PKLoseOrGiveUpPanelLogic.m_pIns.AcceptAward();
            PKEntrancePanelLogic.m_pIns.Init();
            BringIn(PANEL_NAME.PKENTERANCEPANEL);
            // 增加返回队列的buffer
            PushPanel(PANEL_NAME.INIT_PANEL);
        }
        else if (CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            // Resets PK state and rebuilds the history so that it holds only INIT_PANEL before the
            // shared pop.
            PKEntrancePanelLogic.m_pIns.PKReset();
            PKLogic.m_pIns.NPCReset(false);
            panelHistoryLst.Clear();
            PushPanel(PANEL_NAME.INIT_PANEL);
        }

        else if (CurPanelName == PANEL_NAME.RANKDETAIL_PANEL || CurPanelName == PANEL_NAME.FUNNYRANKDETAIL_PANEL)
        {
            // Restores the character model changed by the rank detail views.
            CharacterManager.m_pIns.ResetModel();
        }
        else if (CurPanelName == PANEL_NAME.CURFUNNYRANKRULE_PANEL
                || CurPanelName == PANEL_NAME.RANKLST_PANEL)
        {
            // The history is rebuilt with only INIT_PANEL, so back leads to the init screen.
            panelHistoryLst.Clear();
            PushPanel(PANEL_NAME.INIT_PANEL);
        }

        // Pops one entry. If it equals the panel currently shown, it pops again, so back never
        // re-shows the same panel. Example: on CHARACTER_PANEL, a first pop returning
        // CHARACTER_PANEL is discarded and the next entry is brought in.
        var lastPanelName = panelHistoryLst.ExQueue();
        lastPanelName = lastPanelName == curPanelName ? panelHistoryLst.ExQueue() : lastPanelName;
        BringIn(lastPanelName);
        SoundController.m_pIns.PlaySoundByName("Button");

        // CurPanelName is now the panel just brought in, so this refreshes the mail list when back
        // lands on the mail panel.
        if (CurPanelName == PANEL_NAME.MAIL_PANEL)
        {
            MailViewManager.m_pIns.RefreshShow();
        }
    }

    private void checkLastPanel()
    {
        if (CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {

        }
    }

    /// <summary>
    /// Reads the history's GetLastPanel without changing the history.
    /// </summary>
    public PANEL_NAME LastPanelName
    {
        get
        {
            return panelHistoryLst.GetLastPanel();
        }
    }

    public void ExitLastPanelName()
    {
        panelHistoryLst.ExQueue();
    }

    /// <summary>
    /// The order matters: bringInPanel reads CurPanelName as the previous panel, so the assignment
    /// must come after it.
    /// </summary>
    public void BringIn(PANEL_NAME _panelName)
    {
        bringInPanel(_panelName);
        CurPanelName = _panelName;
    }

    /// <summary>
    /// Makes INIT_PANEL the first history entry and shows it.
    /// </summary>
    private void initPanel()
    {
        BringPanelIn(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// Hiding only deactivates the sprite. Showing first fits it with UIBackgroundFit and then
    /// loads the kitchen or character background from its atlas.
    /// </summary>
    public void SwitchLeaf(bool _showState, bool _iskitchen = false)
    {
        leafObj.gameObject.SetActive(_showState);

        if (_showState)
        {
            UIBackgroundFit.AdaptiveLastBG(leafObj);
            if (_iskitchen)
            {
                leafObj.SetSpriteDynamic(ATLAS_TYPE.BGKITCHEN_ATLAS, "Kitchen_Bg", false);
            }
            else
            {
                leafObj.SetSpriteDynamic(ATLAS_TYPE.BGMAIN_ATLAS, "Character_Bg", false);
            }
        }
    }

    /// <summary>
    /// Deactivates every mapped panel except the main one directly, without reverse tweens.
    /// </summary>
    public void StartGameCloseOtherPanel()
    {
        foreach (var de in panelMap)
        {
            if (de.Key != PANEL_NAME.MAIN_PANEL)
            {
                de.Value.gameObject.SetActive(false);
            }
        }
        GameStartCloseUI();
    }

    public void EndGameOpenPanel()
    {

    }

    public void SetBackGround(bool _show)
    {

    }

    //游戏开始关闭其余UI
    public void GameStartCloseUI()
    {

    }

    //游戏结束-打开UI
    public void GameEndOpenUI()
    {

    }

    /// <summary>
    /// Every assignment notifies listeners. The camera mask always includes layer 13 and adds layer
    /// 14 only on the main panel: 1&lt;&lt;13 is 8192 and 1&lt;&lt;14 is 16384, so the mask is
    /// 24576 on MAIN_PANEL and 8192 otherwise.
    /// </summary>
    public PANEL_NAME CurPanelName
    {
        get
        {
            return curPanelName;
        }
        private set
        {
            curPanelName = value;
            popPackageCamera.cullingMask = (1 << 13) + (curPanelName == PANEL_NAME.MAIN_PANEL ? 1 << 14 : 0);
            if (OnPanelChangeEvent != null)
            {
                OnPanelChangeEvent(curPanelName);
            }
        }
    }

    /// <summary>
    /// Returns the history's own text form.
    /// </summary>
    public override string ToString()
    {
        return panelHistoryLst.ToString();
    }

    // Use this for initialization
    void Start()
    {
        // The background starts hidden until a panel that shows it is brought in.
        SwitchLeaf(false);
    }

    /// <summary>
    /// Must be called from outside; neither Awake nor Start calls it. It maps the scene panels
    /// before showing the init panel, so the init panel is found instead of being reloaded.
    /// </summary>
    public void Init()
    {
        initPanelMap();
        initPanel();
    }

    // Update is called once per frame
    void Update()
    {
        // Each guard below either ignores Escape or consumes it with a local action, and the first
        // match wins, so their order decides which popup closes first. Only a press that passes
        // every guard reaches BringLastPanelIn.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameRunningData.m_pIns.ShowArchiveTip)
            {
                return;
            }

            if (GameRunningData.m_pIns.HaveShowExitInGame)
            {
                return;
            }

            if (GameRunningData.m_pIns.HaveShowExit)
            {
                return;
            }

            if (GameRunningData.m_pIns.StartCookCanFailTutorial)
            {
                return;
            }

            if (GameRunningData.m_pIns.ShouldTutorialCookChefHasBuff)
            {
                return;
            }

            if (!NGUIButton.CanClick)
            {
                return;
            }

            if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
                return;
            }

            if (PopPackageLogic.m_pIns.IsCommonPopupShow())
            {
                return;
            }
            // While the exit prompt is open, Escape answers it with "no".
            if (InitPanelLogic.m_pIns.IsGameExitTipShow())
            {
                InitPanelLogic.m_pIns.Invoke_ExitGameTipNo();
                return;
            }

            if (CurPanelName == PANEL_NAME.PANCOOKFINISHED)
            {
                return;
            }

            // Any open pop-package popup is closed and the key is consumed.
            if (checkPopTip())
            {
                return;
            }

            if (UnLockCharacterWin.m_pInstance.gameObject.activeSelf)
            {
                UnLockCharacterWin.m_pInstance.gameObject.SetActive(false);
                return;
            }

            //游戏暂停界面
            if (CurPanelName == PANEL_NAME.MAIN_PANEL && GameUIController.m_pIns.m_PauseGame)
            {
                return;
            }

            // The cache animation is hidden and caching is cleared without returning, so handling
            // goes on to the checks below.
            if (PopPackageLogic.m_pIns.IsCacheAnimShow)
            {
                PopPackageLogic.m_pIns.ShowRequestCacheAnim(false);
            }
            if (PopPackageLogic.m_pIns.IsCaching)
            {
                PopPackageLogic.m_pIns.IsCaching = false;
            }
            if (Singleton<QuestionLogic>.Instance.BoxAnimPlaying)
            {
                return;
            }

            if (PreWarAnswerPanelLogic.m_pInstance.PreWarAnsPanel.activeSelf)
            {
                PreWarAnswerPanelLogic.m_pInstance.AnswerQuit();
                return;
            }

            if (PayManager.m_pIns.purchaseSuccess)
            {
                return;
            }
            // On the pause panels Escape resumes the game rather than navigating back.
            if (CurPanelName == PANEL_NAME.PAUSE_PANEL)
            {
                PausePanelLogic.m_pIns.Invoke_BackToGame();
                return;
            }
            if (CurPanelName == PANEL_NAME.LEVELPAUSE_PANEL)
            {
                LevelPausePanelLogic.m_pIns.Invoke_BackToGame();
                return;
            }
            else if (CurPanelName == PANEL_NAME.QINZIRESULT_PANEL)
            {
                return;
            }
            else if (CurPanelName == PANEL_NAME.QINZI_PANEL)
            {
                QinZiPanelLogic.m_pIns.Invoke_QinZiReturnBtn();
                return;
            }
            else if (CurPanelName == PANEL_NAME.RANK_PANEL)
            {
                // The rank panel resets its model and then still navigates back.
                RankPanelLogic.m_pIns.ResetModelAbout();
            }
            else if (CurPanelName == PANEL_NAME.PKCONTRASTPANEL)
            {
                return;
            }

            else if (CurPanelName == PANEL_NAME.PKTREEVIEWPANEL)
            {
                if (!GameRunningData.m_pIns.HaveShowExit)
                {
                    PKEntrancePanelLogic.m_pIns.ShowExitPKPop();
                    return;
                }
                return;
            }
            else if (CurPanelName == PANEL_NAME.LOTTERY_PANEL)
            {
                return;
            }

            // During an answer state the question is answered "yes" and handling continues.
            if (QuestionPanelLogic.m_pIns != null && QuestionPanelLogic.m_pIns.CurQuestionState == QuestionState.ANSWER)
            {
                QuestionPanelLogic.m_pIns.Invoke_ReturnYesForUILogic();
            }
            //主界面退出商店
            if (MainPanelLogic.m_pIns.buyItem)
            {
                MainPanelLogic.m_pIns.Invoke_ReturnFromShop();
                return;
            }
            if (PopPackageLogic.m_pIns.HideHighScoreShareTip())
            {
                return;
            }
            // 土豪装备
            if (PopPackageLogic.m_pIns.IsShowPKIF)
            {
                PopPackageLogic.m_pIns.ClosePlayboy();
                return;
            }
            // Checked again, so popups opened by the calls above are closed before navigating.
            if (checkPopTip())
            {
                return;
            }
            //游戏复活--关闭
            if (GameUIController.m_pIns.haveShowResurrect)
            {
                MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
                return;
            }
            if (PKLotteryPanel.m_pIns != null
                && !PKLotteryPanel.m_pIns.CanClick)
            {
                return;
            }
            // In rank mode the finish panel ignores Escape.
            if (Singleton<GameModeControl>.Instance.IsInRankMode())
            {
                if (CurPanelName == PANEL_NAME.FINISH_PANEL)
                    return;
            }

            if (GameUIController.m_pIns.OpenNewVersionTip)
            {
                return;
            }

            // In level mode, once the win state has left INIT, Escape is ignored during gameplay.
            if (Singleton<GameModeControl>.Instance.IsInLevelMode()
                && CurPanelName == PANEL_NAME.MAIN_PANEL && Singleton<LevelFinishLogic>.Instance.RoleWinFlag != LEVEL_FINISH_STATE.INIT)
            {
                return;
            }

            BringLastPanelIn();
        }
    }

    /// <summary>
    /// Returns true and closes popups when at least one entry of AllPackageParObjLst is active. It
    /// then deactivates every non-null entry, not only the active ones, and clears BuyQuesChance
    /// and buyRoleIAP. An empty list, or one with only null or inactive entries, returns false and
    /// changes nothing.
    /// </summary>
    protected bool checkPopTip()
    {
        bool _isShow = false;
        for (int i = 0; i < PopPackageLogic.m_pIns.AllPackageParObjLst.Count; i++)
        {
            GameObject item = PopPackageLogic.m_pIns.AllPackageParObjLst[i];
            if (item != null && item.activeSelf)
            {
                _isShow = true;
                if (QuestionPanelLogic.m_pIns != null)
                    QuestionPanelLogic.m_pIns.BuyQuesChance = false;
                break;
            }
        }
        if (_isShow)
        {
            _isShow = false;
            for (int i = 0; i < PopPackageLogic.m_pIns.AllPackageParObjLst.Count; i++)
            {
                if (PopPackageLogic.m_pIns.AllPackageParObjLst[i] != null)
                {
                    PopPackageLogic.m_pIns.AllPackageParObjLst[i].SetActive(false);
                }
            }
            UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
            return true;
        }

        return false;

    }

    /// <summary>
    /// Shows the rank list without recording it, then pushes INIT_PANEL so back returns to the init
    /// screen.
    /// </summary>
    public void Invoke_BringInRankLstPanel()
    {
        BringIn(PANEL_NAME.RANKLST_PANEL);
        PushPanel(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// Calls Reset on ProgressManager when it exists; otherwise does nothing.
    /// </summary>
    public void HideItemProgress()
    {
        if (ProgressManager.m_pIns != null)
        {
            ProgressManager.m_pIns.Reset();
        }
    }

    /// <summary>
    /// Forwards the flag to ProgressManager.Show. Entering gameplay passes true, and opening a
    /// pause screen passes false.
    /// </summary>
    public void PauseItemProgress(bool _show)
    {
        if (ProgressManager.m_pIns != null)
        {
            ProgressManager.m_pIns.Show(_show);
        }
    }

    /// <summary>
    /// Empties the history through PopAll; the visible panel does not change.
    /// </summary>
    public void ResetPanelHistory()
    {
        panelHistoryLst.PopAll();
    }
}
