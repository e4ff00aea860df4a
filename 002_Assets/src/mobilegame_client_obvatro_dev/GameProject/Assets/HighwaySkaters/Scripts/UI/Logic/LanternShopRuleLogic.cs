/*
 * Rule page for the lantern shop. Awake publishes the instance through m_pIns so the shop panel
 * can refresh it, and both refresh and return go to a LanterShopRuleView on the same object, found
 * on first use and cached.
 */
using UnityEngine;

public class LanternShopRuleLogic : BaseWin {

    public static LanternShopRuleLogic m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    LanterShopRuleView _curLanterShopRuleView;
    LanterShopRuleView curLanterShopRuleView
    {
        get
        {
            if (null == _curLanterShopRuleView)
            {
                _curLanterShopRuleView = GetComponent<LanterShopRuleView>();
            }
            return _curLanterShopRuleView;
        }
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
        curLanterShopRuleView.RefreshShow();
    }

    public void RefreshShow()
    {
        curLanterShopRuleView.RefreshShow();
    }
}
