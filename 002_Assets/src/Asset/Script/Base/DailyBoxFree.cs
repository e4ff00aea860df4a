/*
 * A daily box whose claim history is kept in local storage under "FreeBox_LastTime".
 */
using System;

public class DailyBoxFree : DailyBoxBase
{
	public DailyBoxFree() : base(BOX_TYPE.FREE)
	{

	}

	public override void Init(DateTime _curTime, TreatureBox _treasureBox, BoxTimerFactory _boxTimerFactory)
	{
		base.Init(_curTime, _treasureBox, _boxTimerFactory);
		if(!LocalInfoLogic.m_pIns.HasKey("FreeBox_LastTime"))
		{
			// On first run the last claim is set one interval in the past, so the first box is
			// ready at once. For example, with a 120-minute interval and a current time of 10:00,
			// the first slot falls at 10:00.
			LocalInfoLogic.m_pIns.SetString("FreeBox_LastTime", _curTime.AddMinutes(-MinutesInterval).ToString());
		}

        LastClickTime = DateTime.Parse(LocalInfoLogic.m_pIns.GetString("FreeBox_LastTime", DateTime.Now.ToString()));
		EndTime = LastClickTime.AddMinutes(MinutesInterval * CacheNum);
        CurBoxState = DAILY_BOX_STATE.TIMING;
        boxTimerReset(1);
    }

    public override void AcceptOnce(DateTime _curTime)
	{
		base.AcceptOnce(_curTime);

		LocalInfoLogic.m_pIns.SetString("FreeBox_LastTime", LastClickTime.ToString());
		EndTime = LastClickTime.AddMinutes(MinutesInterval * CacheNum);
	}

}
