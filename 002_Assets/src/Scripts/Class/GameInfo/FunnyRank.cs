/*
 * Holds one title row: a theme enum, description text, an atlas and sprite for its icon, three
 * integer widths, and dialog and button text. Init splits a comma-separated row into at least nine
 * columns, converts the enum and integer columns only when non-empty and copies the text columns
 * as they are, then returns the instance. ToString prints the fields tab-separated in column
 * order.
 */
using UnityEngine;
using System;

/// <summary>
/// 趣味称号
/// </summary>
public class FunnyRank : IClassInit<FunnyRank>
{

    /// <summary>
    ///  趣味称号
    /// </summary>
    private FUNNY_RANK_THEME _funnyRankTheme;

    /// <summary>
    ///  趣味称号描述
    /// </summary>
    private string _funnyRankDesc;

    /// <summary>
    ///  图集
    /// </summary>
    private ATLAS_TYPE _atlasType;

    /// <summary>
    ///  图片
    /// </summary>
    private string _spriteName;

    /// <summary>
    ///  页签宽
    /// </summary>
    private int _iconWidth;

    /// <summary>
    ///  趣味称号弹框宽
    /// </summary>
    private int _iconWidthInFinish;

    /// <summary>
    ///  趣味称号主页宽
    /// </summary>
    private int _iconWidthInMain;

    /// <summary>
    ///  趣味称号弹框台词
    /// </summary>
    private string _dialogContent;

    /// <summary>
    ///  趣味称号按钮文字
    /// </summary>
    private string _btnWord;

    public FunnyRank()
    {

    }

    public FUNNY_RANK_THEME FunnyRankTheme
    {
        get
        {
            return _funnyRankTheme;
        }

        set
        {
            _funnyRankTheme = value;
        }
    }

    public string FunnyRankDesc
    {
        get
        {
            return _funnyRankDesc;
        }

        set
        {
            _funnyRankDesc = value;
        }
    }

    public ATLAS_TYPE AtlasType
    {
        get
        {
            return _atlasType;
        }

        set
        {
            _atlasType = value;
        }
    }

    public string SpriteName
    {
        get
        {
            return _spriteName;
        }

        set
        {
            _spriteName = value;
        }
    }

    public int IconWidth
    {
        get
        {
            return _iconWidth;
        }

        set
        {
            _iconWidth = value;
        }
    }

    public int IconWidthInFinish
    {
        get
        {
            return _iconWidthInFinish;
        }

        set
        {
            _iconWidthInFinish = value;
        }
    }

    public int IconWidthInMain
    {
        get
        {
            return _iconWidthInMain;
        }

        set
        {
            _iconWidthInMain = value;
        }
    }

    public string DialogContent
    {
        get
        {
            return _dialogContent;
        }

        set
        {
            _dialogContent = value;
        }
    }

    public string BtnWord
    {
        get
        {
            return _btnWord;
        }

        set
        {
            _btnWord = value;
        }
    }

    /// <summary>
    /// Text columns 1, 3, 7 and 8 take whatever the split produced. Dialog text containing a comma
    /// therefore pushes part of itself into the button column and truncates both, and a row with
    /// fewer than nine columns throws IndexOutOfRangeException.
    /// </summary>
    public FunnyRank Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            _funnyRankTheme = ExMethod.Convert2EnumType<FUNNY_RANK_THEME>(_strList[0]);
        }
        _funnyRankDesc = _strList[1];
        if (string.IsNullOrEmpty(_strList[2]) == false)
        {
            _atlasType = ExMethod.Convert2EnumType<ATLAS_TYPE>(_strList[2]);
        }
        _spriteName = _strList[3];
        // The three widths are independent columns 4–6, and an empty one leaves 0 for that width
        // only.
        if (string.IsNullOrEmpty(_strList[4]) == false)
        {
            _iconWidth = int.Parse(_strList[4]);
        }
        if (string.IsNullOrEmpty(_strList[5]) == false)
        {
            _iconWidthInFinish = int.Parse(_strList[5]);
        }
        if (string.IsNullOrEmpty(_strList[6]) == false)
        {
            _iconWidthInMain = int.Parse(_strList[6]);
        }
        _dialogContent = _strList[7];
        _btnWord = _strList[8];
        // Returning this lets loading chain directly onto construction.
        return this;
    }

    public override string ToString()
    {
        return FunnyRankTheme + "\t" + FunnyRankDesc + "\t" + AtlasType + "\t" + SpriteName + "\t" + IconWidth + "\t" + IconWidthInFinish + "\t" + IconWidthInMain + "\t" + DialogContent + "\t" + BtnWord;
    }
}
