/*
 * Runs a clock forward from the last server reply by adding the real time elapsed since that reply
 * arrived. The private constructor subscribes to ServerTime's callbacks, and the instance is
 * reached through Singleton. Tick has to be called from outside and works only while TickEnable is
 * on, which a good reply sets and a failed or unreadable one clears.
 */
using System;
using UnityEngine;

// 服务器时间：从 ServerTime 取到的服务器时间起按真实时间推进；联网结果发 OnConnectNetEvent，跨日（含隔天启动，上次日期存档）发 OnDateChangeEvent
public class ServerTimeManager
{
	public static event Action<DateTime> OnDateChangeEvent;
	public event Action<bool> OnConnectNetEvent;

	public bool TickEnable { get; set; }

	private bool initialized = false;
	private DateTime serverTime;
	private float receiveTime;
	private DateTime lastDate;

	private ServerTimeManager()
	{
		ServerTime.OnGetServerTimeSuccess += onGetServerTimeSuccess;
		ServerTime.OnGetServerTimeFailed += onGetServerTimeFailed;
	}

	// 未取到服务器时间前用本机时间
	public DateTime CurTime
	{
		// A reply of 12:00:00 received at realtime 30 s reads as 12:01:05 at realtime 95 s.
		get { return initialized ? serverTime.AddSeconds(Time.realtimeSinceStartup - receiveTime) : DateTime.Now; }
	}

	public static bool ServerTimeNotInitialize()
	{
		return !Singleton<ServerTimeManager>.Instance.initialized;
	}

	public void Tick()
	{
		if (!TickEnable)
			return;
		DateTime today = CurTime.Date;
		if (today != lastDate)
		{
			lastDate = today;
			LocalInfoLogic.m_pIns.SetString("LastServerDate", lastDate.ToString());
			if (OnDateChangeEvent != null)
				OnDateChangeEvent(today);
		}
	}

	private void onGetServerTimeSuccess(params string[] _strs)
	{
		DateTime time;
		if (_strs.Length == 0 || !DateTime.TryParse(_strs[0], out time))
		{
			onGetServerTimeFailed(_strs);
			return;
		}
		serverTime = time;
		receiveTime = Time.realtimeSinceStartup;
		// The stored date loads only on the first good reply, so later replies never reset
		// lastDate.
		if (!initialized)
		{
			//上次记下的日期（首次启动记今天）：隔天启动时 Tick 同样发 OnDateChangeEvent
			lastDate = DateTime.Parse(LocalInfoLogic.m_pIns.GetString("LastServerDate", time.Date.ToString()));
			LocalInfoLogic.m_pIns.SetString("LastServerDate", lastDate.ToString());
		}
		initialized = true;
		TickEnable = true;
		if (OnConnectNetEvent != null)
			OnConnectNetEvent(true);
	}

	private void onGetServerTimeFailed(params string[] _strs)
	{
		// initialized stays set, so CurTime keeps running from the last good reply.
		TickEnable = false;
		if (OnConnectNetEvent != null)
			OnConnectNetEvent(false);
	}
}
