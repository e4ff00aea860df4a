/*
 * Keeps gold, gem and score totals for a chest monster run. Each value is stored in its Encrypt
 * form and returned through Decrypt, and Reset zeroes all three through the setters.
 */
using UnityEngine;

public class ChestMonsterStatisticsInfo
{
    private int gold;
    private int gem;
    private int score;

    public ChestMonsterStatisticsInfo(int _gold = 0, int _gem = 0, int _score = 0)
    {
        Gold = _gold;
        Gem = _gem;
        Score = _score;
    }

    public int Gold
    {
        get { return gold.Decrypt(); }
        set
        {
            // Comparing the encrypted forms skips the write when the value is unchanged.
            if (gold != value.Encrypt())
                gold = value.Encrypt();
        }
    }//金币

    public int Gem
    {
        get { return gem.Decrypt(); }
        set
        {
            if (gem != value.Encrypt())
                gem = value.Encrypt();
        }
    }//宝石

    public int Score//分数
    {
        get { return score.Decrypt(); }
        set
        {
            if (score != value.Encrypt())
                score = value.Encrypt();
        }
    }

    public void Reset()
    {
        Gold = 0;
        Gem = 0;
        Score = 0;
    }
}
