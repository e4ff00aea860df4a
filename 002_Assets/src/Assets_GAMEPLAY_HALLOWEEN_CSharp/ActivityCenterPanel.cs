/*
 * Singleton panel that calls PopPackageLogic to refresh freshRoot each time its own TweenPosition
 * finishes, and closes by bringing the previous panel back.
 */
using UnityEngine;

public class ActivityCenterPanel : BaseWin 
{
	public static ActivityCenterPanel m_pIns = null;

    [SerializeField]
	private GameObject freshRoot;

	void Awake()
	{
		m_pIns = this;
		EventDelegate.Add(GetComponent<TweenPosition> ().onFinished, () => 
		          {
			PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
				});
	}
	
	public void Invoke_CloseThisPanel()
	{
		UILogic.m_pIns.BringLastPanelIn ();
	}
}
