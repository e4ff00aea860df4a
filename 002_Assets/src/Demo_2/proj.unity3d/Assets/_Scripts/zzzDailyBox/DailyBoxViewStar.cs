using UnityEngine;
public class DailyBoxViewStar : DailyBoxView
{
    //收集的星星宝箱总数量
    [SerializeField]
    UILabel starCollectNumber;

    DailyBoxStar curStarDailyBox;

    protected override void init()
    {
        base.init ();
        curStarDailyBox = (DailyBoxStar)curDailyBox;
    }

    protected override void onStateChangeEventHandler(DAILY_BOX_STATE _boxState)
    {
        bool _starState = Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.StarState;
        switch (_boxState) 
        {
        case DAILY_BOX_STATE.COLLECT_ACCEPT1:
            timingObj.SetActive(false);
            collectAcceptObj1.SetActive(!_starState);
            collectAcceptObj2.SetActive(_starState);
            break;
        case DAILY_BOX_STATE.COLLECT_ACCEPT2:
            timingObj.SetActive(false);
            collectAcceptObj1.SetActive(!_starState);
            collectAcceptObj2.SetActive(_starState);
            break;
        case DAILY_BOX_STATE.TIMING:
            collectAcceptObj1.SetActive(false);
            collectAcceptObj2.SetActive(false);
            timingObj.SetActive(true);
            break;
        }
    }

    public override void Invoke_ClickBox ()
    {
#if !UNITY_DEBUG
        if (LevelChoicePanelLogic.m_pIns != null && !LevelChoicePanelLogic.m_pIns.CounldForceLeavePanel())
        {
            return;
        }
#endif
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }

        if (Singleton<ServerTimeManager>.Instance.TickEnable == false)
        {
            return;
        }

        if (curStarDailyBox.CurBoxState == DAILY_BOX_STATE.TIMING)
        {
			SoundController.m_pIns.PlaySoundByName ("Sound_BoxDark", false);
            ExMethod.SetText(remindTxt, "您每隔" + curStarDailyBox.MinutesInterval / 60 + "小时" 
                             + curStarDailyBox.MinutesInterval % 60 + "分钟可以收集一次星星宝箱");
            remindAnim.Play();
        }
        else
        {
            if (Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.StarState)
            {
				SoundController.m_pIns.PlaySoundByName ("Sound_TouchBox", false);
                curStarDailyBox.AcceptOnce(Singleton<ServerTimeManager>.Instance.CurTime);
                Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.AcceptOnce();
            }
            else
            {
                SoundController.m_pIns.PlaySoundByName("Sound_BoxDark", false);
                ExMethod.SetText(remindTxt, "在关卡中累计获得" + Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(
                    BOX_TYPE.STAR).BoxUnlockCost + "个星星可兑换星星宝箱");
                remindAnim.Play();
            }
        }
    }

    public override void Awake()
    {
        base.Awake();

        Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.OnStarStateChangeEvent
            += onStarStateChangeEventHandler;
        Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.OnStarCountChangeEvent
            += onStarCountChangeEventHandler;

        Singleton<ServerTimeManager>.Instance.OnConnectNetEvent+=onConnectNetHandler;
    }

    void OnEnable()
    {
        ExMethod.SetText(remindTxt, string.Empty);

        onStarCountChangeEventHandler(Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.GetStr());
        onStarStateChangeEventHandler(Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.StarState);
    }

    public override void OnDestroy()
    {
        Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.OnStarStateChangeEvent
            -= onStarStateChangeEventHandler;
        Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.OnStarCountChangeEvent
            -= onStarCountChangeEventHandler;
        Singleton<ServerTimeManager>.Instance.OnConnectNetEvent -= onConnectNetHandler;

        base.OnDestroy();
    }

    void onStarStateChangeEventHandler(bool _state)
    {
        if (curStarDailyBox == null)
        {
            return;
        }

        switch (curStarDailyBox.CurBoxState) 
        {
        case DAILY_BOX_STATE.COLLECT_ACCEPT1:
            timingObj.SetActive(false);
            collectAcceptObj1.SetActive(!_state);
            collectAcceptObj2.SetActive(_state);
            break;
        case DAILY_BOX_STATE.COLLECT_ACCEPT2:
            timingObj.SetActive(false);
            collectAcceptObj1.SetActive(!_state);
            collectAcceptObj2.SetActive(_state);
            break;
        case DAILY_BOX_STATE.TIMING:
            collectAcceptObj1.SetActive(false);
            collectAcceptObj2.SetActive(false);
            timingObj.SetActive(true);
            break;
        }
    }

    void onStarCountChangeEventHandler(string _str)
    {
        ExMethod.SetText(starCollectNumber, _str);
    }
}
