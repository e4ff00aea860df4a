/*
 * Holds one box slot's state and mirrors each field into LocalInfoLogic under keys suffixed with
 * the slot index. One Init restores a slot from those keys; the other creates a new box from a
 * LevelRewards row, rolling its contents once and saving them so reloads show the same rewards.
 * ClickTick starts the unlock countdown and moves the box to TIMING, TimeOver moves it to UNLOCK,
 * and RecycleBox deletes the keys and hands the object back to its BoxRunningInfo. Times and
 * reward maps are stored as strings and parsed on first read.
 */
using System;
using System.Collections.Generic; 
using UnityEngine;

public class BoxData
{
    public BOX_INDEX_TYPE CurIndex;
    private BOX_STATE_TYPE curState;
    /// <summary>
    /// Raised with the old and new state before the field changes, so a handler reading CurState
    /// still sees the old value.
    /// </summary>
    public event Action<BOX_STATE_TYPE, BOX_STATE_TYPE> OnStateChangeEvent;
    public BOX_STATE_TYPE CurState
    {
        get
        {
            return curState;
        }
        private set
        {
            if (OnStateChangeEvent != null)
            {
                OnStateChangeEvent(curState, value);
            }
            curState = value;
        }
    }
    public BOX_TYPE CurBoxType;

