/*
 * A countdown driven by TimerManager every frame. Construction and Reset register it, and
 * StartCount arms it. The manager calls DriveUpdateOnce or DriveUpdateTimes according to the
 * registered drive type: once mode fires the callback a single time and marks the timer finished,
 * while repeat mode zeroes the counter and fires again each period. PauseCount stops or resumes
 * counting without touching the counter.
 */
using System;
using UnityEngine;

public class Timer
{
    protected float srcTime;//装入的时间
    protected float timeCounter; //计数器
    private Action callBack;//定时过后的回调

    private DRIVE_TYPE driveType = DRIVE_TYPE.NONE;//驱动方式

    /// <summary>
    /// Starts finished and not timing, so nothing counts until StartCount.
    /// </summary>
    public Timer(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE, float _conditionTime = 0, Action _callBack = null)
    {
        srcTime = _conditionTime;
        callBack = _callBack;
        driveType = _driveType;
        timeCounter = 0;
        IsFinish = true;
        IsTiming = false;

        //添加到驱动单元池中
        MonoSingleton<TimerManager>.instance.Regist(this, driveType);
    }

    public bool IsFinish { get; private set; }//某次倒计时结束

    public virtual void DriveUpdateOnce()//只执行一次倒计时
    {
        if (IsFinish || !IsTiming)//已经倒计时
            return;

        // The limit is checked before the frame's time is added, so the callback fires on the
        // frame after the counter crosses srcTime.
        if (timeCounter >= srcTime)
        {
            IsFinish = true;

            if (callBack != null)
            {
                callBack();
            }
            return;
        }

        timeCounter += Time.deltaTime;
    }

    public virtual void DriveUpdateTimes()//重复执行倒计时
    {
        if (IsFinish || !IsTiming)//已经倒计时
            return;

        if (timeCounter >= srcTime)
        {
            // Zeroing discards the overshoot. With srcTime 1 at 0.3 s frames, each cycle counts to
            // 1.2 before firing.
            timeCounter = 0;

            if (callBack != null)
            {
                callBack();
            }

            return;
        }

        timeCounter += Time.deltaTime;
    }

    /// <summary>
    /// 重设定时器 设定时间和回调方法 非重设部分会保留 方便定时器的多个使用
    /// </summary>
    /// <param name="_driveType"></param>
    /// <param name="_conditionTime"></param>
    /// <param name="_callBack"></param>
    public virtual Timer Reset(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE, float _conditionTime = -1, Action _callBack = null)
    {
        // A non-positive time, a null callback or NONE keeps the earlier setting, so the defaults
        // only restart the counter.
        if (_conditionTime > 0)
        {
            srcTime = _conditionTime;
        }

        if (_callBack != null)
        {
            callBack = _callBack;
        }

        if (_driveType != DRIVE_TYPE.NONE)
        {
            driveType = _driveType;
        }

        timeCounter = 0;
        IsFinish = true;
        IsTiming = false;

        // Registering again only updates the stored drive type; the timer is not added twice.
        MonoSingleton<TimerManager>.instance.Regist(this, driveType);
        return this;
    }

    public void PauseCount(bool _state)
    {
        // Resuming has no effect on a finished timer, because IsFinish stays true until
        // StartCount.
        IsTiming = !_state;
    }

    public void StartCount()
    {
        IsFinish = false;
        IsTiming = true;
    }

    public bool IsTiming { get; private set; }//定时器是否在计数中
}
