/*
 * Tracks a kill multiplier for a run. Each kill adds to a monster count. Whenever the count
 * reaches the current level's Monsters4Level, the count is reduced by that amount and the level
 * rises, up to the last entry of the 30-entry table. Every count change reports the old and new
 * count and table entry through OnMonsterChangeDelegate, which MultipleView uses to animate.
 * Levels are 1-based, so level n reads MultipleDataLst[n - 1], and Init must set a level of at
 * least 1 before the other calls.
 */
using System;
using System.Collections.Generic;
#region
/// <summary>
/// 每X个怪兽加
/// </summary>
public struct MultipleData
{
    public int Level;
    public int Monsters4Level;
    public float Ratio;

    public MultipleData Init(int _level, int _monsters4Level, float _ratio)
    {
        Level = _level;
        Monsters4Level = _monsters4Level;
        Ratio = _ratio;
        return this;
    }
}
#endregion

public class MultipleSystem
{
    private int multipleLevel;
    private int curMonsterCount;
    private MultipleData curMultipleData;
    private IList<MultipleData> multipleDataLst;

    /// <summary>
    /// Called as (old count, old entry, new count, new entry) after every count change, including
    /// clamped or unchanged ones.
    /// </summary>
    public Action<int, MultipleData, int, MultipleData> OnMonsterChangeDelegate;

    private MultipleSystem()
    {
    }

    public int MultipleLevel
    {
        get { return multipleLevel; }
        private set
        {
            // The entry is refreshed only when the level changes; values above the table size
            // clamp, so 31 becomes 30.
            if (multipleLevel != value)
            {
                multipleLevel = value;
                if (multipleLevel > MultipleDataLst.Count)
                {
                    multipleLevel = MultipleDataLst.Count;
                }
                curMultipleData = MultipleDataLst[multipleLevel - 1];
            }
        }
    }

    public bool IsMaxLevel
    {
        get { return multipleLevel == MultipleDataLst.Count; }
    }

    public int CurMonsterCount
    {
        get { return curMonsterCount; }
        private set
        {
            var oriMonsterCount = curMonsterCount;
            var oriData = curMultipleData;
            if (value >= 0)
            {
                curMonsterCount = value;
                // Example: level 1 needs 3, so count 2 plus one kill gives 3, which becomes count
                // 0 at level 2, which needs 4. At the top level the loop still subtracts 10 per
                // pass, so the count wraps instead of growing.
                while (curMonsterCount >= curMultipleData.Monsters4Level) //满足升级条件
                {
                    curMonsterCount -= curMultipleData.Monsters4Level;
                    MultipleLevel++;
                }
            }
            else
            {
                // Negative values clamp to 0 and never lower the level.
                curMonsterCount = 0;
            }
            if (OnMonsterChangeDelegate != null) OnMonsterChangeDelegate.Invoke(oriMonsterCount, oriData, curMonsterCount, curMultipleData);
        }
    }

    public IList<MultipleData> MultipleDataLst
    {
        get
        {
            if (multipleDataLst == null)
            {
                multipleDataLst = new List<MultipleData>
                {
                    new MultipleData().Init(1, 3, 1f),
                    new MultipleData().Init(2, 4, 1.2f),
                    new MultipleData().Init(3, 5, 1.4f),
                    new MultipleData().Init(4, 6, 1.6f),
                    new MultipleData().Init(5, 7, 1.8f),
                    new MultipleData().Init(6, 8, 2f),
                    new MultipleData().Init(7, 9, 2.2f),
                };
                // Levels 8 to 30 each need 10 monsters, and the ratio rises 0.2 per level: 2.4 at
                // level 8 and 6.8 at level 30.
                for (var i = 8; i <= 30; i++)
                {
                    multipleDataLst.Add(new MultipleData().Init(i, 10, 2.4f + (i - 8) * 0.2f));
                }
            }
            return multipleDataLst;
        }
    }

    public void Init(int _baseLevel, int _scoreLevel)
    {
        // Sets the starting level from the two inputs, then resets the count, which notifies the
        // delegate.
        MultipleLevel = _baseLevel + _scoreLevel; //倍数增长起始
        CurMonsterCount = 0;
    }

    public void AttackOne()
    {
        CurMonsterCount++;
    }

    public void BeAttacked()
    {
        CurMonsterCount--;
    }

    public void WhenDead()
    {
        CurMonsterCount = 0;
    }

    public int ComputeMultipleScore(int _baseScore)
    {
        // Truncates toward zero: base 7 at level 2, ratio 1.2, gives 8.
        return (int)(_baseScore * MultipleDataLst[MultipleLevel - 1].Ratio);
    }

    public MultipleData GetMultipleData(int _multipleLevel)
    {
        // Takes a 0-based index, not a level; indices at or past the end return the last entry.
        if (_multipleLevel >= MultipleDataLst.Count)
        {
            return MultipleDataLst[MultipleDataLst.Count - 1];
        }
        return MultipleDataLst[_multipleLevel];
    }
}
