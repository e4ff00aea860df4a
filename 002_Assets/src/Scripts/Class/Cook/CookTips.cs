/*
 * Holds one tip row, an integer index and its text. Init fills both from a comma-separated row,
 * and ToString prints them tab-separated.
 */
using UnityEngine;
using System;

/// <summary>
/// 小贴士
/// </summary>
public class CookTips : IClassInit<CookTips>
{
    /// <summary>
    /// 下标
    /// </summary>
    private int _index;

    /// <summary>
    /// 文本
    /// </summary>
    private string _tips;

    public CookTips()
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

    public string Tips
    {
        get
        {
            return _tips;
        }

        set
        {
            _tips = value;
        }
    }

    public CookTips Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            _index = int.Parse(_strList[0]);
        }
        // Only column 1 becomes the text, so a tip containing a comma is cut at that comma and the
        // rest is dropped.
        _tips = _strList[1];
        return this;
    }

    public override string ToString()
    {
        return Index + "\t" + Tips;
    }
}
