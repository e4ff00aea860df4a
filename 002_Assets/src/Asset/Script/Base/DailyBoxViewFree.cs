using UnityEngine;

/// <summary>
/// The free daily-box view. It also reacts to connection events, takes clicks, and loops the
/// collect animations. Awake subscribes to the server time manager's connection event, and
/// OnDestroy unsubscribes before the base clears the model.
/// </summary>
public class DailyBoxViewFree : DailyBoxView
{
	
	private DailyBoxFree curFreeDailyBox;

	[SerializeField]
	private Animation starBoxAnim1_acc1;

	[SerializeField]
	private Animation starBoxAnim1_acc2;
	[SerializeField]
	private Animation starBoxAnim2_acc2;


	private float timer;

	private bool firstPlay;

	private float playTime = 1.5f;

	public override void Awake()
	{
		base.Awake();
		Singleton<ServerTimeManager>.Instance.OnConnectNetEvent += onConnectNetHandler;
	}

	protected override void init()
	{
		base.init();
		curFreeDailyBox = (DailyBoxFree)curDailyBox;
	}


	protected override void onStateChangeEventHandler(DAILY_BOX_STATE _boxState)
	{
		base.onStateChangeEventHandler(_boxState);
	}

	public override void Invoke_ClickBox ()
	{
		// A click is ignored while the level choice panel cannot be left, while a tutorial runs,
		// or while server time is unavailable.
		if(LevelChoicePanelLogic.m_pIns != null && !LevelChoicePanelLogic.m_pIns.CounldForceLeavePanel())
		{
			return;
		}
		

		if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return;
		}

		if(!Singleton<ServerTimeManager>.Instance.TickEnable)
		{
			return;
		}

		if (curFreeDailyBox.CurBoxState == DAILY_BOX_STATE.TIMING)
		{
			SoundController.m_pIns.PlaySoundByName("Sound_BoxDark", false);
			// The interval is split into hours and minutes. For example, 150 minutes gives 150 /
			// 60 = 2 hours and 150 % 60 = 30 minutes.
			ExMethod.SetText(remindTxt, "您每隔" + curFreeDailyBox.MinutesInterval / 60 + "小时" +curFreeDailyBox.MinutesInterval%60 +"分钟可以领取一次免费宝箱");
			remindAnim.Play();
		}
		else
		{
			SoundController.m_pIns.PlaySoundByName("Sound_TouchBox", false);
			curFreeDailyBox.AcceptOnce(Singleton<ServerTimeManager>.Instance.CurTime);
		}
		
	}
	
    private void OnEnable()
    {
        ExMethod.SetText(remindTxt, string.Empty);
    }

	public override void OnDestroy()
	{
		Singleton<ServerTimeManager>.Instance.OnConnectNetEvent -= onConnectNetHandler;
		base.OnDestroy();
	}

	/// <summary>
	/// The timer keeps its value across state changes, so the first play after a change can come
	/// early.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if(curFreeDailyBox.CurBoxState == DAILY_BOX_STATE.COLLECT_ACCEPT1)
		{
			timer += Time.deltaTime;
			if(timer >= playTime)
			{
				starBoxAnim1_acc1.Play();
				timer = 0;
			}
		}
		else if(curFreeDailyBox.CurBoxState == DAILY_BOX_STATE.COLLECT_ACCEPT2)
		{
			timer += Time.deltaTime;
			if(timer >= playTime)
			{
				timer = 0;

				// Alternates two animations every 1.5 s. firstPlay starts false, so the second
				// animation plays first.
				if(firstPlay)
				{
					starBoxAnim1_acc2.Play();
					firstPlay = false;
				}
				else
				{
					starBoxAnim2_acc2.Play();
					firstPlay = true;
				}

			}
		}
	}
}
