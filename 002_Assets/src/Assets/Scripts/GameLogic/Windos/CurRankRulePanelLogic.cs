/*
 * Rule panel that stores itself in the static `m_pIns` on `Awake` and looks up its
 * `RankRuleViewManager` on first use. Return restores the previous panel and then refreshes the
 * view.
 */
using UnityEngine;

public class CurRankRulePanelLogic : BaseWin
{

	public static CurRankRulePanelLogic m_pIns = null;	

	private RankRuleViewManager _curRankRuleView = null;
	
	private void Awake(){
		m_pIns = this;
	}
	
	private RankRuleViewManager curRankRuleView
	{
		get{
			if( null == _curRankRuleView)
			{
				_curRankRuleView = this.GetComponent<RankRuleViewManager>();	
			}
			
			return _curRankRuleView;
		}
	}
	
	public void Invoke_Return(){
		
		UILogic.m_pIns.BringLastPanelIn();
		this.curRankRuleView.RefreshShow();
	}
	
	public void RefreshShow(){
		
		this.curRankRuleView.RefreshShow();
	}
}
