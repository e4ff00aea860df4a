/*
 * Rule panel that stores itself in the static `m_pIns` on `Awake` and looks up its
 * `FunnyRankRuleViewManager` from the same `GameObject` on first use. Return brings back the
 * previous panel and then refreshes the view.
 */
using UnityEngine;

public class CurFunnyRankRuleLogic : BaseWin
{
	
	public static CurFunnyRankRuleLogic m_pIns = null;	

	private FunnyRankRuleViewManager _curFunnyRankRuleView = null;
	
	private void Awake(){
		m_pIns = this;
	}
	
	private FunnyRankRuleViewManager curFunnyRankRuleView
	{
		get{
			if( null == _curFunnyRankRuleView)
			{
				// Cached after the first lookup. It stays null, and the next call searches again,
				// if the component is absent.
				_curFunnyRankRuleView = this.GetComponent<FunnyRankRuleViewManager>();	
			}
			
			return _curFunnyRankRuleView;
		}
	}
	
	public void Invoke_Return(){
		
		UILogic.m_pIns.BringLastPanelIn();
		this.curFunnyRankRuleView.RefreshShow();
	}
	
	public void RefreshShow(){
		
		this.curFunnyRankRuleView.RefreshShow();
	}
}
