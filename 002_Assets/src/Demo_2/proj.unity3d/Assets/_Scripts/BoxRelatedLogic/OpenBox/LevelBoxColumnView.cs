/// <summary>
/// Level box column view.
/// </summary>
using System;
using UnityEngine;
// LevelBoxColumnView
public class LevelBoxColumnView : MonoBehaviour, ITestBoxTimer
{
    public BOX_INDEX_TYPE CurIndex;

    public GameObject[] BoxColumnStateObj;

    public UILabel UnlockTime;
    public UILabel UnlockLastTime;
    public UILabel UnlockLastTime_first;
    public UILabel UnlockLastTime_second;
    public UILabel OpenImmediatelyCandy;
    public UISprite FrameSpr;
    public bool CanBeUnlocked = true;
    private NGUIButton _frameBtn;
    private NGUIButton frameBtn
    {
        get
        {
            if(null == _frameBtn)
            {
                _frameBtn = FrameSpr.GetComponent<NGUIButton>();
            }
            return _frameBtn;
        }
    }

    public GameObject[] BoxObj;
    public GameObject BoxRoot;
    public bool HaveBox { get; private set; }
    BoxData data;
    public BoxData Data 
    { 
        get 
        { 
            return data; 
        } 
        private set
        { 
            if(data != null)
            {
						BoxColumnStateObj [(int)data.CurState + 1].SetActive (false);
            }
            else
            {
						BoxColumnStateObj [0].SetActive (false);
            }
            
            if(value != null)
            {
                HaveBox = true;
                BoxColumnStateObj[(int)value.CurState + 1].SetActive(true);
                BoxRoot.SetActive(true);
            }
            else 
            {
                HaveBox = false;
						BoxColumnStateObj [0].SetActive (true);
                BoxRoot.SetActive(false);
            }

            if(value != null)
            {
                FrameSpr.spriteName = value.CurState == BOX_STATE_TYPE.UNLOCK ? "UI_Glod frame" : "UI_Blue frame";
                frameBtn.normalSprite = value.CurState == BOX_STATE_TYPE.UNLOCK ? "UI_Glod frame" : "UI_Blue frame";
            }

            if (data != value)
            {
                if (data != null)
                {
                    data.OnStateChangeEvent -= onStateChangeEventHandler;
                }

                data = value;

                if (data != null)
                {
                    data.OnStateChangeEvent += onStateChangeEventHandler;
                }
            }
        } 
    }

    BoxTimer timer;
    public BoxTimer Timer { get { return timer; } }

    public LevelRewards CurLevelBox;

    bool initState;

    public void PutABox(LevelRewards _levelRewards)
    {
        CurLevelBox = _levelRewards;
        Init();
    }

    BoxPanelLogic curBoxPanelLogic;
    public void Init(BoxPanelLogic _boxPanelLogic = null)
    {
        if(_boxPanelLogic != null)
        {
            curBoxPanelLogic = _boxPanelLogic;
        }
        
        if(!initState)
        {
        
						for (int i = 0; i < this.BoxColumnStateObj.Length; i++) 
						{
								BoxColumnStateObj[i].SetActive (false);
						}

            initState = true;
            Data = Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetOwnBox(CurIndex);
        }
        else
        {
            Data = Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetOneBoxData().Init(Singleton<BoxInfoManager>.Instance.BoxRunningInfo, CurIndex, 
                CurLevelBox.BoxType, CurLevelBox);
        }

        if (Data == null)
            return;

        if (Data.CurState == BOX_STATE_TYPE.TIMING)
        {
            unlockTick();
        }

		ExMethod.SetText(this.UnlockTime, this.data.CurState == BOX_STATE_TYPE.LOCK ? ExMethod.GetTimeStr(new TimeSpan(
                Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(Data).BoxUnlockTime * TimeSpan.TicksPerMinute), 2, true)
                : string.Empty);
        for (int i = 0; i < this.BoxObj.Length; i++)
        {
            this.BoxObj[i].SetActive((int)this.Data.CurBoxType == i);
        }
    }

    void onStateChangeEventHandler(BOX_STATE_TYPE _lastState, BOX_STATE_TYPE _curState)
    {
        BoxColumnStateObj[(int)_lastState + 1].SetActive(false);
        BoxColumnStateObj[(int)_curState + 1].SetActive(true);
    }

