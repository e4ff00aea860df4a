/*
 * Plain data holders for one boss tier's attack tuning: cooldown and bomb-count ranges, allowed
 * weapon types and a FightBackPro value. Range<T> only stores Min and Max, which cannot change
 * after construction, and it does not check that Min ≤ Max.
 */
using System;
using System.Collections.Generic;

public class BossAttackInfo
{
    public ConfigBossType BossLevel;

    public Range<float> AttackCD;

    public Range<int> BombCount;

    public IList<BossWeaponType> BombTypeLst;

    public float FightBackPro;

    public BossAttackInfo(ConfigBossType _bossLevel, Range<float> _attackCD, Range<int> _bombCount,
                          IList<BossWeaponType> _bombTypeLst, float _pro)
    {
        BossLevel = _bossLevel;
        AttackCD = _attackCD;
        BombCount = _bombCount;
        BombTypeLst = _bombTypeLst;
        FightBackPro = _pro;
    }
}

public class Range<T>
{
    public Range(T _min, T _max)
    {
        Min = _min;
        Max = _max;
    }

    public T Min { get; private set; }

    public T Max { get; private set; }
}
