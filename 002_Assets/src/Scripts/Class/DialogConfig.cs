/*
 * Holds one dialog bubble layout row: an index, an atlas and sprite name for the bubble image, a Y
 * rotation, a position offset, and a separate offset for the content. Init reads eight
 * comma-separated columns by position, parses the five float columns with
 * CultureInfo.InvariantCulture, skips empty columns and returns the instance. ToString prints the
 * fields tab-separated in column order.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// 对白气泡配置表
/// </summary>
public class DialogConfig : IClassInit<DialogConfig>
{

    /// <summary>
    ///  下标
    /// </summary>
    private int _index;

    /// <summary>
    ///  图集
    /// </summary>
    private ATLAS_TYPE _atlasType;

    /// <summary>
    ///  图片
    /// </summary>
    private string _spriteName;

    /// <summary>
    ///  Y轴的旋转
    /// </summary>
    private float _rotateY;

    /// <summary>
    ///  偏移X轴0.5
    /// </summary>
    private float _posX;

    /// <summary>
    ///  偏移Y轴0.5
    /// </summary>
    private float _posY;

    /// <summary>
    ///  内容气泡X轴偏移
    /// </summary>
    private float _contentPosX;

    /// <summary>
    ///  内容气泡Y轴偏移
    /// </summary>
    private float _contentPosY;

    public DialogConfig()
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

    public float RotateY
    {
        get
        {
            return _rotateY;
        }

        set
        {
            _rotateY = value;
        }
    }

    public float PosX
    {
        get
        {
            return _posX;
        }

        set
        {
            _posX = value;
        }
    }

    public float PosY
    {
        get
        {
            return _posY;
        }

        set
        {
            _posY = value;
        }
    }

    public float ContentPosX
    {
        get
        {
            return _contentPosX;
        }

        set
        {
            _contentPosX = value;
        }
    }

    public float ContentPosY
    {
        get
        {
            return _contentPosY;
        }

        set
        {
            _contentPosY = value;
        }
    }

    /// <summary>
    /// The row needs at least eight columns (0–7), or indexing throws. Empty numeric or enum
    /// columns leave 0 or the enum's zero value, and the sprite name in column 2 is copied even
    /// when empty.
    /// </summary>
    public DialogConfig Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            _index = int.Parse(_strList[0]);
        }
        if (string.IsNullOrEmpty(_strList[1]) == false)
        {
            _atlasType = ExMethod.Convert2EnumType<ATLAS_TYPE>(_strList[1]);
        }
        _spriteName = _strList[2];
        if (string.IsNullOrEmpty(_strList[3]) == false)
        {
            // InvariantCulture fixes '.' as the decimal separator on any device locale, so "-0.25"
            // parses to -0.25f. A comma decimal could not be used anyway, since it would split the
            // column.
            _rotateY = float.Parse(_strList[3], CultureInfo.InvariantCulture);
        }
        if (string.IsNullOrEmpty(_strList[4]) == false)
        {
            _posX = float.Parse(_strList[4], CultureInfo.InvariantCulture);
        }
        if (string.IsNullOrEmpty(_strList[5]) == false)
        {
            _posY = float.Parse(_strList[5], CultureInfo.InvariantCulture);
        }
        if (string.IsNullOrEmpty(_strList[6]) == false)
        {
            // The content offsets are stored separately from PosX and PosY, and nothing here
            // combines them.
            _contentPosX = float.Parse(_strList[6], CultureInfo.InvariantCulture);
        }
        if (string.IsNullOrEmpty(_strList[7]) == false)
        {
            _contentPosY = float.Parse(_strList[7], CultureInfo.InvariantCulture);
        }
        return this;
    }

    public override string ToString()
    {
        // The float values are formatted with the current culture here, unlike the invariant
        // parsing in Init.
        return Index + "\t" + AtlasType + "\t" + SpriteName + "\t" + RotateY + "\t" + PosX + "\t" + PosY + "\t" + ContentPosX + "\t" + ContentPosY;
    }
}