	void Update()
	{
        if (Singleton<ServerTimeManager>.Instance.TickEnable == false)
        {
            if (this.Data == null)
            {
                ExMethod.SetText(this.UnlockLastTime, string.Empty);
                ExMethod.SetText(this.UnlockLastTime_first, string.Empty);
                ExMethod.SetText(this.UnlockLastTime_second, string.Empty);
                ExMethod.SetText(this.OpenImmediatelyCandy, "————");
                return;
            }

            int _diffTime = (int)Data.EndTime.Subtract(Data.StartTime).TotalSeconds;
            ExMethod.SetText(this.OpenImmediatelyCandy, Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetUnlockGemNeed(this.Data, _diffTime));//在本地验证也可以，因为没有连上网络前开启的剩余时间不会改变

            ExMethod.SetTimeStr(this.Data.EndTime.Subtract(Data.StartTime), ref this.UnlockLastTime, ref UnlockLastTime_first, ref UnlockLastTime_second);
            return;
        }

		if (this.timer == null)
			return;
        this.timer.DriveUpdate(Singleton<ServerTimeManager>.Instance.CurTime);//使用真实时间

		if (this.timer == null)
			return;

        this.timer.SetTimeLeftStr(ref this.UnlockLastTime, ref UnlockLastTime_first, ref UnlockLastTime_second);

        if (Data == null)
            return;

        int _remainTime = (int)Data.EndTime.Subtract(Singleton<ServerTimeManager>.Instance.CurTime).TotalSeconds;
        ExMethod.SetText(this.OpenImmediatelyCandy, Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetUnlockGemNeed(this.Data, _remainTime));
	}

    bool tutorialClickState = false;
    public void Invoke_ClickBoxColumn()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable && CurIndex != BOX_INDEX_TYPE.BOX_INDEX_1)
            return;

        LevelChoicePanelLogic.m_pIns.HideTips();

#if !UNITY_DEBUG
        if(!LevelChoicePanelLogic.m_pIns.CounldForceLeavePanel())
        {
            return;
        }
#endif

        if (!HaveBox)
            return;

        if (!CanBeUnlocked)
        {
            return;
        }

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable 
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex == 4
            && tutorialClickState == false)
        {
            DialogManager.m_pIns.ResetForceClick();
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable 
                 && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_1).DialogIndex == 5
                 && tutorialClickState == false)
        {
            DialogManager.m_pIns.ResetForceClick();
            tutorialClickState = true;
        }
        else if (Singleton<TutorialControl>.Instance.IsTutorialEnable 
                 && Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
        {
            return;
        }

        switch (Data.CurState)
        {
            case BOX_STATE_TYPE.LOCK:
                //弹出打开宝箱需要等待的窗口
                //打开宝箱逻辑
				if (curBoxPanelLogic != null)
				{
	                curBoxPanelLogic.ShowOpenBoxPop(this);
				}
                break;
            case BOX_STATE_TYPE.TIMING:
				if (curBoxPanelLogic != null)
				{
	                curBoxPanelLogic.ShowOpenBoxPop(this);
				}
                break;
            case BOX_STATE_TYPE.UNLOCK:
                //弹出打开宝箱飞糖豆
                //开始领取动画
                if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHOICELEVEL_PANEL)
                {
                    UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
                    UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
                }
                else
                {
                    UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
                    UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
                }

                OpenBoxPanelLogic.m_pIns.InitShow(Data.BoxContentMap, Data.CurBoxType, false);
                DeleteBox();
                break;
        }
    }

    public void BeginTick()
    {
        Data.ClickTick(Singleton<ServerTimeManager>.Instance.CurTime, Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(Data).BoxUnlockTime);
        unlockTick();
    }

    void unlockTick()
    {
        timer = Singleton<BoxTimerFactory>.Instance.GetOneBoxTimer(Data.StartTime, Data.EndTime, 
            delegate ()
        {
            //状态发生变化
            UnlockRightNow();
        });

        timer.StartCount();
    }

    public int GetGeemsNeed4UnlockImmediate()
    {
        if(Data.CurState == BOX_STATE_TYPE.LOCK)
        {
            return Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(Data).BoxUnlockCost;
        }

        TimeSpan _diffTime;
        if (Singleton<ServerTimeManager>.Instance.TickEnable)
        {
            _diffTime = Data.EndTime.Subtract(Singleton<ServerTimeManager>.Instance.CurTime);
        }
        else
        {
            _diffTime = Data.EndTime.Subtract(Data.StartTime);
        }

        return Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetUnlockGemNeed(Data, (int)_diffTime.TotalSeconds < 0 ? 0 : (int)_diffTime.TotalSeconds);
    }

    public void UnlockRightNow()
    {
        Singleton<BoxTimerFactory>.Instance.RecycleBoxTimer(timer);
        timer = null;
        Data.TimeOver();
    }

    public void DeleteBox()
    {
        if(Data != null)
        {
            Data.OnStateChangeEvent -= onStateChangeEventHandler;
            Data.RecycleBox();
        }

        Singleton<BoxTimerFactory>.Instance.RecycleBoxTimer(timer);
        timer = null;
        Data = null;
    }

    public void ReduceTime(int _minutes)
    {
        if (Timer == null)
            return;
        Timer.ReduceTime(_minutes);
    }

    public void BoxFlyStart()
    {

        BoxColumnStateObj[1].SetActive(false);
        BoxColumnStateObj[0].SetActive(true);

        for (int i = 0; i < this.BoxObj.Length; i++)
        {
            this.BoxObj[i].SetActive(false);
        }

    }

    public void BoxFlyEnd()
    {

        BoxColumnStateObj[1].SetActive(true);
        BoxColumnStateObj[0].SetActive(false);

        this.BoxObj[(int)this.Data.CurBoxType].SetActive(true);

    }
}
