/*
 * Parses one CSV row of fifteen comma-separated fields into an NPC opponent's settings. Floats are
 * read with the invariant culture, so a decimal point parses whatever the device locale; ints use
 * the current culture. The distance-to-dash-chance field is itself a list, split on ';' and ':'.
 */
using System.Collections.Generic;
using System.Globalization;

// 关卡NPC对手 CSV/LevelNPCConfig：LevelID,NpcType,SwitchCD,SwitchPro,AtkCD,FarDis,FollowCD,NpcHP,NpcAtk,RunSpeed,DeltaSpeed,ItemLevel,DistanceAndDashProMap("距离:概率;..."),DashTimeCount,NpcCloth
public class LevelNPCConfig : IClassInit<LevelNPCConfig>
{
    public int LevelID { get; private set; }
    public int NpcType { get; private set; }
    public float SwitchCD { get; private set; }
    public int SwitchPro { get; private set; }
    public float AtkCD { get; private set; }
    public int FarDis { get; private set; }
    public float FollowCD { get; private set; }
    public int NpcHP { get; private set; }
    public int NpcAtk { get; private set; }
    public float RunSpeed { get; private set; }
    public float DeltaSpeed { get; private set; }
    public int ItemLevel { get; private set; }
    public IDictionary<float, int> DistanceAndDashProMap { get; private set; }
    public float DashTimeCount { get; private set; }
    public CLOTH_INDEX_TYPE NpcCloth { get; private set; }

    public LevelNPCConfig Init(string _param)
    {
        string[] p = _param.Split(',');
        // Any missing or malformed field throws and leaves the object partly filled.
        LevelID = int.Parse(p[0]);
        NpcType = int.Parse(p[1]);
        SwitchCD = float.Parse(p[2], CultureInfo.InvariantCulture);
        SwitchPro = int.Parse(p[3]);
        AtkCD = float.Parse(p[4], CultureInfo.InvariantCulture);
        FarDis = int.Parse(p[5]);
        FollowCD = float.Parse(p[6], CultureInfo.InvariantCulture);
        NpcHP = int.Parse(p[7]);
        NpcAtk = int.Parse(p[8]);
        RunSpeed = float.Parse(p[9], CultureInfo.InvariantCulture);
        DeltaSpeed = float.Parse(p[10], CultureInfo.InvariantCulture);
        ItemLevel = int.Parse(p[11]);
        DistanceAndDashProMap = new Dictionary<float, int>();
        // "100:30;200:50;" gives {100:30, 200:50}. The empty piece after the trailing ';' is
        // skipped, and a repeated distance keeps its last value.
        foreach (string _pair in p[12].Split(';'))
        {
            if (string.IsNullOrEmpty(_pair)) continue;
            string[] _kv = _pair.Split(':');
            DistanceAndDashProMap[float.Parse(_kv[0], CultureInfo.InvariantCulture)] = int.Parse(_kv[1]);
        }
        DashTimeCount = float.Parse(p[13], CultureInfo.InvariantCulture);
        NpcCloth = p[14].Convert2EnumType<CLOTH_INDEX_TYPE>();
        return this;
    }
}
