/*
 * Extends Timer with Progress, the elapsed fraction of the set time. It is recomputed after every
 * base drive step and reported through OnProgressChange, and Reset sets it to 0 before the base
 * reset.
 */
using System;
using UnityEngine;

public class ProgressTimer : Timer
{
    public Action<float> OnProgressChange;//进度变化事件

    private float progress;

    public ProgressTimer(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE, float _conditionTime = 0, Action _callBack = null)
        : base(_driveType, _conditionTime, _callBack)
    {
        // The base constructor has already registered the timer with TimerManager by the time
        // Progress is set.
        Progress = 0;
    }

    public float Progress
    {
        get { return progress; }
        private set
        {
            progress = value;
            if (OnProgressChange != null)
            {
                OnProgressChange(value);
            }
        }
    }

    public override void DriveUpdateOnce()
    {
        base.DriveUpdateOnce();
        // Elapsed 1.5 of 3 gives 0.5. The counter can pass srcTime by one frame, so progress can
        // slightly exceed 1, and a srcTime of 0 gives NaN.
        Progress = timeCounter / srcTime;
    }

    public override void DriveUpdateTimes()
    {
        base.DriveUpdateTimes();
        Progress = timeCounter / srcTime;
    }

    public override Timer Reset(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE, float _conditionTime = -1, Action _callBack = null)
    {
        Progress = 0;
        return base.Reset(_driveType, _conditionTime, _callBack);
    }
}
