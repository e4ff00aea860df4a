/*
 * Holds one entity row keyed by a ChipType: a name, a description, an atlas and sprite name, and
 * an integer width. Init reads six comma-separated columns by position and returns the instance,
 * and ToString prints the fields tab-separated in the same order.
 */
using UnityEngine;
using System;

/// <summary>
/// 实体配置表
/// </summary>
public class EntityConfig : IClassInit<EntityConfig>
{
    /// <summary>
    ///  实体类型
    /// </summary>
    private ChipType _entityType;

    /// <summary>
    ///  实体名称
    /// </summary>
    private string _entityName;

    /// <summary>
    ///  实体描述
    /// </summary>
    private string _entityDesc;

    /// <summary>
    ///  图集
    /// </summary>
    private ATLAS_TYPE _atlasType;

    /// <summary>
    ///  图片
    /// </summary>
    private string _spriteName;

    /// <summary>
    ///  长度
    /// </summary>
    private int _width;

    public EntityConfig()
    {

    }

    public ChipType EntityType
    {
        get
        {
            return _entityType;
        }

        set
        {
            _entityType = value;
        }
    }

    public string EntityName
    {
        get
        {
            return _entityName;
        }

        set
        {
            _entityName = value;
        }
    }

    public string EntityDesc
    {
        get
        {
            return _entityDesc;
        }

        set
        {
            _entityDesc = value;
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

    public int Width
    {
        get
        {
            return _width;
        }

        set
        {
            _width = value;
        }
    }

    /// <summary>
    /// Columns 1, 2 and 4 are copied as text even when empty. Columns 0, 3 and 5 are converted only
    /// when non-empty, otherwise the field keeps its default. Fewer than six columns throws
    /// IndexOutOfRangeException, and a description containing a comma shifts the sprite name and
    /// width into the wrong columns.
    /// </summary>
    public EntityConfig Init(string _param)
    {
        string[] _strList = _param.Split(',');
        if (string.IsNullOrEmpty(_strList[0]) == false)
        {
            _entityType = ExMethod.Convert2EnumType<ChipType>(_strList[0]);
        }
        _entityName = _strList[1];
        _entityDesc = _strList[2];
        if (string.IsNullOrEmpty(_strList[3]) == false)
        {
            _atlasType = ExMethod.Convert2EnumType<ATLAS_TYPE>(_strList[3]);
        }
        _spriteName = _strList[4];
        if (string.IsNullOrEmpty(_strList[5]) == false)
        {
            // Example: a final column of "120" sets Width to 120, while "" leaves it at 0.
            _width = int.Parse(_strList[5]);
        }
        return this;
    }

    public override string ToString()
    {
        return EntityType + "\t" + EntityName + "\t" + EntityDesc + "\t" + AtlasType + "\t" + SpriteName + "\t" + Width;
    }
}
