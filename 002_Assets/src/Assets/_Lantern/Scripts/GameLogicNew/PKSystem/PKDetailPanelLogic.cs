/*
 * Detail panel that calls RefreshShow on the PKDetailViewManager on its own GameObject each time
 * it is enabled. When its TweenPosition finishes, it asks PopPackageLogic to refresh the UI under
 * refreshRootObj, and its return button brings back the previous panel.
 */
using UnityEngine;

public class PKDetailPanelLogic : BaseWin
{
    private PKDetailViewManager _curPKDetailView;
    private PKDetailViewManager curPKDetailView
    {
        get
        {
            if (null == _curPKDetailView)
            {
                _curPKDetailView = GetComponent<PKDetailViewManager>();
            }
            return _curPKDetailView;
        }
    }

    [SerializeField]
    private GameObject refreshRootObj;

    private void Awake()
    {
        init();
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    private void init()
    {
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, delegate {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRootObj);
        });
    }

    private void OnEnable()
    {
        curPKDetailView.RefreshShow();
    }
}
