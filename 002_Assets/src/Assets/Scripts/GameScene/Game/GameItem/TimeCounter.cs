/*
 * One-shot countdown driven by outside Tick calls. StartTick arms it from zero, and each Tick adds
 * the frame time until the elapsed time exceeds the interval. It then marks itself finished and
 * invokes the callback once.
 */
using UnityEngine;
using System;

//时间计时器
//用来检测单位时间
public class TimeCounter{

    //该计时器的执行函数
    private Action callback;
    //上一次触发该计时器的时间
    private float conditionTimer = 0;
    //设置的间隔时间
    private float conditionTime = 1.0f;

    private bool isFinish;
    /// <summary>
    /// A new counter starts finished, so Tick does nothing until StartTick.
    /// </summary>
    public TimeCounter(float _condition, Action _callback = null)
    {
        conditionTime = _condition;
        callback = _callback;
        isFinish = true;
    }

    public float ConditionTime
    {
        get { return conditionTime; }
    }

    public float ConditionTimer
    {
        get { return conditionTimer; }
    }

    /// <summary>
    /// Leaves the elapsed time as it is; StartTick zeroes it.
    /// </summary>
    public TimeCounter Reset(float _condition, Action _callback = null)
    {
        conditionTime = _condition;
        callback = _callback;
        isFinish = true;
        return this;
    }

    public bool IsFinish
    {
        get { return isFinish; }
    }

    public void StartTick()
    {
        // Calling StartTick while already running does not restart the count.
        if (isFinish)
        {
            conditionTimer = 0.0f;
            isFinish = false;
        }
    }

    public void FinishTick()
    {
        isFinish = true;
    }

    public void Tick(float _deltaTime)
    {
        if (isFinish)
        {
            return;
        }
        // The callback fires on the tick after the threshold is crossed: with interval 1.0 and 0.4
        // per tick, time reaches 1.2 on the third tick and the callback runs on the fourth.
        if (conditionTimer > conditionTime)
        {
            isFinish = true;
            if (null != callback)
            {
                callback();
            }
        }
        else
        {
            conditionTimer += _deltaTime;
        }
    }
}
