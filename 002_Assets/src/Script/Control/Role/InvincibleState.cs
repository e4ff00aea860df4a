/*
 * Times a fixed-length invincibility window that advances through CallUpdate each frame. Listeners
 * get true on activation and false on expiry or reset.
 */
using System;
using UnityEngine;

// 无敌状态：开启后持续一段时间，开始与结束时经 OnStateChange 通知
public class InvincibleState
{
	public Action<bool> OnStateChange;

	private readonly float duration;
	private float timer;
	private bool active;

	public InvincibleState(float _duration)
	{
		duration = _duration;
	}

	public void Init()
	{
		timer = 0f;
		active = false;
	}

	public void ActiveState()
	{
		// Calling this again while active restarts the timer and sends true again.
		timer = 0f;
		active = true;
		notify(true);
	}

	public void CallUpdate()
	{
		if (!active)
			return;
		timer += Time.deltaTime;
		if (timer >= duration)
			Reset();
	}

	public void Reset()
	{
		timer = 0f;
		if (!active)
			return;
		active = false;
		notify(false);
	}

	private void notify(bool _state)
	{
		if (OnStateChange != null)
			OnStateChange(_state);
	}
}
