/*
 * Shows the record screen's totals and single-run statistics. Each Bind method first writes the
 * current values into its labels. It then subscribes a handler to every matching change event, so
 * each label tracks its value from then on. Awake publishes the instance through the static
 * m_pIns. Each Bind call adds another full set of handlers, and this class never removes them.
 */
using UnityEngine;

public class RecordPanelLogic : MonoBehaviour
{
    void Awake()
    {
        m_pIns = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    #region 前往商店界面赋值

    /// <summary>
    /// Static instance, assigned in Awake. It is null before this object has awoken.
    /// </summary>
    public static RecordPanelLogic m_pIns = null;

	// Total
	public UILabel Coin_TotalTxt;
	public UILabel Gem_TotalTxt;
	public UILabel Score_TotalTxt;
	public UILabel Length_TotalTxt;
	public UILabel MonsterKill_TotalTxt;
    public UILabel ReviveCount_TotalTxt;
	public UILabel GamePlayCount_TotalTxt;
	// Single
	public UILabel Coin_SingleTxt;
	public UILabel Gem_SingleTxt;
	public UILabel Score_SingleTxt;
	public UILabel Length_SingleTxt;
	public UILabel MonsterKill_SingleTxt;
    public UILabel ReviveCount_SingleTxt;

    /// <summary>
    /// 用数据上的变化去影响UI
    /// </summary>
    /// <param name="_totalStatisticsInfo"></param>
	public void BindTotalStatisticsInfoShow(TotalStatistics _totalStatisticsInfo)
	{
		// 初始化时的显示
		ExMethod.SetText(Coin_TotalTxt, _totalStatisticsInfo.Gold);
		ExMethod.SetText(Gem_TotalTxt, _totalStatisticsInfo.Gem);
		ExMethod.SetText(Score_TotalTxt, _totalStatisticsInfo.Score);
		ExMethod.SetText(Length_TotalTxt, _totalStatisticsInfo.Length);
		ExMethod.SetText(MonsterKill_TotalTxt, _totalStatisticsInfo.MonsterKill);
        ExMethod.SetText(ReviveCount_TotalTxt, _totalStatisticsInfo.ReviveCount);
		ExMethod.SetText(GamePlayCount_TotalTxt, _totalStatisticsInfo.GamePlayCount);
		// 添加事件
		// >>Total
		_totalStatisticsInfo.OnGoldChangeEvent += (int obj) => {
			ExMethod.SetText(Coin_TotalTxt, obj);
		};
		_totalStatisticsInfo.OnGemChangeEvent += (int obj) => {
			ExMethod.SetText(Gem_TotalTxt, obj);
		};
		_totalStatisticsInfo.OnScoreChangeEvent += (int obj) => {
			ExMethod.SetText(Score_TotalTxt, obj);
		};
		_totalStatisticsInfo.OnLengthChangeEvent += (int obj) => {
			ExMethod.SetText(Length_TotalTxt, obj);
		};
		_totalStatisticsInfo.OnMonsterKillChangeEvent += (int obj) => {
			ExMethod.SetText(MonsterKill_TotalTxt, obj);
		};
        _totalStatisticsInfo.OnReviveCountChangeEvent += (int obj) =>
        {
            ExMethod.SetText(ReviveCount_TotalTxt, obj);
        };
		_totalStatisticsInfo.OnGamePlayCountChangeEvent += (int obj) => {
			ExMethod.SetText(GamePlayCount_TotalTxt, obj);
		};
	}

    /// <summary>
    /// 用数据上的变化去影响UI
    /// </summary>
    /// <param name="_singleStatisticsInfo"></param>
	public void BindSingleStatisticsInfoShow(SingleStatistics _singleStatisticsInfo)
	{
		// 初始化时候的显示
		ExMethod.SetText(Coin_SingleTxt, _singleStatisticsInfo.Gold);
		ExMethod.SetText(Gem_SingleTxt, _singleStatisticsInfo.Gem);
		ExMethod.SetText(Score_SingleTxt, _singleStatisticsInfo.Score);
		ExMethod.SetText(Length_SingleTxt, _singleStatisticsInfo.Length);
		ExMethod.SetText(MonsterKill_SingleTxt, _singleStatisticsInfo.MonsterKill);
        ExMethod.SetText(ReviveCount_SingleTxt, _singleStatisticsInfo.ReviveCount);
		// 添加事件
		_singleStatisticsInfo.OnGoldChangeEvent += (int obj) => {
			ExMethod.SetText(Coin_SingleTxt, obj);
		};
		_singleStatisticsInfo.OnGemChangeEvent += (int obj) => {
			ExMethod.SetText(Gem_SingleTxt, obj);
		};
		_singleStatisticsInfo.OnScoreChangeEvent += (int obj) => {
			ExMethod.SetText(Score_SingleTxt, obj);
		};
		_singleStatisticsInfo.OnLengthChangeEvent += (int obj) => {
			ExMethod.SetText(Length_SingleTxt, obj);
		};
		_singleStatisticsInfo.OnMonsterKillChangeEvent += (int obj) => {
			ExMethod.SetText(MonsterKill_SingleTxt, obj);
		};
        _singleStatisticsInfo.OnReviveCountChangeEvent += (int obj) =>
        {
            ExMethod.SetText(ReviveCount_SingleTxt, obj);
        };
	}

    #endregion


}
