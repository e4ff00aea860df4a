/*
 * Binds a shared daily-box model, chosen by the inspector's box type, to its UI objects. Awake
 * picks the model. Update waits until the server time ticks, then initializes the model once and
 * drives its timer every frame. While server time is unavailable, only the need-network object is
 * shown. State changes raised by the model switch between the timing and collect objects.
 */
using System;
using UnityEngine;

public class DailyBoxView : MonoBehaviour, ITestBoxTimer
{
	[SerializeField]
	protected BOX_TYPE curBoxType;
	protected DailyBoxBase curDailyBox;


	[SerializeField]
	protected GameObject timingObj;
	[SerializeField]
	protected GameObject collectAcceptObj1;
	[SerializeField]
	protected GameObject collectAcceptObj2;

	[SerializeField]
	private UILabel lastTime;
	[SerializeField]
	protected GameObject needNetObj;

	protected bool isBoxInit;

    [SerializeField]
    protected UILabel remindTxt;
    [SerializeField]
    protected Animation remindAnim;

    protected virtual void init()
    {
        needNetObj.SetActive(false);
		
		if(curBoxType == BOX_TYPE.FREE)
		{
			curDailyBox = Singleton<DailyBoxData>.Instance.CurDailyBoxFree;
		}
		else if(curBoxType == BOX_TYPE.STAR)
		{
			curDailyBox = Singleton<DailyBoxData>.Instance.CurDailyBoxStar;
		}
		else
		{
			Debug.LogError("Daily Box Type Error!!!!!!!!");
		}
    }
    
	protected void initBox()
	{
		// Deferred until TickEnable is true, because Init needs the server's current time.
		TreatureBox treatureBox = Singleton<BoxInfoManager>.Instance.BoxConfigInfo.GetTreatureBox(curBoxType);
        curDailyBox.Init(Singleton<ServerTimeManager>.Instance.CurTime, treatureBox, Singleton<BoxTimerFactory>.Instance);

		// Applies the current state once before subscribing, since the event fires only on later
		// changes.
		onStateChangeEventHandler(curDailyBox.CurBoxState);
		curDailyBox.OnStateChangeEvent += onStateChangeEventHandler;
	}

	protected virtual void onStateChangeEventHandler(DAILY_BOX_STATE _boxState)
	{
		switch(_boxState)
		{
		case DAILY_BOX_STATE.COLLECT_ACCEPT1:
			needNetObj.SetActive(false);
			timingObj.SetActive(false);
			collectAcceptObj1.SetActive(true);
			collectAcceptObj2.SetActive(false);
			break;
		case DAILY_BOX_STATE.COLLECT_ACCEPT2:
			needNetObj.SetActive(false);
			timingObj.SetActive(false);
			collectAcceptObj1.SetActive(false);
			collectAcceptObj2.SetActive(true);
			break;
		// This branch leaves needNetObj as it is. Update and onConnectNetHandler handle that
		// object.
		case DAILY_BOX_STATE.TIMING:
			collectAcceptObj1.SetActive(false);
			collectAcceptObj2.SetActive(false);
			timingObj.SetActive(true);
			break;
		}
	}

	public virtual void Awake()
	{
		init();
	}

	public virtual void OnDestroy()
	{
		// Removing a handler that was never added has no effect, so this works even if initBox
		// never ran.
		curDailyBox.OnStateChangeEvent -= onStateChangeEventHandler;
		curDailyBox = null;
	}

	private void noNetHideAll()
	{
		collectAcceptObj1.SetActive(false);
		collectAcceptObj2.SetActive(false);
		timingObj.SetActive(false);
	}

	public virtual void Update()
	{
		if(!Singleton<ServerTimeManager>.Instance.TickEnable)
		{
			needNetObj.SetActive(true);
			ExMethod.SetText(lastTime, string.Empty);
			noNetHideAll();
			return;
		}
		
		needNetObj.SetActive(false);
		if(!isBoxInit)
		{
			initBox();
			isBoxInit = true;
		}

		// Updates the countdown and the TimeLeftStr that is shown below.
		curDailyBox.DriveTick(Singleton<ServerTimeManager>.Instance.CurTime, 2);

		if(curDailyBox.CurBoxState == DAILY_BOX_STATE.TIMING)
		{
			ExMethod.SetText(lastTime, curDailyBox.TimeLeftStr);
		}
	}

	public virtual void Invoke_ClickBox()
	{
	
	}

	public void ReduceTime(int _minutes)
	{
		curDailyBox.ReduceTime(_minutes);
	}

	public void onConnectNetHandler(bool _state)
	{
		if(_state)
		{
			needNetObj.SetActive(false);
			onStateChangeEventHandler(curDailyBox.CurBoxState);
		}
		else
		{
			needNetObj.SetActive(true);
			noNetHideAll();
		}
	}
}
