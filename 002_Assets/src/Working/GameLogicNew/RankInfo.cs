/*
 * Builds the fixed list of rival entries once, in the static constructor; each entry holds an icon
 * name, a display name, a score to beat and a reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankInfo
{
    public static List<EveryRankingInfo> RankConfigLst = null;

    public struct EveryRankingInfo
    {
        public string IconName;
        public string Name;
        public int Score;
        public RankAward Award;


        public EveryRankingInfo(string _iconName,string _name, int _score, RankAward _award)
        {
            IconName = _iconName;
            Name = _name;
            Score = _score;
            Award = _award;
        
        }
    }
        static RankInfo()
    {

    #region 初始化每次排行上升的 奖励数据

        // Entries run from highest score to lowest, so index 0 is ranking 1 and the entry directly
        // ahead of a player at ranking r sits at index r - 2; RankLogic relies on this order and
        // on there being five entries, one fewer than its starting ranking of 6.
        List<EveryRankingInfo> _lstConfig = new List<EveryRankingInfo>();

        _lstConfig.Add(new EveryRankingInfo("Role1", "图图", 1000000, new RankAward(45000, 80, new RankAward.ItemInfo[] { new RankAward.ItemInfo(GameLogicNew.ItemLogic.ItemType.IPDash, 3), new RankAward.ItemInfo(GameLogicNew.ItemLogic.ItemType.IPShield, 3), new RankAward.ItemInfo(GameLogicNew.ItemLogic.ItemType.IPHealHP, 3) }, null)));
        _lstConfig.Add(new EveryRankingInfo("Role4", "壮壮", 500000, new RankAward(20000, 40, null, null)));
        _lstConfig.Add(new EveryRankingInfo("Role6", "小美",  200000, new RankAward(10000, 20, null, null)));
        _lstConfig.Add(new EveryRankingInfo("Role5", "刷子", 50000, new RankAward(3000, 0, null, new ChipInfo(ChipType.XiaoMingChip, 40))));
        _lstConfig.Add(new EveryRankingInfo("Role3", "图图妈妈", 10000, new RankAward(1000, 0, null, new ChipInfo(ChipType.MotherChip, 20))));
    
        RankConfigLst = _lstConfig;


#endregion
    }
}
