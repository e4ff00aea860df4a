/*
 * Builds the text lines for local push notifications about reward boxes. CollectPushStr empties
 * the shared list, then four builders append in a fixed order: free daily box timers, star box
 * timers, countdowns for slots still timing, and a reminder when filled slots sit locked. Each
 * line has the form type;minutes;title;message and is produced by generalStr, where the minutes
 * field carries whatever delay or remaining time the builder passes. The two slot-based builders
 * read the level choice panel and add nothing while its instance is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoxPush
{
    private BoxPush()
    {
        pushStrLst = new List<string>();
    }
    public override string ToString()
    {
        string _str = string.Empty;
        for (int i = 0; i < pushStrLst.Count; i++)
        { _str += pushStrLst[i] + "\n"; }
        return _str;
    }
    /// <summary>
    /// Returns the internal list itself, so a later call clears what earlier callers hold.
    /// </summary>
    public IList<string> CollectPushStr()
    {
        this.pushStrLst.Clear();
        getPush1Str();
        getPush2Str();
        getPush3Str();
        getPush4Str();
        return pushStrLst;
    }
    private IList<string> pushStrLst;  
    private void getPush1Str()
    {
        // Two delays produce PUSH11 and PUSH12; a single delay produces only PUSH12; any other
        // count adds nothing.
        IList<int> _pushDailyBoxTime = Singleton<DailyBoxData>.Instance.CurDailyBoxFree.GetPushTimeLst(Singleton<ServerTimeManager>.Instance.CurTime);
        if (_pushDailyBoxTime.Count == 2)
        {
            this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH11, _pushDailyBoxTime[0], BOX_TYPE.GOLD));
            this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH12, _pushDailyBoxTime[1], BOX_TYPE.GOLD));
        }
        else if (_pushDailyBoxTime.Count == 1)
        {
            this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH12, _pushDailyBoxTime[0], BOX_TYPE.GOLD));
        }
    }
    private void getPush2Str()
    {
        IList<int> _pushDailyBoxTime = null;
        // Star box pushes are built only while the player's StarState is false.
        if (!Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo.StarState)
        {
            _pushDailyBoxTime = Singleton<DailyBoxData>.Instance.CurDailyBoxStar.GetPushTimeLst(Singleton<ServerTimeManager>.Instance.CurTime);
        }
        if (_pushDailyBoxTime != null)
        {
            if (_pushDailyBoxTime.Count == 2)
            {
                this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH21, _pushDailyBoxTime[0], BOX_TYPE.GOLD));
                this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH22, _pushDailyBoxTime[1], BOX_TYPE.GOLD));
            }
            else if (_pushDailyBoxTime.Count == 1)
            {
                this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH22, _pushDailyBoxTime[0], BOX_TYPE.GOLD));
            }
        }
    }
    private void getPush3Str()
    {
        if (null == LevelChoicePanelLogic.m_pIns)
        { return; }
        BoxPanelLogic _curBoxPanelLogic = LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic;
        for (int i = 0; i < _curBoxPanelLogic.BoxColumn.Length; ++i)
        {
            if (null == _curBoxPanelLogic.BoxColumn[i].Data)
            {
                continue;
            }
            // Box type 0 is skipped like an empty slot.
            if ((int)_curBoxPanelLogic.BoxColumn[i].Data.CurBoxType == 0)
            {
                continue;
            }
            // Only slots whose end time is still ahead get a push, and the minutes are the
            // remaining time truncated, so 90.7 minutes left gives 90. Types other than silver,
            // gold and jewel add nothing.
            if (_curBoxPanelLogic.BoxColumn[i].Data.EndTime.CompareTo(Singleton<ServerTimeManager>.Instance.CurTime) > 0)
            {
                BOX_TYPE _type = _curBoxPanelLogic.BoxColumn[i].Data.CurBoxType;
                if (_type.Equals(BOX_TYPE.SILVER))
                {
                    this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH32, (int)(_curBoxPanelLogic.BoxColumn[i].Data.EndTime.Subtract(Singleton<ServerTimeManager>.Instance.CurTime).TotalMinutes), _type));
                }
                else if (_type.Equals(BOX_TYPE.GOLD))
                {
                    this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH33, (int)(_curBoxPanelLogic.BoxColumn[i].Data.EndTime.Subtract(Singleton<ServerTimeManager>.Instance.CurTime).TotalMinutes), _type));
                }
                else if (_type.Equals(BOX_TYPE.JEWEL))
                {
                    this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH34, (int)(_curBoxPanelLogic.BoxColumn[i].Data.EndTime.Subtract(Singleton<ServerTimeManager>.Instance.CurTime).TotalMinutes), _type));
                }
            }
        }
    }
    private void getPush4Str()
    {
        if (null == LevelChoicePanelLogic.m_pIns)
        { return; }
        // Counts empty slots and slots already timing or unlocked.
        int _emptyIndex = 0;
        int _unlockIndex = 0;
        BoxPanelLogic _curBoxPanelLogic = LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic;
        for (int i = 0; i < _curBoxPanelLogic.BoxColumn.Length; ++i)
        {
            if (null == _curBoxPanelLogic.BoxColumn[i].Data)
            {
                ++_emptyIndex;
            }
            else if (_curBoxPanelLogic.BoxColumn[i].Data.CurState == BOX_STATE_TYPE.TIMING
                || _curBoxPanelLogic.BoxColumn[i].Data.CurState == BOX_STATE_TYPE.UNLOCK)
            {
                ++_unlockIndex;
            }
        }
        // Fires when at least one slot holds a box and none is timing or unlocked, with a fixed
        // 10-minute delay. Example: four slots, two empty and two locked, adds PUSH41; four empty
        // slots add nothing.
        if (_emptyIndex != _curBoxPanelLogic.BoxColumn.Length && _unlockIndex == 0)
        {
            this.pushStrLst.Add(generalStr(PUSH_TYPE.PUSH41, 10));
        }
    }
    /// <summary>
    /// The box type only affects the PUSH3x message, where EnumTool.GetDesc supplies the box name;
    /// PUSH41 falls through to the unlock reminder.
    /// </summary>
    private string generalStr(PUSH_TYPE _pushType, int _minutes, BOX_TYPE _boxType = BOX_TYPE.GOLD)
    {
        string _str = _pushType.ToString() + ";" + _minutes + ";大耳朵图图美食酷跑;";
        if (_pushType == PUSH_TYPE.PUSH11 || _pushType == PUSH_TYPE.PUSH12)
        {
            _str += "免费宝箱正在等着您！";
        }
        else if (_pushType == PUSH_TYPE.PUSH21 || _pushType == PUSH_TYPE.PUSH22)
        {
            _str += "可以收集星星啦，快来打关卡吧！";
        }
        else if (_pushType == PUSH_TYPE.PUSH31 || _pushType == PUSH_TYPE.PUSH32 || _pushType == PUSH_TYPE.PUSH33 || _pushType == PUSH_TYPE.PUSH34)
        {
            _str += "您的" + EnumTool.GetDesc(_boxType) + "可以打开了！";
        }
        else
        {
            _str += "您忘了解锁新的宝箱！";
        }
        return _str;
    }
    private enum PUSH_TYPE
    {
        PUSH11,
        PUSH12,
        PUSH21,
        PUSH22,
        PUSH31,
        PUSH32,
        PUSH33,
        PUSH34,
        PUSH41,
    }
}
