/*
 * Drives the options panel. Three toggles flip the music, sound and tutorial flags in
 * GameConfigInfo. BindGameConfigSetting applies those flags to audio volume, the tutorial switch
 * and the on-indicators, both when binding and through the config's change callbacks. The about
 * page picks a normal or Egame layout and a version string from the pay channel. On enable the
 * panel refreshes account info, the redeem button and, on the Tencent channel, the login label
 * from the Android side; the platform code stored in tPlatform gates logout.
 */
using UnityEngine;
using System;


public class OptionPanelLogic : BaseWin
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public GameObject SystemSettings_Obj;

    /// <summary>
    /// 关于
    /// </summary>
    public GameObject About_Obj;

    /// <summary>
    /// 关于Egame
    /// </summary>
    public GameObject AboutEgame_Obj;

    /// <summary>
    /// 普通渠道下关于界面的版本
    /// </summary>
    public UILabel nomalAboutVer_Lal;
    /// <summary>
    /// Egame环境下关于界面的版本
    /// </summary>
    public UILabel EGameAboutVer_Lal;

    [SerializeField]
    private UISprite BG;

    [SerializeField]
    private GameObject RestoreBtn;

    /// <summary>
    /// 音乐开启
    /// </summary>
    public GameObject MusicOn;

    /// <summary>
    /// 音效开启
    /// </summary>
    public GameObject SoundOn;

    public GameObject TutorialOn;

    public UILabel text_Sound;

    public UILabel text_Music;

    public UILabel text_Tutorial;

    /// <summary>
    /// 账户信息
    /// </summary>
    public GameObject UserInfoObj;

    /// <summary>
    /// 用户信息描述
    /// </summary>
    public Transform DescObj;

    /// <summary>
    /// 用户名
    /// </summary>
    public UILabel UserName;

    /// <summary>
    /// 用户ID
    /// </summary>
    public UILabel UserID;

    public UILabel LoginCHLab;
    public UILabel LoginPlatformLab;

    public GameObject YSDKStateBtn;

    [SerializeField]
    private GameObject redeemBtn;

    /// <summary>
    /// 判断是否正在恢复
    /// </summary>
    private bool mIsRestoring = false;


    private RestoreTip _restoreTipObj = null;
    private RestoringTip _restoringTipObj = null;

    private UnityEngine.Color activeColor = new Color(184.0f / 255.0f, 120.0f / 255.0f, 89.0f / 255.0f);
    private UnityEngine.Color disActiveColor = new Color(184.0f / 255.0f, 120.0f / 255.0f, 89.0f / 255.0f);

    [SerializeField]
    private UILabel btnTxt;

    void Awake()
    {
        // Sets the static instance that other code uses. The labels get their starting colours and
        // the restore button starts hidden.
        m_pIns = this;

        text_Sound.color = activeColor;
        text_Music.color = activeColor;
        text_Tutorial.color = disActiveColor;

        RestoreBtn.SetActive(false);
    }

    /// <summary>
    /// Returns to the settings page with both about pages hidden; Invoke_CloseAout also uses it.
    /// </summary>
    public void SomeInit()
    {
        SystemSettings_Obj.SetActive(true);
        About_Obj.SetActive(false);
        AboutEgame_Obj.SetActive(false);
    }

    public void Invoke_About()
    {
        //关于+Egame
        SystemSettings_Obj.SetActive(false);
        // Fallback version text; only the three-net pay channel replaces it with the version name
        // from its pay info.
        string tStrVersion = "V1.7";
        if(Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_THREENET)
        {
            PayThreeNet tInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
            tStrVersion = "V" + tInfo.GetVersionNameForSetting();
            // Within three-net, the WoStore channel uses the normal about page, DX mobiles or the
            // Egame channel use the Egame page, and every other case uses the normal page.
            if (Singleton<ProjectDataManager>.Instance.IsWoStoreChannel)
            {
                About_Obj.SetActive(true);
                nomalAboutVer_Lal.SetText(tStrVersion);
            }
            else if(Singleton<ProjectDataManager>.Instance.MobileType == MOBILE_TYPE.DX || Singleton<ProjectDataManager>.Instance.IsEgameChannel)
            {
                AboutEgame_Obj.SetActive(true);
                EGameAboutVer_Lal.SetText(tStrVersion);
            }
            else
            {
                About_Obj.SetActive(true);
                nomalAboutVer_Lal.SetText(tStrVersion);
            }
        }
        else
        {
            //普通渠道
            About_Obj.SetActive(true);
            nomalAboutVer_Lal.SetText(tStrVersion);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 关闭关于界面
    /// </summary>
    public void Invoke_CloseAout()
    {
        SomeInit();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_SetColorFalse()
    {
        text_Sound.color = disActiveColor;
        text_Music.color = disActiveColor;
        text_Tutorial.color = disActiveColor;
    }

    /// <summary>
    /// 切换游戏音乐模式
    /// </summary>
    public void Invoke_EnableMusic()
    {
        // Flips the stored music flag from its current value, e.g. on becomes off, and recolours
        // the label to match.
        if (GameRunningData.m_pIns.GameConfigInfo.MusicState)
        {
            text_Music.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(false);
        }
        else
        {
            text_Music.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 切换游戏声音模式
    /// </summary>
    public void Invoke_EnableSound()
    {
        // Same flip for the sound flag.
        if (GameRunningData.m_pIns.GameConfigInfo.SoundState)
        {
            text_Sound.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(false);
        }
        else
        {
            text_Sound.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Same flip for the tutorial flag. The redeem button, which depends on this flag, only
    /// refreshes when the panel is enabled.
    /// </summary>
    public void Invoke_EnableTutorial()
    {
        if (GameRunningData.m_pIns.GameConfigInfo.TutorialState)
        {
            text_Tutorial.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        }
        else
        {
            text_Tutorial.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 更新用户信息
    /// </summary>
    private void updateUserInfo()
    {
        // The account row appears only for a registered user, showing UID and name; otherwise it
        // is hidden.
        if(UserAccount.Instance.IsRegisted)
        {
            UserInfoObj.SetActive(true);
            UserID.SetText(UserAccount.Instance.UID);
            UserName.SetText(UserAccount.Instance.UName);
        }
        else
        {
            UserInfoObj.SetActive(false);
        }
    }

    void OnEnable()
    {
        updateUserInfo();
        initRedeemBtn();
        // The YSDK refresh and its button only apply on the Tencent channel.
        if (UILogic.m_pIns.isTencentChannel)
        {
            RefreshYSDK();
        }
        YSDKStateBtn.SetActive(UILogic.m_pIns.isTencentChannel);
    }

    void OnDisable()
    {

    }

    /// <summary>
    /// Platform code last read by RefreshYSDK. It starts at -1, so logout does nothing until a
    /// refresh has seen a login.
    /// </summary>
    int tPlatform = -1;

    public void Invoke_LoginOut()
    {
        //退出登录
        SoundController.m_pIns.PlaySoundByName("Button");
        // Needs both a stored platform code and an Android content object before calling the
        // native logout.
        if (tPlatform != -1 && Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
        {
            Debug.LogError("Invoke_LoginOut!!");
            Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("letUserLogout");
        }
    }

    /// <summary>
    /// Asks the Android side for the login platform code. Returns -1 when there is no content
    /// object or the call throws.
    /// </summary>
    public int GetLoginState()
    {
        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                Debug.LogError("GetLoginState!!");
                return Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call<int>("GetLoginPlatform");
            }
        }
        catch (Exception e)
        {

        }
        return -1;
    }

    public void RefreshYSDK()
    {
        tPlatform = GetLoginState();
        Debug.LogError("----------------tPlatform：" + tPlatform);
        string log = string.Empty;
        // Maps codes to labels: 1 is QQ, 2 is WeChat and 7 is guest. -1 and any other code give
        // the not-logged-in text.
        switch (tPlatform)
        {
            case -1:
                log = "未登录";
                break;

            case 1:
                log = "QQ登录中";
                break;

            case 2:
                log = "微信登录中";
                break;

            case 7:
                log = "游客登录中";
                break;

            default:
                log = "未登录";
                break;
        }

        // Only -1 hides the platform label. Any other code shows it and turns the button text to
        // logout, e.g. code 3 shows the not-logged-in text next to a logout button.
        if (tPlatform == -1)
        {
            LoginPlatformLab.gameObject.SetActive(false);
            LoginCHLab.SetText("未登录");
        }
        else
        {
            LoginPlatformLab.gameObject.SetActive(true);
            LoginPlatformLab.SetText(log);
            LoginCHLab.SetText("退出登录");
        }
    }

    public void BindGameConfigSetting(SimpleGameConfigBase _gameConfigInfo)
    {
        // Applies the current flags right away, so the panel and audio match the config before any
        // change event.
        setMusicState(_gameConfigInfo.MusicState);
        setSoundState(_gameConfigInfo.SoundState);
        setTutorialState(_gameConfigInfo.TutorialState);

        // Assigns the handlers rather than adding them, so binding again replaces the previous
        // callbacks.
        _gameConfigInfo.OnMusicStateChange = _musicState =>
        {
            setMusicState(_musicState);
        };
        _gameConfigInfo.OnSoundStateChange = _soundState =>
        {
            setSoundState(_soundState);
        };
        _gameConfigInfo.OnTutorialStateChange = _tutorialState =>
        {
            setTutorialState(_tutorialState);
        };
    }

    void setMusicState(bool _musicState)
    {
        // Music on sets volume 0.35 and off sets 0; sound below uses 1 or 0.
        AudioManager.m_pIns.UpdateMusicVolume(_musicState ? 0.35f : 0f);
        MusicOn.SetActive(_musicState);
    }
    void setSoundState(bool _soundState)
    {
        AudioManager.m_pIns.UpdateSoundVolume(_soundState ? 1f : 0f);
        SoundOn.SetActive(_soundState);
    }
    void setTutorialState(bool _tutorialState)
    {
        // Writes the flag straight into TutorialControl, which initRedeemBtn also reads.
        Singleton<TutorialControl>.Instance.IsTutorialEnable = _tutorialState;
        TutorialOn.SetActive(_tutorialState);
    }

    public void Invoke_BringInLastPanel()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_OpenRedeemPanel()
    {
        PopPackageLogic.m_pIns.Invoke_OpenRedeemPanel();
    }

    private void initRedeemBtn()
    {
        // The redeem button is shown only while the tutorial is disabled.
        redeemBtn.SetActive(!Singleton<TutorialControl>.Instance.IsTutorialEnable);
    }
    #region 兑换码业务

    private RestoreTip restoreTipObj
    {
        get
        {
            // Created through RegistTip on first access and cached afterwards; the restoring tip
            // below works the same way.
            if (null == _restoreTipObj)
            {
                _restoreTipObj = PopPackageLogic.m_pIns.RegistTip<RestoreTip>("RestoreTip");
            }
            return _restoreTipObj;
        }
    }

    private RestoringTip restoringTipObj
    {
        get
        {
            if (null == _restoringTipObj)
            {
                _restoringTipObj = PopPackageLogic.m_pIns.RegistTip<RestoringTip>("RestoringTip");
            }
            return _restoringTipObj;
        }
    }

    public void Inovke_RestoreBtn()
    {
    }

    public void OnRestoreFinished(bool _success)
    {
        // Hides the in-progress tip and clears the restoring flag, then shows the result tip with
        // the success value as its second argument.
        restoringTipObj.Show(false);
        mIsRestoring = false;
        if (_success)
        {
            restoreTipObj.Show(true, true);
        }
        else
        {
            restoreTipObj.Show(true, false);
        }
    }

    #endregion

    public static OptionPanelLogic m_pIns = null;

    public void Invoke_SwitchAllLevel()
    {
        // Toggles the global all-levels flag. The button text names the action the next press will
        // take.
        GameUIController.m_pIns.OpenAllLevel = !GameUIController.m_pIns.OpenAllLevel;
        btnTxt.SetText(GameUIController.m_pIns.OpenAllLevel ? "CloseAllLevel" : "OpenAllLevel");
    }

}
