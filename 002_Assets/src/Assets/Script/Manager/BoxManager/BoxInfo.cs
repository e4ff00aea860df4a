/*
 * BoxInfo holds one box type's display strings and a reward table keyed by chip type. BoxUnitInfo
 * holds one chip type's selection weight and a table from count to weight. Both pick an entry by
 * cumulative weight: they walk their dictionary, adding up weights until the running total reaches
 * the roll.
 */
using System.Collections.Generic;

public class BoxInfo
{
    public BoxType BType
    {
        get;
        protected set;
    }
    public string Name
    {
        get;
        protected set;
    }
    public string Desc
    {
        get;
        protected set;
    }
    public IDictionary<ChipType, BoxUnitInfo> BoxInfoMap;

    public BoxInfo( BoxType _bType, string _name, string _desc )
    {
        BType = _bType;
        Name = _name;
        Desc = _desc;
    }

    public BoxInfo( string _bTypeName, string _name, string _desc )
    {
        BType = ExMethod.Convert2EnumType<BoxType>(_bTypeName);
        Name = _name;
        Desc = _desc;
    }

    public void SetInfoMap(IDictionary<ChipType, BoxUnitInfo> _boxInfoMap)
    {
        this.BoxInfoMap = _boxInfoMap;
    }

    public BoxUnitInfo RndUnit( int _pro )
    {
        int _temp = 0;
        // For example, with weights 30, 50 and 20 in enumeration order, rolls 0–30 pick the first
        // entry, 31–80 the second and 81–100 the third. A roll above the total returns null. The
        // order is the dictionary's enumeration order.
        foreach (var kv in BoxInfoMap)
        {
            _temp += kv.Value.Pro;
            if (_pro <= _temp)
            {
                return kv.Value;
            }
        }

        return null;
    }

    public override string ToString()
    {
        string _str = BType.ToString() + "\t\t" + Name + "\t\t" + Desc + "\n";
        foreach (var kv in BoxInfoMap)
        {
            _str += "\t\t" + kv.Key.ToString() + "\t\t" + kv.Value.ToString() + "\n";
        }

        return _str;
    }
}

public class BoxUnitInfo
{
    public ChipType CType
    {
        get;
        protected set;
    }
    public int Pro
    {
        get;
        protected set;
    }
    public string Name
    {
        get;
        protected set;
    }
    public IDictionary<int, int> CountProMap;

    public BoxUnitInfo( ChipType _cType, int _pro, string _name )
    {
        CType = _cType;
        Pro = _pro;
        Name = _name;
    }

    public BoxUnitInfo( string _cTypeName, string _pro, string _name )
    {
        CType = ExMethod.Convert2EnumType<ChipType>(_cTypeName);
        // int.Parse throws on empty or non-numeric text, which includes the string.Empty default
        // that the XML loader passes when Pro is missing.
        Pro = int.Parse(_pro);
        Name = _name;
    }

    public void SetProMap(IDictionary<int, int> _countProMap)
    {
        this.CountProMap = _countProMap;
    }

    public int RndCount(int _pro)
    {
        int _temp = 0;
        // Same cumulative walk over the counts. It returns 0 when the roll exceeds the summed
        // weights, for example weights totalling 90 and a roll of 95.
        foreach (var kv in CountProMap)
        {
            _temp += kv.Value;
            if (_pro <= _temp)
            {
                return kv.Key;
            }
        }

        return 0;
    }

    public override string ToString()
    {
        string _str = CType.ToString() + "\t\t" + Pro.ToString() + "\n";
        foreach (var kv in CountProMap)
        {
            _str += "\t\t" + kv.Key + "\t\t" + kv.Value + "\n";
        }

        return _str;
    }
}