    public string StartTimeStr = string.Empty;
    public string EndTimeStr = string.Empty;
    private bool isInitStartTime = false;
    private DateTime startTime;
    /// <summary>
    /// Parsed from StartTimeStr once; while the string is empty it returns default(DateTime) and
    /// stays unparsed, so a string set later is still read.
    /// </summary>
    public DateTime StartTime
    {
        get
        {
            if (!StartTimeStr.Equals(string.Empty)
                && !isInitStartTime)
            {
                isInitStartTime = true;
                startTime = DateTime.Parse(StartTimeStr);
            }
            return startTime;
        }
    }
    private bool isInitEndTime = false;
    private DateTime endTime;
    /// <summary>
    /// Same lazy parse as StartTime. Times are written with DateTime.ToString and read back with
    /// DateTime.Parse, both using the current culture.
    /// </summary>
    public DateTime EndTime
    {
        get
        {
            if (!EndTimeStr.Equals(string.Empty)
                && !isInitEndTime)
            {
                isInitEndTime = true;
                endTime = DateTime.Parse(EndTimeStr);
            }
            return endTime;
        }
    }
    private string boxContentStr = string.Empty;
    private IDictionary<ChipType, int> boxContentMap = null;
    /// <summary>
    /// Parses boxContentStr entries of the form type:count separated by semicolons; empty pieces,
    /// such as the one after the trailing semicolon, and pieces without exactly one colon are
    /// skipped. Example: "A:5;B:2;" gives A 5 and B 2. The map stays cached until an Init clears
    /// it.
    /// </summary>
    public IDictionary<ChipType, int> BoxContentMap
    {
        get
        {
            if (boxContentMap == null)
            {
                boxContentMap = new Dictionary<ChipType, int>();
                string[] _eachReward = boxContentStr.Split(';');
                string[] _reward = null;
                for (int i = 0; i < _eachReward.Length; i++)
                {
                    if (_eachReward[i].Equals(string.Empty))
                    {
                        continue;
                    }
                    _reward = _eachReward[i].Split(':');
                    if (_reward.Length != 2)
                    {
                        continue;
                    }
                    boxContentMap.Add(_reward[0].Convert2EnumType<ChipType>(), int.Parse(_reward[1]));
                }
            }
            return boxContentMap;
        }
    }
    private string rewardsRangeStr = string.Empty;
    private IDictionary<ChipType, string> rewardsRangeMap = null;
    /// <summary>
    /// Same parsing as BoxContentMap, but the value is kept as range text such as "2~5".
    /// </summary>
    public IDictionary<ChipType, string> RewardsRangeMap
    {
        get
        {
            if(rewardsRangeMap == null)
            {
                rewardsRangeMap = new Dictionary<ChipType, string>();
                string[] _eachReward = rewardsRangeStr.Split(';');
                string[] _reward = null;
                for (int i = 0; i < _eachReward.Length; i++)
                {
                    if (_eachReward[i].Equals(string.Empty))
                    {continue;}
                    _reward = _eachReward[i].Split(':');
                    if (_reward.Length != 2){continue;}
                    rewardsRangeMap.Add(_reward[0].Convert2EnumType<ChipType>(), _reward[1]);
                }
            }
            return rewardsRangeMap;
        }
    }
    private BoxRunningInfo curBoxDataManager;
    /// <summary>
    /// Restores a slot from storage; missing keys default to 1 for index, state and type, and to
    /// empty strings for times and contents. The cached maps are cleared so the newly loaded
    /// strings get parsed.
    /// </summary>
    public BoxData Init(BoxRunningInfo _boxRunningInfo, int _index)
    {
        this.curBoxDataManager = _boxRunningInfo;
        this.CurIndex = (BOX_INDEX_TYPE)LocalInfoLogic.m_pIns.GetInt("BOX_INDEX_" + _index, 1);
        this.CurState = (BOX_STATE_TYPE)LocalInfoLogic.m_pIns.GetInt("BOX_STATE_" + _index, 1);
        this.CurBoxType = (BOX_TYPE)LocalInfoLogic.m_pIns.GetInt("BOX_TYPE_" + _index, 1);
        this.StartTimeStr = LocalInfoLogic.m_pIns.GetString("Box_StartTime_" + _index, string.Empty);
        this.EndTimeStr = LocalInfoLogic.m_pIns.GetString("Box_EndTime_" + _index, string.Empty);
        this.boxContentStr = LocalInfoLogic.m_pIns.GetString("Box_Content_" + _index, string.Empty);
        this.rewardsRangeStr = LocalInfoLogic.m_pIns.GetString("Box_Range_" + _index, string.Empty);
        this.rewardsRangeMap = null;
        this.boxContentMap = null;
        return this;
    }
    /// <summary>
    /// Creates a fresh locked box for the given slot and reward row, writing each value to storage
    /// as it is set. Counts are rolled here through RndLevelBoxContent and stored as type:count;
    /// text, and the display ranges come from GetLevelBoxContentRange.
    /// </summary>
    public BoxData Init(BoxRunningInfo _boxRunningInfo, BOX_INDEX_TYPE _indexType, BOX_TYPE _type, LevelRewards _reward)
    {
        this.curBoxDataManager = _boxRunningInfo;
        this.CurIndex = _indexType;
        int _index = (int)CurIndex;
        LocalInfoLogic.m_pIns.SetInt("BOX_INDEX_" + _index, _index);
        this.CurState = BOX_STATE_TYPE.LOCK;
        LocalInfoLogic.m_pIns.SetInt("BOX_STATE_" + _index, 0);
        this.CurBoxType = _type;
        LocalInfoLogic.m_pIns.SetInt("BOX_TYPE_" + _index, (int)_type);
        boxContentStr = string.Empty;
        IDictionary<ChipType, int> _boxContentMap = Singleton<BoxContentManager>.Instance.RndLevelBoxContent(_reward);
        foreach (ChipType _chipType in _boxContentMap.Keys)
        {
            boxContentStr += _chipType + ":" + _boxContentMap[_chipType] + ";";
        }
        this.boxContentMap = _boxContentMap;
        LocalInfoLogic.m_pIns.SetString("Box_Content_" + _index, boxContentStr);
        rewardsRangeStr = string.Empty;
        IDictionary<ChipType, string> _rewardsRangeMap = Singleton<BoxContentManager>.Instance.GetLevelBoxContentRange(_reward);
        foreach (ChipType _chipType in _rewardsRangeMap.Keys)
        {
            rewardsRangeStr += _chipType + ":" + _rewardsRangeMap[_chipType] + ";";
        }
        LocalInfoLogic.m_pIns.SetString("Box_Range_" + _index, rewardsRangeStr);
        // Both caches are cleared so the maps are rebuilt from the stored strings on the next
        // read.
        this.rewardsRangeMap = null;
        this.boxContentMap = null;
        return this;
    } 
    /// <summary>
    /// Sets the parsed fields and flags directly so the getters do not parse again. End time is
    /// start plus the unlock minutes; for example, 10:00 with 30 gives 10:30.
    /// </summary>
    public void ClickTick(DateTime _curTime, int _unlockNeedMinutes)
    {
        this.startTime = _curTime;
        this.StartTimeStr = startTime.ToString();
        LocalInfoLogic.m_pIns.SetString("Box_StartTime_" + (int)CurIndex, this.StartTimeStr);
        this.endTime = startTime.AddMinutes(_unlockNeedMinutes);
        this.EndTimeStr = endTime.ToString();
        LocalInfoLogic.m_pIns.SetString("Box_EndTime_" + (int)CurIndex, this.EndTimeStr);
        this.isInitStartTime = true;
        this.isInitEndTime = true;
        this.CurState = BOX_STATE_TYPE.TIMING;
        LocalInfoLogic.m_pIns.SetInt("BOX_STATE_" + (int)CurIndex, (int)CurState);
    }
    public void TimeOver()
    {
        this.CurState = BOX_STATE_TYPE.UNLOCK;
        LocalInfoLogic.m_pIns.SetInt("BOX_STATE_" + (int)CurIndex, (int)CurState);
    }
    /// <summary>
    /// Afterwards curBoxDataManager is null, so the object needs an Init before RecycleBox can run
    /// again.
    /// </summary>
    public void RecycleBox()
    {
        this.isInitStartTime = false;
        this.isInitEndTime = false;
        int _index = (int)CurIndex;
        LocalInfoLogic.m_pIns.DeleteKey("BOX_INDEX_" + _index);
        LocalInfoLogic.m_pIns.DeleteKey("BOX_STATE_" + _index);
        LocalInfoLogic.m_pIns.DeleteKey("BOX_TYPE_" + _index);
        LocalInfoLogic.m_pIns.DeleteKey("Box_Content_" + _index);
        LocalInfoLogic.m_pIns.DeleteKey("Box_StartTime_" + _index);
        LocalInfoLogic.m_pIns.DeleteKey("Box_EndTime_" + _index);
        curBoxDataManager.RecycleBoxData(this);
        curBoxDataManager = null;
    }
    /// <summary>
    /// Tab-separated debug line of ranges, contents, index, state and box type.
    /// </summary>
    public override string ToString()
    {
        return rewardsRangeStr + "\t\t" +
            boxContentStr + "\t\t" +
            CurIndex + "\t\t" + CurState + "\t\t" + CurBoxType;
    }
}
