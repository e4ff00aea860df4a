/*
 * Gift-bag popup that switches between a purchase state and a confirm state, with a counter label
 * that can be hidden once the offer is over.
 */
using UnityEngine;

public class NewYearPackageTip : MonoBehaviour
{

    #region 成员变量
    [SerializeField]
    private NGUIButton purchaseBtn = null;
    [SerializeField]
    private GameObject purchaseObj = null;

    [SerializeField]
    private NGUIButton confirmBtn = null;
    [SerializeField]
    private GameObject confirmObj = null;

    [SerializeField]
    private UILabel packageNumTxt = null;
    #endregion





    #region 函数

    //关闭新手福袋
    public void Invoke_CloseDiscountIconFacePackage()
    {
        Hide();
    }

    //购买新手福袋
    public void Invoke_BuyPreferencePackage()
    {

    }

    /// <summary>
    /// With _isBefore true the purchase button and object show; with false the confirm pair shows,
    /// so only one of each pair is visible.
    /// </summary>
    public void Show(bool _isBefore)
    {
        purchaseBtn.gameObject.SetActive(_isBefore);
        confirmBtn.gameObject.SetActive(!_isBefore);

        purchaseObj.SetActive(_isBefore);
        confirmObj.SetActive(!_isBefore);

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    //刷新福袋提示数字
    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        // The number is still written while the label is hidden, so it holds the latest value if
        // shown again.
        packageNumTxt.gameObject.SetActive(!_isOver);
        packageNumTxt.SetText(_showNum);
    }
    #endregion



}
