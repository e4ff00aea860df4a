/**
 * 灯笼商店：子物体UIscrollView
 * 用于解决bug
 * 
 */

using UnityEngine;

public class LanterShopRuleView : MonoBehaviour {

    [SerializeField]
    protected UIScrollView scrollView;

	void Start () {
	
	}

    

    /// <summary>
    /// 解决滚动条内容展示不对称问题
    /// </summary>
    public void RefreshShow()
    {
        // After ResetPosition, toggling the GameObject off and on makes Unity run OnDisable and
        // OnEnable on its components, re-initialising the view from the reset position.
        scrollView.ResetPosition();
        scrollView.gameObject.SetActive(false);
        scrollView.gameObject.SetActive(true);
    }

}
