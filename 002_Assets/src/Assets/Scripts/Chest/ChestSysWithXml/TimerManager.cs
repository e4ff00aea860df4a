/*
 * Runs every registered Timer once per frame. It keeps two parallel lists in which entry i of the
 * drive-type list belongs to timer i. Regist adds a timer or updates its drive type, and UnRegist
 * removes both entries together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimerManager : MonoSingleton<TimerManager>
{
    private IList<Timer> timerLst;
    private IList<DRIVE_TYPE> driveTypeLst;

    /// <summary>
    /// Runs only when MonoSingleton creates this object, and keeps that object out of the hierarchy
    /// view.
    /// </summary>
    protected override void Init()
    {
        //注意 这里加载的挂这个脚本的gameobject要隐藏 在层级视图中不可见
        gameObject.hideFlags = HideFlags.HideInHierarchy;
    }

    // Update is called once per frame
    void Update()
    {
        if (timerLst == null)
            return;

        for (int i = 0; i < timerLst.Count; i++)
        {
            // ONCE uses the single-shot step. Every other drive type, NONE included, uses the
            // repeating step.
            if (driveTypeLst[i] == DRIVE_TYPE.ONCE)
            {
                timerLst[i].DriveUpdateOnce();
            }
            else
            {
                timerLst[i].DriveUpdateTimes();
            }
        }
    }

    public void Regist(Timer _timer, DRIVE_TYPE _driveType)
    {
        if (_timer == null)
            return;

        if (timerLst == null)//第一次更新 初始化一次
        {
            timerLst = new List<Timer>();
            driveTypeLst = new List<DRIVE_TYPE>();
        }

        // -1 means the timer is not yet listed.
        int index = timerLst.GetIndex<Timer>(_timer);
        if (index == -1)
        {
            timerLst.Add(_timer);
            driveTypeLst.Add(_driveType);
        }
        else
        {
            driveTypeLst[index] = _driveType;
        }
    }

    public void UnRegist(Timer _timer)
    {
        // The timer and its drive type are removed at the same index so the lists stay aligned.
        int index = timerLst.GetIndex<Timer>(_timer);
        if (index != -1)
        {
            timerLst.RemoveAt(index);
            driveTypeLst.RemoveAt(index);
        }
    }
}
