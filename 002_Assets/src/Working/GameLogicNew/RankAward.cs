/*
 * Plain data for the reward given when the player passes one ranking entry: coins, gems, optional
 * items and an optional chip.
 */
using UnityEngine;

public class RankAward
{

    public int TypeNumber = 0;    //表示前面有几种奖励，before read the award

    public RankAward(int _coin, int _gem, ItemInfo[] _item, ChipInfo _chipInfo)
    {
        Coin = _coin;
        Gem = _gem;
        // Item and ChipObj may be null when a rank gives none; AcceptRankRiseAward checks both
        // before use.
        Item = _item;
        ChipObj = _chipInfo;
    }

    public int Coin { get; protected set; }
    public int Gem { get; protected set; }
    public ItemInfo[] Item { get; protected set; }
    public ChipInfo ChipObj { get; protected set; }

    public struct ItemInfo
    {
        public int DType;
        public int DCount;

        public ItemInfo(int _iType, int _iCount)
        {
            DType = _iType;
            DCount = _iCount;
        }
    }
}
