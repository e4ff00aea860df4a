/*
 * Holds one PK run's gold, gem, score, monster kill count and distance, and raises a per-field
 * change event with the new value whenever a setter actually changes what is stored. The four
 * integer counters are kept in the form returned by Encrypt and are turned back through Decrypt on
 * every read, while the distance is a plain float. Reset zeroes all five through their setters, so
 * subscribers hear about each field that was not already zero.
 */
using System;

[Serializable]
public class PKStatisticsInfo
{
    /// <summary>
    /// Holds the encrypted form; read it through Gold rather than directly.
    /// </summary>
    private int gold;
    private int gem;
    private int score;
    private int monsterKill;
    private float length;
    /// <summary>
    /// Each argument goes through its property setter; _length is an int widened to the float
    /// Length.
    /// </summary>
    public PKStatisticsInfo(int _gold = 0, int _gem = 0, int _score = 0, int _monsterKill = 0, int _length = 0)
    {
        this.Gold = _gold;
        this.Gem = _gem;
        Score = _score;
        MonsterKill = _monsterKill;
        Length = _length;
    }
    public event Action<int> OnGoldChangeEvent;//金币改变事件
    public int Gold
    {
        get { return gold.Decrypt(); }
        set
        {
            // The comparison is made on the encrypted form, and the event fires only after the
            // field is updated, so a handler reading Gold sees the new value.
            if (gold != value.Encrypt())
            {
                gold = value.Encrypt();
                if (OnGoldChangeEvent != null)
                {
                    OnGoldChangeEvent(value);
                }
            }
        }
    }

    public event Action<int> OnGemChangeEvent;//点券改变事件
    public int Gem
    {
        get { return gem.Decrypt(); }
        set
        {
            if (gem != value.Encrypt())
            {
                gem = value.Encrypt();
                if (OnGemChangeEvent != null)
                {
                    OnGemChangeEvent(value);
                }
            }
        }
    }

    public event Action<int> OnScoreChangeEvent;//积分改变事件
    public int Score
    {
        get { return score.Decrypt(); }
        set
        {
            if (score != value.Encrypt())
            {
                score = value.Encrypt();
                if (OnScoreChangeEvent != null)
                {
                    OnScoreChangeEvent(value);
                }
            }
        }
    }

    public event Action<int> OnMonsterKillChangeEvent;//击杀数改变事件
    public int MonsterKill
    {
        get { return monsterKill.Decrypt(); }
        set
        {
            if (monsterKill != value.Encrypt())
            {
                monsterKill = value.Encrypt();
                if (OnMonsterKillChangeEvent != null)
                {
                    OnMonsterKillChangeEvent(value);
                }
            }
        }
    }

    public event Action<int> OnLengthChangeEvent;
    public float Length
    {
        get { return length; }
        set
        {
            if (length != value)
            {
                length = value;
                if (OnLengthChangeEvent != null)
                {
                    // Subscribers get the distance truncated toward zero, e.g. 12.7 arrives as 12,
                    // so a change from 12.2 to 12.7 still fires, with 12 both times.
                    OnLengthChangeEvent((int)value);
                }
            }
        }
    }

    public override string ToString()
    {
        return ("Gold = " + Gold + "\t\tGem = " + Gem + "\t\tScore = " + Score +
                        "\t\tMonsterKill = " + MonsterKill + "\t\tLength = " + Length);
    }

    public void Reset()
    {
        Gold = 0;
        Gem = 0;
        MonsterKill = 0;
        Length = 0;
        Score = 0;
    }

}
