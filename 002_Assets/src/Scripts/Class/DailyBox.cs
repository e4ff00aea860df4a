/*
 * Holds one row linking an index and a chapter ID to a box type enum. Init fills all three from a
 * comma-separated row by position and returns the instance, and ToString prints them
 * tab-separated.
 */
using UnityEngine;
using System;
public class DailyBox : IClassInit<DailyBox>
{

    /// <summary>
    /// 下标
    /// </summary>
    private int _index;

    /// <summary>
    /// 章节ID
    /// </summary>
    private int _chapterID;

    /// <summary>
    /// 宝箱类型
    /// </summary>
    private BOX_TYPE _boxType;

    public DailyBox()
    {

    }

    public int Index
    {
        get
        {
            return _index;
        }

        set
        {
            _index = value;
        }
    }

    public int ChapterID
    {
        get
        {
            return _chapterID;
        }

        set
        {
            _chapterID = value;
        }
    }

    public BOX_TYPE BoxType
    {
        get
        {
            return _boxType;
        }

        set
        {
            _boxType = value;
        }
    }

    /// <summary>
    /// The row needs three columns, each converted only when non-empty. Example: "4,,X" sets Index
    /// to 4, leaves ChapterID at 0 and passes "X" to the BOX_TYPE conversion.
    /// </summary>
    public DailyBox Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            _index = int.Parse(_strList[0]);
        }
        if (string.IsNullOrEmpty(_strList[1]) == false)
        {
            _chapterID = int.Parse(_strList[1]);
        }
        if (string.IsNullOrEmpty(_strList[2]) == false)
        {
            _boxType = ExMethod.Convert2EnumType<BOX_TYPE>(_strList[2]);
        }
        return this;
    }

    public override string ToString()
    {
        return Index + "\t" + ChapterID + "\t" + BoxType;
    }
}
