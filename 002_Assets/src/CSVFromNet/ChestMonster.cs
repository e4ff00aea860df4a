/*
 * Turns each CSV row of chest monster data into a ChestMonsterInfo by splitting its
 * semicolon-separated fields into lists, pairs and numbers, and ChestMonsterConfig loads the CSV
 * on construction and indexes the results by Id. Fixed-arity fields throw if they have too few
 * parts or fail to parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class ChestMonsterInfo
{
    public int Id;
    public string Name;
    public int HP;
    public IList<StudyItemType> DestCollectType;
    public IList<StudyItemType> DropRewardType;
    public KeyValuePair<int, int> RangeDis2Show;
    public float StartRunDistance;
    public int DropCoinsNumWhenStartRun;
    public int EachCoinValue;
    public int DeltaDisBetweenCoins;
    public float ConstantTime;
    public float SlowDownTime;
    public float SlowDownRate;
    public IList<float> RazzTimeLst;
    public KeyValuePair<StudyItemType, int> DeadDropReward;
    public int FightMode;

    /// <summary>
    /// Id is set last, after every other field has parsed.
    /// </summary>
    public ChestMonsterInfo(ChestMonsterProperty data)
    {
        Name = data.CMT;
        HP = data.HP;
        DestCollectType = new List<StudyItemType>();
        // Empty entries are skipped, so a trailing semicolon adds no extra item.
        string[] neededLst = data.DestType.Split(';');
        for (int i = 0; i < neededLst.Length; i++)
        {
            if (String.IsNullOrEmpty(neededLst[i])) continue;
            DestCollectType.Add(neededLst[i].Convert2EnumType<StudyItemType>());
        }

        DropRewardType = new List<StudyItemType>();
        string[] rewardLst = data.RewardType.Split(';');
        for (int i = 0; i < rewardLst.Length; i++)
        {
            if (String.IsNullOrEmpty(rewardLst[i])) continue;
            DropRewardType.Add(rewardLst[i].Convert2EnumType<StudyItemType>());
        }

        string[] dists = data.Distance.Split(';');
        // Needs at least two parts; "10;50" gives the pair (10, 50).
        RangeDis2Show = new KeyValuePair<int, int>(int.Parse(dists[0]), int.Parse(dists[1]));

        StartRunDistance = data.RunAwayDistance;
        // Three parts in order: coin count, value per coin, distance between coins.
        string[] runawayCoins = data.StartRunAwayDropCoin.Split(';');
        DropCoinsNumWhenStartRun = int.Parse(runawayCoins[0]);
        EachCoinValue = int.Parse(runawayCoins[1]);
        DeltaDisBetweenCoins = int.Parse(runawayCoins[2]);

        string[] rateCosTime = data.RateTime.Split(';');
        // Invariant culture keeps '.' as the decimal point whatever the device locale.
        ConstantTime = float.Parse(rateCosTime[0], CultureInfo.InvariantCulture);
        SlowDownTime = float.Parse(rateCosTime[1], CultureInfo.InvariantCulture);

        RazzTimeLst = new List<float>();
        string[] razzLst = data.Razz.Split(';');
        for (int i = 0; i < razzLst.Length; i++)
        {
            if (String.IsNullOrEmpty(razzLst[i])) continue;
            RazzTimeLst.Add(float.Parse(razzLst[i], CultureInfo.InvariantCulture));
        }

        SlowDownRate = data.RatePro;

        // First part names the item type, second gives the amount.
        string[] dead = data.DeadReward.Split(';');
        DeadDropReward = new KeyValuePair<StudyItemType, int>(dead[0].Convert2EnumType<StudyItemType>(),
            int.Parse(dead[1]));
        FightMode = data.FightMode;
        Id = data.Id;
    }
}

public class ChestMonsterConfig
{
    public IDictionary<int, ChestMonsterInfo> ChestMonsterInfoMap;

    private IList<ChestMonsterProperty> _chestMonsterPropertys;

    public ChestMonsterConfig()
    {
        // The map is always null here, so every construction loads the CSV.
        if (ChestMonsterInfoMap == null)
        {
            ChestMonsterInfoMap = new Dictionary<int, ChestMonsterInfo>();
            loadCsvInfo();
        }
    }

    private void loadCsvInfo()
    {
        if (_chestMonsterPropertys == null)
        {
            _chestMonsterPropertys = CSVTools.LoadAndAnalyse<ChestMonsterProperty>("CSV/ChestMonster");
        }

        for (int i = 0; i < _chestMonsterPropertys.Count; i++)
        {
            ChestMonsterInfo info = new ChestMonsterInfo(_chestMonsterPropertys[i]);
            // Dictionary.Add throws if two rows share an Id.
            ChestMonsterInfoMap.Add(info.Id, info);
        }
    }
}
