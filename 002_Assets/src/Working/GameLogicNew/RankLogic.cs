/*
 * Tracks the player's best ranking among the configured rivals, saves it through LocalInfoLogic,
 * and turns a run's score into ranking gains and rewards. Init loads the saved values.
 * WhetherRankingRise moves BestRank up while the score beats the entry ahead, keeping the old
 * value in LastRank, and AcceptRankRiseAward then pays for each entry passed between the two.
 * GetCurItemList builds the leaderboard rows once and caches them.
 */
using UnityEngine;
using System.Collections.Generic;


public class RankLogic : MonoBehaviour
{
    public static RankLogic m_pIns;

    static int INITIALRANKING = 6;//初始排名 机器人 

    private int bestRank;//当前人物的最佳排名（数值越小排名越靠前）
    private int bestRole;
    public int LastRank = 10;//上次保存的排名  最佳排名升序反应在这里 bestRank数值减少
    private List<RankItemInfo> itemList;


    void Awake()
    {
        m_pIns = this;
    }


    public int BestRank
    {
        get { return bestRank; }
        set
        {
            // Only a real change is saved and sets ForceSeeRank, so assigning the same ranking
            // again has no effect.
            if (value != bestRank)
            {
                bestRank = value;
                LocalInfoLogic.m_pIns.SetInt("BestRank", value);
                GameRunningData.m_pIns.ForceSeeRank = true;
            }
        }
    }


    public int BestRole
    {
        get { return bestRole; }
        set
        {
            bestRole = value;
            LocalInfoLogic.m_pIns.SetInt("BestRole", value);
        }
    }

    public void Init()
    {
        BestRank = LocalInfoLogic.m_pIns.GetInt("BestRank", INITIALRANKING);
        BestRole = LocalInfoLogic.m_pIns.GetInt("BestRole", 1);
        LastRank = BestRank;
        // Cleared because the BestRank assignment above changes it from its default of 0 and so
        // sets ForceSeeRank, which loading should not do.
        GameRunningData.m_pIns.ForceSeeRank = false;
    }

    //结算排名 得知是否排名上升  更新排名上升时 记录上升次数
    public void WhetherRankingRise()
    {
        int _curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score; //当前成绩
        LastRank = BestRank; // BestRank 机器人中的的排名 减一表示 前面有几个机器人

        if (BestRank <= 1)
        { return; }

        // Strict comparison: equalling a rival's score does not pass it. Example from ranking 6
        // with score 60000: it beats 10000 at index 4 (rank 5), beats 50000 at index 3 (rank 4)
        // and fails 200000 at index 2, leaving LastRank 6 and BestRank 4.
        while (_curScore > RankInfo.RankConfigLst[BestRank - 2].Score)
        {
            

            BestRank = BestRank - 1;

            //不够超前 break
            if (BestRank <= 1)
            {
                // Ranking 1 has no entry ahead and index BestRank - 2 would be -1, so the climb
                // must stop here.
                break;
            }
        }
    }

    //依次领取每次排名上升的奖励
    public void AcceptRankRiseAward()
    {
        // Pays the entry passed at each step; with LastRank 6 and BestRank 4 it pays indexes 4 and
        // 3. Call it after WhetherRankingRise; nothing is paid when the two are equal.
        for (int i = LastRank; i > BestRank; i--)
        {
            RankAward _rw = RankInfo.RankConfigLst[i - 2].Award;  //-2 因为BestRank起始为1
            GameRunningData.m_pIns.UpdateGold(_rw.Coin);
            GameRunningData.m_pIns.UpdateGem(_rw.Gem);

            if (_rw.Item != null)
            {
                for (int j = 0; j < _rw.Item.Length; j++)
                {
                    ItemClassManager.m_pIns.ItemRunningObj.GetItem(_rw.Item[j].DType, _rw.Item[j].DCount, true);
                }
            }

            if (_rw.ChipObj != null)
            {
                GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)_rw.ChipObj.CType, _rw.ChipObj.CCount);
            }
        }
    }

    public List<RankItemInfo> GetCurItemList(Transform _root, RankItemInfo _rankItemPrefab)
    {
        // Built only on the first call; later calls return the same rows even if BestRank has
        // changed since.
        if (itemList == null)
        {
            initItemList(_root, _rankItemPrefab);
        }

        return itemList;
    }

    private void initItemList(Transform _root, RankItemInfo _rankItemPrefab)
    {
        itemList = new List<RankItemInfo>();

        int _value = 0;//用于记录自己的排名是否已插入
        // One row per rival plus one for the player.
        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)
        {
            RankItemInfo _itemObj = null;

            _itemObj = GameObject.Instantiate<RankItemInfo>(_rankItemPrefab, Vector3.zero, Quaternion.identity); //加载对应的物体
           

            // After the player's row is placed, _value becomes 1 so later rows read the rival one
            // index back; with BestRank 4, rows 0 to 2 show rivals 0 to 2, row 3 the player, and
            // rows 4 and 5 rivals 3 and 4.
            if (BestRank - 1 == i) //if equal ,set the seft info
            {
                _itemObj.InitItemDec("Icon_Num" + (i + 1), "Role1", "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score, true);
                _value = 1;
            }
            else
            {
                _itemObj.InitItemDec("Icon_Num" + (i + 1), RankInfo.RankConfigLst[i-_value].IconName, RankInfo.RankConfigLst[i - _value].Name, RankInfo.RankConfigLst[i - _value].Score, false);
            }
            _itemObj.ResizeRankIcon(i);
            _itemObj.transform.parent = _root;
            // Rows stack downward 60 units apart, starting at y 40.
            _itemObj.transform.localPosition = new Vector3(0, 40 - 60 * i, 0);
            _itemObj.transform.localScale = Vector3.one;
            itemList.Add(_itemObj);
           
        }
    }
}
