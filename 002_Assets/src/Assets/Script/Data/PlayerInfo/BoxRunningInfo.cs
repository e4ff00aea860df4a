/*
 * Keeps track of which treasure boxes sit in the display slots, with one slot per BOX_INDEX_TYPE
 * value, and pools BoxData objects for reuse. The constructor registers every slot. For each slot
 * that has a saved "BOX_INDEX_i" key in local storage, it takes a BoxData and lets that BoxData
 * Init itself for the slot. GetOneBoxData puts objects into curBox and RecycleBoxData moves them
 * to the free pool. The size of curBox against the slot count therefore drives IsFull and the
 * free-slot search, and the query methods scan curBox by slot, state or box type.
 */
using System.Collections.Generic;

public class BoxRunningInfo
{
    private IList<BoxData> curBox;//当前的

    /// <summary>
    /// The constructor fills this by casting 0..n-1, so each entry matches a real enum member only
    /// when the enum values run from zero with no gaps.
    /// </summary>
    private IList<BOX_INDEX_TYPE> posLst;//宝箱的展示位置情况

    /// <summary>
    /// Free pool of recycled BoxData objects; it stays null until the first RecycleBoxData call.
    /// </summary>
    private IList<BoxData> boxDataLst;
    
    public BoxRunningInfo()
    {
        curBox = new List<BoxData>();

        posLst = new List<BOX_INDEX_TYPE>();
        string[] _typeLst = System.Enum.GetNames(typeof(BOX_INDEX_TYPE));
        for (int i = 0; i < _typeLst.Length; i++)
        {
            posLst.Add((BOX_INDEX_TYPE)i);
            if (LocalInfoLogic.m_pIns.HasKey("BOX_INDEX_" + i))
            {
                // GetOneBoxData has already put the object into curBox before Init runs, so the
                // restored box counts as occupying a slot.
                GetOneBoxData().Init(this, i);
            }
        }
    }

    /// <summary>
    /// 列的position
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public BoxData GetOwnBox(BOX_INDEX_TYPE _index)
    {
        for (int i = 0; i < curBox.Count; i++)
        {
            if (curBox[i].CurIndex == _index)
                return curBox[i];
        }
        return null;
    }

    //获得一个BoxData对象
    public BoxData GetOneBoxData()
    {
        BoxData _tempBoxData = null;
        // The oldest recycled object is reused first, because RemoveAt(0) takes from the front;
        // otherwise a new object is made. Either way the object joins curBox.
        if (boxDataLst != null && boxDataLst.Count > 0)
        {
            _tempBoxData = boxDataLst[0];
            boxDataLst.RemoveAt(0);
        }
        else
        {
            _tempBoxData = new BoxData();
        }

        curBox.Add(_tempBoxData);
        return _tempBoxData;
    }

    public void RecycleBoxData(BoxData _boxData)
    {
        if (boxDataLst == null)
        {
            boxDataLst = new List<BoxData>();
        }

        // If the object is not in curBox, Remove does nothing, but the object still enters the
        // pool.
        curBox.Remove(_boxData);
        boxDataLst.Add(_boxData);
    }

    public bool IsFull
    {
        get
        {
            // Compares counts only: the box is full once curBox holds as many objects as there are
            // slots.
            return curBox.Count == posLst.Count;
        }
    }

    /// <summary>
    /// 获得一个位置空的位置
    /// </summary>
    /// <returns></returns>
    public int GetAFreeColumn()
    {
        for (int i = 0; i < posLst.Count; i++)
        {
            bool _withBox = false;
            for (int j = 0; j < curBox.Count; j++)
            {
                if (curBox[j].CurIndex == posLst[i])
                {
                    _withBox = true;
                    break;
                }
            }

            if (!_withBox)
            {
                // Returns the list index, which equals the slot's enum value as posLst is built.
                // For example, with boxes in slots 0 and 2 the result is 1; it is -1 when every
                // slot holds a box.
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 获得计时中的宝箱的数目
    /// </summary>
    /// <returns></returns>
    public int GetTimingBoxNum()
    {
        int _theNum = 0;
        for (int j = 0; j < curBox.Count; j++)
        {
            if (curBox[j].CurState == BOX_STATE_TYPE.TIMING)
            {
                _theNum++;
            }
        }
        return _theNum;
    }
    //获得含有的最低级的宝箱
    public BoxData GerLowestLevelBox(bool _isTiming = false)
    {
        // "Lowest" means the smallest CurBoxType in enum order. The comparison is strict, so on a
        // tie the earlier slot's box is kept.
        BoxData _tempBox = GetOwnBox(BOX_INDEX_TYPE.BOX_INDEX_1);
        string[] _typeLst = System.Enum.GetNames(typeof(BOX_INDEX_TYPE));
        int _length = System.Enum.GetNames(typeof(BOX_INDEX_TYPE)).Length;
        BOX_INDEX_TYPE _type = BOX_INDEX_TYPE.BOX_INDEX_1;
        for (int i = 0; i < _length; i++)
        {
            _type = ExMethod.Convert2EnumType<BOX_INDEX_TYPE>(_typeLst[i]);
            if (_tempBox.CurBoxType > GetOwnBox(_type).CurBoxType)
            {
                _tempBox = GetOwnBox(_type);
            }
        }
        return _tempBox;
    }

    //获取没有倒计时的宝箱种类中最小的宝箱,主要用于快开宝箱代码
    public BoxData GetLowestWithoutTiming()
    {
        BoxData _minedBox = null;
        string[] _typeLst = System.Enum.GetNames(typeof(BOX_INDEX_TYPE));
        int _length = System.Enum.GetNames(typeof(BOX_INDEX_TYPE)).Length;
        BOX_INDEX_TYPE _type;
        for (int j = 0; j < _length; j++)
        {
            _type = ExMethod.Convert2EnumType<BOX_INDEX_TYPE>(_typeLst[j]);

            // Only boxes in the LOCK state take part, and the result stays null when no box is
            // locked. The strict comparison keeps the earliest slot on a tie.
            if (GetOwnBox(_type).CurState == BOX_STATE_TYPE.LOCK)
            {

                if (_minedBox == null)
                {
                    _minedBox = GetOwnBox(_type);
                }
                else
                {
                    if (_minedBox.CurBoxType > GetOwnBox(_type).CurBoxType)
                    {
                        _minedBox = GetOwnBox(_type);
                    }
                }
            }
        }
        return _minedBox;
    }
}
