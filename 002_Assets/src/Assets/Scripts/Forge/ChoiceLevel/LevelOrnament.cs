// 关卡地图装饰物 CSV/LevelOrnament：LevelID,Type,BoxIndex,PrefabName,Offset
public class LevelOrnament : IClassInit<LevelOrnament>
{
    public int LevelID { get; private set; }
    public LEVEL_AWARD_TYPE Type { get; private set; }
    public int BoxIndex { get; private set; }
    public string PrefabName { get; private set; }
    public int Offset { get; private set; }

    public LevelOrnament Init(string _param)
    {
        // Needs at least five comma fields. Empty numeric or type fields keep their defaults, so
        // "3,,2,Tree,10" leaves Type at its default.
        string[] _strList = _param.Split(',');
        if (!string.IsNullOrEmpty(_strList[0])) LevelID = int.Parse(_strList[0]);
        if (!string.IsNullOrEmpty(_strList[1])) Type = _strList[1].Convert2EnumType<LEVEL_AWARD_TYPE>();
        if (!string.IsNullOrEmpty(_strList[2])) BoxIndex = int.Parse(_strList[2]);
        // Taken as it is, even when empty.
        PrefabName = _strList[3];
        if (!string.IsNullOrEmpty(_strList[4])) Offset = int.Parse(_strList[4]);
        return this;
    }
}
